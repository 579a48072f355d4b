/*
 * Wraps one SourceDevice with a selected flag for display, exposing its fields and two texts built
 * from them. Info joins the frame rate text with a note when the device is the system default.
 */
using TalriZo.Devices;
using NAudio.CoreAudioApi;

namespace TalriZo.Views.Sources
{
    public class SourceVM
    {
        public SourceVM(
            SourceDevice device,
            bool isSelected)
        {
            Device = device;
            IsSelected = isSelected;
        }

        private SourceDevice Device { get; }
        public bool IsSelected { get; }
        public string Id => Device.Id;
        public string DisplayName => Device.DisplayName;
        public bool IsSystemDefault => Device.IsSystemDefault;
        public DataFlow DataFlow => Device.DataFlow;
        public int FrameRate => Device.FrameRate;

        public string Info
        {
            get
            {
                var info = (FrameRateText ?? "");
                if (IsSystemDefault)
                {
                    info += " - System default";
                }

                return info;
            }
        }

        /// <summary>
        /// Integer division drops the remainder: 44100 gives "44kHz" and 48000 gives "48kHz".
        /// </summary>
        public string FrameRateText => $"{Device.FrameRate / 1000}kHz";
    }
}
