/*
 * Covers AppUpdateDownloader, which downloads a setup file from a local server and reports
 * progress before a final completed result. The tests check the reports and the saved bytes, and
 * that a setup name leaving the download folder is refused. Semantic version comparison is also
 * tested.
 */
using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using TalriZo.Updates;
using TalriZo.Utils;
using Xunit;

namespace TalriZo.Tests
{
    public class UpdateTests
    {
        [Fact]
        public void SetupIsDownloadedWithProgress()
        {
            var setup = Enumerable.Range(0, 300000).Select(t => (byte) t).ToArray();
            using (var server = new LoopbackHttpServer(setup))
            {
                var update = new AppUpdate("9.0.0", server.Url + "setup.exe", $"setup-{Guid.NewGuid()}.exe");
                // Timeout makes a stalled download fail after ten seconds instead of hanging;
                // every item but the last is a progress report.
                var results = new AppUpdateDownloader().Download(update).Timeout(TimeSpan.FromSeconds(10)).ToList().Wait();

                var progress = results.Take(results.Count - 1).ToList();
                Assert.All(progress, t => Assert.False(t.IsComplete));
                Assert.Equal(0, progress.First().Progress);
                Assert.All(progress, t => Assert.InRange(t.Progress, 0, 100));
                // At least one report must carry the full payload length as BytesToReceive.
                Assert.Contains(progress, t => t.BytesToReceive == setup.Length);

                var complete = results.Last();
                Assert.True(complete.IsComplete);
                Assert.Equal(setup, File.ReadAllBytes(complete.FileName));
                File.Delete(complete.FileName);
            }
        }

        [Fact]
        public void SetupNameThatLeavesTheDownloadFolderIsRefused()
        {
            var update = new AppUpdate("9.0.0", "http://127.0.0.1:9/setup.exe", "../setup.exe");

            // The ../ name would leave the download folder, and the download is expected to throw
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => new AppUpdateDownloader().Download(update).ToList().Wait());
        }

        [Fact]
        public void OnlyANewerVersionIsAnUpdate()
        {
            // Parts compare as numbers, so 9 is below 10, although "1.9.0" sorts after "1.10.0" as
            // text; equal versions are not inferior.
            Assert.True(AppUtils.IsSemVerInferiorTo("1.9.0", "1.10.0"));
            Assert.False(AppUtils.IsSemVerInferiorTo("1.10.0", "1.9.0"));
            Assert.False(AppUtils.IsSemVerInferiorTo("1.2.3", "1.2.3"));
        }
    }
}
