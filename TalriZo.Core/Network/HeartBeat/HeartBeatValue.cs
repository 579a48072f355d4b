/*
 * Heartbeat result built only through the factory methods. Status cannot be changed afterwards;
 * EstimatedPing is in milliseconds, with a negative value meaning unknown. TimedOut leaves
 * EstimatedPing at 0, so HasEstimatedPing is true for it.
 */
namespace TalriZo.Network.HeartBeat
{
    public class HeartBeatValue
    {
        private HeartBeatValue()
        {
        }

        public HeartBeatStatus Status { get; private set; }
        public int EstimatedPing { get; set; }

        /// <summary>
        /// The thresholds are inclusive: 80 ms marks high latency and 500 ms marks really high
        /// latency, and a ping of 500 sets both flags.
        /// </summary>
        public bool HasEstimatedPing => EstimatedPing >= 0;
        public bool HasHighLatency => EstimatedPing >= 80;
        public bool HasReallyHighLatency => EstimatedPing >= 500;

        public static HeartBeatValue Alive(int estimatedPing) => new HeartBeatValue { Status = HeartBeatStatus.Alive, EstimatedPing = estimatedPing };
        public static HeartBeatValue StopRequested(int estimatedPing) => new HeartBeatValue { Status = HeartBeatStatus.StopRequested, EstimatedPing = estimatedPing };
        public static HeartBeatValue Reconnecting(int estimatedPing) => new HeartBeatValue { Status = HeartBeatStatus.Reconnecting, EstimatedPing = estimatedPing };
        public static HeartBeatValue TimedOut() => new HeartBeatValue { Status = HeartBeatStatus.TimedOut };
    }
}
