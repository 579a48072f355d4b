using System;
using System.Globalization;
using System.Linq;

namespace TalriZo.Utils
{
    /// <summary>
    /// Records events, exceptions and page views, each with the installation id, in the log.
    /// </summary>
    public static class Analytics
    {
        public static void SendEvent(string category, string action, string label = null, long? value = null)
        {
            Record("event", category, action, label, value?.ToString(CultureInfo.InvariantCulture));
        }

        public static void SendException(Exception exception, string comment = null, bool fatal = false)
        {
            Record(fatal ? "fatal_exception" : "exception", comment, exception?.ToString());
        }

        public static void SendPageView(string pageName)
        {
            Record("page_view", pageName);
        }

        private static void Record(string kind, params string[] fields)
        {
            // Line breaks, as in stack traces, are flattened so that a record stays on one line.
            var values = new[] { kind, AppUtils.InstallationId }.Concat(fields)
                .Select(t => (t ?? "").Replace("\r", "").Replace('\n', ' ').Replace('\t', ' '));
            Logger.Log(string.Join("\t", values));
        }
    }
}
