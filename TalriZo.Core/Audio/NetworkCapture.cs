using System;
using NAudio.CoreAudioApi;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using TalriZo.Network;
using TalriZo.Network.Payload;
using TalriZo.Threads;
using TalriZo.Utils;

namespace TalriZo.Audio
{
    /// <summary>
    /// Captures a device, converts each captured block to the client's format, and sends it
    /// through the payload formatter and the packet writer, in pieces that a datagram carries.
    /// </summary>
    public class NetworkCapture : IDisposable
    {
        /// <summary>
        /// The audio socket sets DontFragment, so a datagram must fit one IP packet: on the usual
        /// 1500-byte MTU, that leaves 1472 bytes after the IPv4 and UDP headers.
        /// </summary>
        private const int MaxDatagramSize = 1472;

        /// <summary>
        /// Each record of a multi payload starts with its 4-byte length.
        /// </summary>
        private const int RecordHeaderSize = 4;

        /// <summary>
        /// The input frames the resampler reads ahead of what it produces. Asked for more than its
        /// input holds, it pads the input with silence.
        /// </summary>
        private const int ResamplerLookahead = 4;

        private readonly IAudioPacketWriter _writer;
        private readonly PayloadFormatter _formatter;
        private readonly IThreadPrioritizer _threadPrioritizer;

        private IWaveIn _capture;
        private BufferedWaveProvider _capturedAudio;
        private IWaveProvider _convertedAudio;
        private byte[] _convertedBuffer;
        private bool _isPrioritized;

        public NetworkCapture(IAudioPacketWriter writer, PayloadFormatter formatter, IThreadPrioritizer threadPrioritizer)
        {
            _writer = writer ?? throw new ArgumentNullException(nameof(writer));
            _formatter = formatter ?? throw new ArgumentNullException(nameof(formatter));
            _threadPrioritizer = threadPrioritizer ?? throw new ArgumentNullException(nameof(threadPrioritizer));
        }

        public void Start(ClientConfig config, MMDevice device)
        {
            Start(config, CreateCapture(device));
        }

        /// <summary>
        /// A playback device is recorded through loopback, so what it plays is what is sent.
        /// </summary>
        private static IWaveIn CreateCapture(MMDevice device)
        {
            return device.DataFlow == DataFlow.Render ? new WasapiLoopbackCapture(device) : new WasapiCapture(device);
        }

        public void Start(ClientConfig config, IWaveIn capture)
        {
            if (config == null) throw new ArgumentNullException(nameof(config));

            _capture = capture ?? throw new ArgumentNullException(nameof(capture));
            _capturedAudio = new BufferedWaveProvider(capture.WaveFormat.AsStandardWaveFormat())
            {
                ReadFully = false,
                DiscardOnBufferOverflow = true
            };
            _convertedAudio = ConvertTo(config, _capturedAudio.ToSampleProvider());
            _convertedBuffer = new byte[GetMaxPieceSize(config, _convertedAudio.WaveFormat)];

            capture.DataAvailable += OnDataAvailable;
            capture.RecordingStopped += OnRecordingStopped;
            capture.StartRecording();

            // After the handshake, so the time it took does not count against the formatter.
            _formatter.Initialize();
        }

        private static IWaveProvider ConvertTo(ClientConfig config, ISampleProvider samples)
        {
            if (samples.WaveFormat.Channels != config.Channels)
            {
                samples = new MultiplexingSampleProvider(new[] { samples }, config.Channels);
            }

            if (samples.WaveFormat.SampleRate != config.SampleRate)
            {
                samples = new WdlResamplingSampleProvider(samples, config.SampleRate);
            }

            switch (config.Bits)
            {
                case 24:
                    return new SampleToWaveProvider24(samples);
                case 32:
                    return new SampleToWaveProvider(samples);
                default:
                    return new SampleToWaveProvider16(samples);
            }
        }

        /// <summary>
        /// The largest piece of whole frames that one datagram carries: the datagram itself for
        /// single payloads, one record of a payload of at most MaxPayloadSize for multi payloads.
        /// </summary>
        private static int GetMaxPieceSize(ClientConfig config, WaveFormat converted)
        {
            var multiPayload = config.Features?.MultiPayload;
            var maxSize = multiPayload?.Activated == true ? multiPayload.MaxPayloadSize - RecordHeaderSize : MaxDatagramSize;
            return maxSize / converted.BlockAlign * converted.BlockAlign;
        }

        /// <summary>
        /// Runs on the capture thread, which is prioritized on its first block.
        /// </summary>
        private void OnDataAvailable(object sender, WaveInEventArgs e)
        {
            if (!_isPrioritized)
            {
                _threadPrioritizer.StartPrioritization();
                _isPrioritized = true;
            }

            _capturedAudio.AddSamples(e.Buffer, 0, e.BytesRecorded);

            for (var remaining = GetConvertedSize(); remaining > 0; remaining -= _convertedBuffer.Length)
            {
                var length = _convertedAudio.Read(_convertedBuffer, 0, Math.Min(remaining, _convertedBuffer.Length));
                if (length == 0) return;

                var payload = _formatter.Format(_convertedBuffer, length, out var payloadLength);
                if (payloadLength > 0)
                {
                    _writer.Write(payload, payloadLength);
                }
            }
        }

        /// <summary>
        /// The size, in the client's format, of the audio that the captured frames not sent yet
        /// produce, less the frames the resampler reads ahead, which stay buffered.
        /// </summary>
        private int GetConvertedSize()
        {
            var captured = _capturedAudio.WaveFormat;
            var converted = _convertedAudio.WaveFormat;
            long frames = Math.Max(0, _capturedAudio.BufferedBytes / captured.BlockAlign - ResamplerLookahead);
            var convertedFrames = frames * converted.SampleRate / captured.SampleRate;
            return (int) convertedFrames * converted.BlockAlign;
        }

        private void OnRecordingStopped(object sender, StoppedEventArgs e)
        {
            _threadPrioritizer.StopPrioritization();
            _isPrioritized = false;

            if (e.Exception != null)
            {
                Analytics.SendException(e.Exception, "capture stopped");
            }
        }

        public void Dispose()
        {
            _capture?.StopRecording();
            _capture?.Dispose();
            _writer.Dispose();
        }
    }
}
