using TalriZo.Utils;
using System;
using System.Linq;

namespace TalriZo.Network.Payload
{
    /// <summary>
    /// Multiple Payload Format:
    /// There are 3 things going on to improve the security of the multipayload transmission:
    /// 1. If more speed / less latency is needed, we switch to multipayload
    ///    based on selected server and client options
    /// 2. Multipayloads will not exceed max payload size. If needed, a new payload is
    ///    sent to accommodate the arriving data, so the payload IS NOT SENT UNTIL THE MAX SIZE IS REACHED (see Max payload size)
    /// 3. If help is needed to dodge router security, you can force multipayload transmission to start and stop 
    ///    based on the amount of time it has been since the formatter has sent data. This will have an unintentional side
    ///    effect with very small audio buffers (get as bad as sending full packets all the time for very small buffers)
    ///
    /// Options:
    /// MaxPayloadSize - defines the max payload size to send (default to maximum jumbo frame size)
    ///     Be careful, buffer size wasn't made to do MTU size in mind HOWEVER, a large buffer size, small sample rate
    ///     and multiple bit rates may mitigate this problem
    ///     
    /// MaxElapsedTimeBetweenPayloads - defines the max amount of task time (this task occurs each time the client sends data)
    ///     that can pass before the buffered payload (this is defined by a size greater than MaxPayloadSize) automatically sends
    ///     it's content. This sets a maximum output latency, but at the cost of small payload sizes
    ///     
    /// In a perfect world you would set the MaxPayloadSize to the variability of the MaxElapsedTimeBetweenPayloads constant range
    /// expected from the client. Say we expect between 30 hz and  40 hz for a second task to occur. We would assume:
    /// 1000 / 30 -> 33ms or 1000 / 40 -> 25 ms, so we set the the max elapsedtimebetween payloads to 33 and thus we should confindentially
    /// expect a maximum of 40 hz between payloads at all times. This is just a guide ...
    /// </summary>
    public class MultiPayloadFormatter : PayloadFormatter
    {
        private const int IntegerSize = 4;  // Size of an integer in bytes
        private const int MaxUdpPayloadSize = 65507;  // Largest payload a single IPv4 UDP datagram can carry

        private readonly byte[] _payloadBuffer;
        private readonly byte[] _remainingBuffer;
        private readonly int _maxElapsedTimeBetweenPayloads;
        private int _currentPayloadBufferPosition;
        private int _remainingBufferSize;

        private readonly System.Diagnostics.Stopwatch _payloadsWatch = new System.Diagnostics.Stopwatch();

        private readonly System.Diagnostics.Stopwatch _debugWatch = new System.Diagnostics.Stopwatch();
        private int _debugSentPayloads;
        private int _debugSentBytes;

        /// <summary>
        /// maxElapsedTimeBetweenPayloads is not range-checked. A value of 0 or less makes every
        /// call after Initialize flush.
        /// </summary>
        public MultiPayloadFormatter(int maxPayloadSize, int maxElapsedTimeBetweenPayloads)
        {
            if (maxPayloadSize < 0 || maxPayloadSize > MaxUdpPayloadSize)
            {
                throw new ArgumentOutOfRangeException(nameof(maxPayloadSize), maxPayloadSize,
                    $"The payload size must be between 0 and {MaxUdpPayloadSize}.");
            }

            _payloadBuffer = new byte[maxPayloadSize];
            // Holds one stashed record, which CheckInputLength keeps no larger than the payload
            // buffer.
            _remainingBuffer = new byte[maxPayloadSize];
            _maxElapsedTimeBetweenPayloads = maxElapsedTimeBetweenPayloads;
        }

        /// <summary>
        /// Override the base behaviour so we can start up the stopwatch AFTER the network config (which can be long) is complete
        /// </summary>
        public override void Initialize()
        {
            // Until this runs the watch is stopped, so only a full buffer can trigger a flush.
            _payloadsWatch.Start();
            _debugWatch.Start();
        }

        /// <summary>
        /// Each record is a 4-byte length followed by the data. The returned array is the internal
        /// buffer and is overwritten on the next call. outputLength 0 means nothing to send. A
        /// flush never includes the current input; that input opens the next payload. With a
        /// 100-byte buffer and 40-byte inputs, calls 1 and 2 reach 44 and 88. Call 3 would need
        /// 132, so it returns 88 and stashes 44.
        /// </summary>
        public override byte[] Format(byte[] data, int inputLength, out int outputLength)
        {
            CheckInputLength(inputLength);
            // Must run before ShouldFlushBuffer so that the position counts the stashed record.
            MoveRemainingToBuffer();

            outputLength = 0;

            if (ShouldFlushBuffer(inputLength))
            {
                LogDebugInfo();

                // Write the new data into remaining for use at the next sample
                WriteToRemaining(data, inputLength);

                // This is 0 if the flush fires before any record was buffered, as on a first call
                // made late after Initialize.
                outputLength = _currentPayloadBufferPosition;

                _currentPayloadBufferPosition = 0;

                // Restarted only on a flush, so the timer measures the time since the last payload
                // went out.
                _payloadsWatch.Restart();
            }
            else
            {
                // Write the size of the new data into the buffer
                WriteToBuffer(data, inputLength);
            }

            return _payloadBuffer;
        }

        private void CheckInputLength(int inputLength)
        {
            // Guarantees that one record fits in an empty buffer, so stashing it and moving it
            // back cannot overflow. For example, a 1400-byte buffer takes inputs up to 1396 bytes.
            if (inputLength + IntegerSize > _payloadBuffer.Length)
            {
                throw new InvalidOperationException($"An inputLength of {inputLength} is too big. " +
                                                    $"The maximum should be {_payloadBuffer.Length - IntegerSize}.");
            }
        }

        private void MoveRemainingToBuffer()
        {
            // First move anything left in the remaining buffer - it should now always contain data from the last computation
            if (_remainingBufferSize > 0)
            {
                Buffer.BlockCopy(_remainingBuffer, 0, _payloadBuffer, 0, _remainingBufferSize);
                _currentPayloadBufferPosition = _remainingBufferSize;
                _remainingBufferSize = 0;
            }
        }

        private void WriteToRemaining(byte[] data, int size)
        {
            _remainingBuffer.WriteIntAt(0, size);
            Buffer.BlockCopy(data, 0, _remainingBuffer, IntegerSize, size);
            _remainingBufferSize = size + IntegerSize;
        }

        private void WriteToBuffer(byte[] data, int inputLength)
        {
            _payloadBuffer.WriteIntAt(_currentPayloadBufferPosition, inputLength);
            Buffer.BlockCopy(data, 0, _payloadBuffer, _currentPayloadBufferPosition + IntegerSize, inputLength);
            _currentPayloadBufferPosition += inputLength + IntegerSize;
        }

        private bool ShouldFlushBuffer(int inputLength)
        {
            var timeToSendPayload = _payloadsWatch.IsRunning && !(_payloadsWatch.ElapsedMilliseconds < _maxElapsedTimeBetweenPayloads);

            // Because the test is >=, an input that would fill the buffer exactly also triggers a
            // flush and goes to the next payload.
            return (_currentPayloadBufferPosition + inputLength + IntegerSize >= _payloadBuffer.Length) || timeToSendPayload;
        }

        private void LogDebugInfo()
        {
        }
    }
}
