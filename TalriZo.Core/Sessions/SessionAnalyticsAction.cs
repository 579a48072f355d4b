/*
 * Times a session with a Stopwatch restarted at Start, and at End reports its length to Analytics
 * as three events: a readable duration, whole seconds and whole minutes.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using TalriZo.Utils;

namespace TalriZo.Sessions
{
    public class SessionAnalyticsAction : ISessionAction
    {
        private readonly Stopwatch _stopWatch = new Stopwatch();

        public void Start()
        {
            _stopWatch.Restart();
            Analytics.SendEvent("session", "Session started");
        }

        public void End()
        {
            var elapsed = TimeSpan.FromMilliseconds(_stopWatch.ElapsedMilliseconds);
            var elapsedNaturalString = elapsed.ToString("g");
            var minutes = elapsed.TotalMinutes;
            var seconds = elapsed.TotalSeconds;

            Analytics.SendEvent("session", "Session ended", "Duration: " + elapsedNaturalString);
            // Fractional totals go in the label and truncated whole units in the value: 95.5
            // seconds sends label "95.5" with value 95, and about 1.59 minutes with value 1.
            Analytics.SendEvent("session", "Session ended (seconds)", seconds.ToString(CultureInfo.InvariantCulture), (long) seconds);
            Analytics.SendEvent("session", "Session ended (minutes)", minutes.ToString(CultureInfo.InvariantCulture), (long) minutes);
        }
    }
}
