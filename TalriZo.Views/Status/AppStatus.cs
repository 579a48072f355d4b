/*
 * Immutable title and subtitle pair for the app's status display, with factory methods for the
 * idle, running and restarting states. The title must not be blank, but the subtitle may be.
 * HasSubtitle tells a view whether to show the subtitle.
 */
using System;

namespace TalriZo.Views.Status
{
    public class AppStatus
    {
        public AppStatus(string title, string subtitle)
        {
            if (string.IsNullOrWhiteSpace(title))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(title));
            }

            Title = title;
            Subtitle = subtitle;
        }

        public string Title { get; }

        public string Subtitle { get; }

        public bool HasSubtitle => !string.IsNullOrWhiteSpace(Subtitle);

        public static AppStatus Idle()
        {
            return new AppStatus("No connected device yet.", "");
        }

        public static AppStatus Running(string deviceName, string deviceStatus)
        {
            if (string.IsNullOrWhiteSpace(deviceName))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(deviceName));
            }

            // The device status becomes the subtitle without checks, for example "HIGH LATENCY".
            // An empty status leaves HasSubtitle false.
            return new AppStatus($"Connected to {deviceName}", deviceStatus);
        }

        public static AppStatus Restarting()
        {
            return new AppStatus("Restarting...", "");
        }
    }
}
