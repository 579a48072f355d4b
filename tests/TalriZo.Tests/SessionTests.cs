/*
 * Checks that a Session runs its actions on Start and End. The priority action raises the process
 * to AboveNormal and restores Normal, and the analytics action logs the session length. Analytics
 * must also record events and exceptions tagged with the installation id. Both tests read the
 * records back through Helpers.ReadLog after Logger.Initialize.
 */
using System;
using System.Diagnostics;
using System.Linq;
using TalriZo.Sessions;
using TalriZo.Utils;
using Xunit;

namespace TalriZo.Tests
{
    public class SessionTests
    {
        [Fact]
        public void SessionRaisesThePriorityAndRecordsItsLength()
        {
            Logger.Initialize();
            var session = new Session(new ISessionAction[] { new SessionAnalyticsAction(), new ProcessPrioritySessionAction() });

            session.Start();
            Assert.Equal(ProcessPriorityClass.AboveNormal, Process.GetCurrentProcess().PriorityClass);

            session.End();
            Assert.Equal(ProcessPriorityClass.Normal, Process.GetCurrentProcess().PriorityClass);
            // Start and End run back to back, so the recorded length is expected to be "0"
            // seconds.
            var ended = Helpers.ReadLog().Last(t => t.Contains("Session ended (seconds)"));
            Assert.Equal(new[] { "event", "session", "Session ended (seconds)", "0" },
                new[] { ended[1], ended[3], ended[4], ended[6] });
        }
    }

    public class AnalyticsTests
    {
        [Fact]
        public void EventsAndExceptionsAreRecordedWithTheInstallationId()
        {
            Logger.Initialize();
            var settings = new MemoryAppSettings();
            AppUtils.Initialize(settings);
            // A fresh GUID as the label picks out only this test's two records from a log shared
            // with other tests.
            var label = Guid.NewGuid().ToString();

            Analytics.SendEvent("tests", "recorded", label, 42);
            Analytics.SendException(new InvalidOperationException(label), "while testing", fatal: true);

            var records = Helpers.ReadLog().Where(t => t.Any(field => field.Contains(label))).ToList();
            Assert.Equal(2, records.Count);
            // Skip(1) drops each record's first field; the rest must match in order, with the
            // value 42 written as text.
            Assert.Equal(new[] { "event", settings.InstallationId, "tests", "recorded", label, "42" }, records[0].Skip(1));
            // fatal: true is expected to appear as the fatal_exception kind.
            Assert.Equal(new[] { "fatal_exception", settings.InstallationId, "while testing" }, records[1].Skip(1).Take(3));
            // The exception text is checked only by prefix because exception text continues past
            // the type and message.
            Assert.StartsWith("System.InvalidOperationException: " + label, records[1][4]);
            Assert.False(string.IsNullOrWhiteSpace(settings.InstallationId));
        }
    }
}
