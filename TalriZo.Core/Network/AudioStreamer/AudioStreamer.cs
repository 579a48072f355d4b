/*
 * Sends captured audio over UDP. Start builds a NetworkCapture from a UDP packet writer aimed at
 * the client endpoint and a payload formatter made for the client config. It then returns a
 * deferred observable that starts capture on the given device only when subscribed, and completes
 * at once. Stop disposes the most recently created capture, and does nothing if Start never ran.
 */
using System;
using System.Net.Sockets;
using System.Reactive.Linq;
using TalriZo.Audio;
using TalriZo.Network.Config;
using TalriZo.Network.Payload;
using TalriZo.Threads;
using NAudio.CoreAudioApi;

namespace TalriZo.Network.AudioStreamer
{
    public class AudioStreamer : IAudioStreamer
    {
        private readonly IThreadPrioritizer _threadPrioritizer;
        private readonly IPayloadFormatterFactory _payloadFormatterFactory;
        private NetworkCapture _networkCapture;

        public AudioStreamer(IPayloadFormatterFactory payloadFormatterFactory, IThreadPrioritizer threadPrioritizer)
        {
            if (payloadFormatterFactory == null) throw new ArgumentNullException(nameof(payloadFormatterFactory));
            if (threadPrioritizer == null) throw new ArgumentNullException(nameof(threadPrioritizer));

            _payloadFormatterFactory = payloadFormatterFactory;
            _threadPrioritizer = threadPrioritizer;
        }

        public IObservable<object> Start(ClientNetworkConfig config, MMDevice device)
        {
            if (config == null) throw new ArgumentNullException(nameof(config));

            // The capture is created as soon as Start is called, but it only begins running when
            // the returned observable is subscribed.
            _networkCapture = CreateNetworkCapture(config);

            return Observable.Defer(() =>
            {
                _networkCapture.Start(config.Config, device);

                return Observable.Empty<object>();
            });
        }

        public void Stop()
        {
            _networkCapture?.Dispose();
        }

        private NetworkCapture CreateNetworkCapture(ClientNetworkConfig config)
        {
            // DontFragment is set on the socket, so the OS does not split outgoing audio datagrams
            // at the IP level.
            UdpAudioPacketWriter udpAudioPacketWriter = new UdpAudioPacketWriter(new UdpClient { DontFragment = true }, config.ClientEndPoint);
            PayloadFormatter formatter = _payloadFormatterFactory.Create(config.Config);

            return new NetworkCapture(udpAudioPacketWriter, formatter, _threadPrioritizer);
        }
    }
}
