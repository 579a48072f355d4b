/*
 * Advertises the server by broadcasting its serialized config over UDP once a second from every
 * local IPv4 address that NetworkInfoProvider reports. StartBroadcast returns a cold observable:
 * each subscription starts its own timer, serializes the config once and sends on every tick,
 * emitting one Unit per round. The first send happens after one second. A failed round reaches the
 * subscriber as an error and ends that subscription.
 */
using TalriZo.Config;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reactive;
using System.Reactive.Linq;

namespace TalriZo.Network
{
    public class ServerBroadcaster : IServerBroadcaster
    {
        private readonly IAppConfig _appConfig;

        private readonly NetworkInfoProvider _networkInfo;

        public ServerBroadcaster(IAppConfig appConfig, NetworkInfoProvider networkInfo)
        {
            if(appConfig == null)
                throw new ArgumentNullException(nameof(appConfig));
            if(networkInfo == null)
                throw new ArgumentNullException(nameof(networkInfo));
            _appConfig = appConfig;
            _networkInfo = networkInfo;
        }

        public IObservable<Unit> StartBroadcast(ServerConfig config)
        {
            if(config == null)
                throw new ArgumentNullException(nameof(config));

            var getMessage = Observable.Defer(() =>
            {
                var configData = config.ToByteArray();
                // Frames the message as a 4-byte length in the machine's byte order followed by
                // the protobuf bytes, so a 20-byte config becomes a 24-byte message.
                var message = BitConverter.GetBytes(configData.Length).Concat(configData).ToArray();
                return Observable.Return(message);
            });

            // Build a stream that constantly resends the config (current implementation of autodiscovery).
            return
                Observable.Interval(TimeSpan.FromSeconds(1))
                    .CombineLatest(getMessage, (t, bytes) => bytes)
                    .Do(SendMessage)
                    .Select(t => Unit.Default);
        }

        private void SendMessage(byte[] message)
        {
            Exception exception = null;

            // A failure on one address does not stop sends from the others; only the last
            // exception is rethrown once the loop ends.
            foreach(var address in _networkInfo.GetLocalIpAddresses())
            {
                try
                {
                    using(
                        var udpClient = new UdpClient(new IPEndPoint(IPAddress.Parse(address), 0))
                    )
                    {
                        udpClient.Client.SetSocketOption(SocketOptionLevel.Socket,
                            SocketOptionName.Broadcast, 1);
                        udpClient.Client.SetSocketOption(SocketOptionLevel.Socket,
                            SocketOptionName.DontRoute, 1);

                        var endPoint = new IPEndPoint(IPAddress.Broadcast, _appConfig.BroadcastPort);
                        udpClient.Send(message, message.Length, endPoint);
                    }
                }
                catch(Exception e)
                {
                    exception = e;
                }
            }

            if(exception != null)
            {
                throw exception;
            }
        }
    }
}
