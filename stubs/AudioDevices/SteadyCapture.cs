// Stand-in for a Windows audio device's capture (WASAPI), which this machine lacks: an NAudio
// capture source that raises a block of audio in the stated format every block duration, on its
// own thread, every sample at the same value.
using System;
using System.IO;
using System.Threading;
using NAudio.Wave;

namespace AudioDevices
{
    public class SteadyCapture : IWaveIn
    {
        private readonly float _sampleValue;
        private readonly TimeSpan _blockDuration;
        private Thread _thread;
        private volatile bool _isRecording;

        /// <summary>
        /// The format is 16-bit PCM or 32-bit IEEE float.
        /// </summary>
        public SteadyCapture(WaveFormat waveFormat, float sampleValue, TimeSpan blockDuration)
        {
            WaveFormat = waveFormat;
            _sampleValue = sampleValue;
            _blockDuration = blockDuration;
        }

        public WaveFormat WaveFormat { get; set; }

        public event EventHandler<WaveInEventArgs> DataAvailable;

        public event EventHandler<StoppedEventArgs> RecordingStopped;

        public void StartRecording()
        {
            _isRecording = true;
            _thread = new Thread(Record) { IsBackground = true };
            _thread.Start();
        }

        public void StopRecording()
        {
            _isRecording = false;
        }

        public void Dispose()
        {
            StopRecording();
            _thread?.Join();
        }

        private void Record()
        {
            Exception error = null;
            try
            {
                var block = CreateBlock();
                while (_isRecording)
                {
                    DataAvailable?.Invoke(this, new WaveInEventArgs(block, block.Length));
                    Thread.Sleep(_blockDuration);
                }
            }
            catch (Exception e)
            {
                error = e;
            }

            RecordingStopped?.Invoke(this, new StoppedEventArgs(error));
        }

        private byte[] CreateBlock()
        {
            var samples = (int) (WaveFormat.SampleRate * _blockDuration.TotalSeconds) * WaveFormat.Channels;
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                for (var i = 0; i < samples; i++)
                {
                    if (WaveFormat.Encoding == WaveFormatEncoding.IeeeFloat)
                        writer.Write(_sampleValue);
                    else
                        writer.Write((short) (_sampleValue * short.MaxValue));
                }

                return stream.ToArray();
            }
        }
    }
}
