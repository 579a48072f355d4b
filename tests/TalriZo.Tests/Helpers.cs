/*
 * Shared test helpers: schedulers and settings that need no UI or storage, a free loopback port, a
 * bounded wait on a blocking collection, and a reader for the log file.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reactive.Concurrency;
using TalriZo.Rx;
using TalriZo.Settings;
using TalriZo.Utils;
using Xunit;

// Several tests block threads of the pool for a while; run one after another, timers stay on time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalriZo.Tests
{
    internal class TestSchedulers : ISchedulers
    {
        /// <summary>
        /// Both schedulers use the task pool, so code that expects a main thread runs without a
        /// dispatcher.
        /// </summary>
        public IScheduler Io() => TaskPoolScheduler.Default;

        public IScheduler MainThread() => TaskPoolScheduler.Default;
    }

    internal class MemoryAppSettings : IAppSettings
    {
        public bool MinimizeOnClose { get; set; }
        public bool DarkMode { get; set; }
        public string AudioSourceId { get; set; }
        public string InstallationId { get; set; }
    }

    internal static class Helpers
    {
        public static int FreePort()
        {
            // Port 0 makes the system choose a free port, which is read back before the listener
            // stops and releases it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static T Next<T>(this BlockingCollection<T> values)
        {
            // Fails the test after 5 s instead of blocking forever.
            Assert.True(values.TryTake(out var value, TimeSpan.FromSeconds(5)), "nothing came within 5 s");
            return value;
        }

        /// <summary>
        /// The log's records, each split into its tab-separated fields.
        /// </summary>
        public static string[][] ReadLog()
        {
            // FileShare.ReadWrite lets this open the log while the logger still has it open for
            // writing.
            using (var stream = new FileStream(Logger.FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                // Splitting on \n and trimming \r accepts both line endings. A trailing newline
                // leaves a final record of one empty field.
                return reader.ReadToEnd().Split('\n').Select(t => t.TrimEnd('\r').Split('\t')).ToArray();
            }
        }
    }
}
