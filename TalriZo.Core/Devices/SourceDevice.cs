using NAudio.CoreAudioApi;

namespace TalriZo.Devices
{
    /// <summary>
    /// An audio endpoint that can be streamed: a playback (Render) or a recording (Capture) device.
    /// </summary>
    public class SourceDevice
    {
        public SourceDevice(string id, string displayName, bool isSystemDefault, DataFlow dataFlow, int frameRate,
            MMDevice realDevice)
        {
            Id = id;
            DisplayName = displayName;
            IsSystemDefault = isSystemDefault;
            DataFlow = dataFlow;
            FrameRate = frameRate;
            RealDevice = realDevice;
        }

        public string Id { get; }

        public string DisplayName { get; }

        /// <summary>
        /// True for the default device of its flow.
        /// </summary>
        public bool IsSystemDefault { get; }

        public DataFlow DataFlow { get; }

        /// <summary>
        /// The sample rate of the device's mix format.
        /// </summary>
        public int FrameRate { get; }

        public MMDevice RealDevice { get; }
    }
}
