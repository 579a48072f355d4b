/*
 * Tests RemoteConfig with CachedFileDownloader against a local HTTP server that serves a small
 * links document. The first test covers three stages: a live download, a copy kept after the
 * server is gone, and a url that never downloaded, which yields only the fallback. The second test
 * checks that subscribing to Get does not block on the download. In that test, the fallback is
 * seen first and the downloaded links arrive after the server is let through.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reactive.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using TalriZo.Cache;
using TalriZo.Common;
using TalriZo.Links;
using TalriZo.Links.Dto;
using Xunit;

namespace TalriZo.Tests
{
    public class RemoteConfigTests
    {
        private const string LinksJson = @"{ ""links"": [
            { ""id"": ""guide"", ""title"": ""Guide"", ""subtitle"": ""How to connect"", ""url"": ""https://example.org/guide"" },
            { ""id"": ""faq"", ""title"": ""FAQ"" } ] }";

        [Fact]
        public void LinksComeFromTheDownloadThenFromTheKeptCopyThenFromTheFallback()
        {
            var fallback = new LinkCollection();
            string url;
            using (var server = new LoopbackHttpServer(Encoding.UTF8.GetBytes(LinksJson)))
            {
                url = server.Url + Guid.NewGuid() + "/links.json";
                // ToList().Wait() gathers every emitted collection until the stream completes;
                // here there are two: the fallback instance, then the mapped download.
                var online = Links(url).Get(fallback).ToList().Wait();

                Assert.Same(fallback, online[0]);
                Assert.Equal(new[] { "guide", "faq" }, online[1].Select(t => t.Id));
                var guide = online[1][0];
                Assert.Equal(new[] { "Guide", "How to connect", "https://example.org/guide" }, new[] { guide.Title, guide.Subtitle, guide.Url });
                Assert.Null(online[1][1].Url);
            }

            var offline = Links(url).Get(fallback).ToList().Wait();
            Assert.Equal(new[] { "guide", "faq" }, offline.Single().Select(t => t.Id));

            // This url has neither a kept copy nor a server behind it, so the fallback is the only
            // value.
            var never = Links(url + ".missing").Get(fallback).ToList().Wait();
            Assert.Same(fallback, never.Single());
        }

        [Fact]
        public void SubscribingReturnsAtOnceAndTheDownloadArrivesAfter()
        {
            var fallback = new LinkCollection();
            var values = new BlockingCollection<LinkCollection>();
            using (var gate = new ManualResetEventSlim())
            using (var server = new LoopbackHttpServer(Encoding.UTF8.GetBytes(LinksJson), gate))
            {
                var url = server.Url + Guid.NewGuid() + "/links.json";
                // Subscribe runs on another task, so a subscription that waits for the download
                // shows up as the two-second wait below timing out rather than hanging the test.
                var subscribing = Task.Run(() => Links(url).Get(fallback).Subscribe(values.Add));
                var returnedAtOnce = subscribing.Wait(TimeSpan.FromSeconds(2));
                // The snapshot is taken before the gate opens, so it holds only what was emitted
                // without the server's answer.
                var beforeTheAnswer = values.ToArray();
                gate.Set();

                Assert.True(returnedAtOnce, "subscribing waited for the download");
                Assert.Same(fallback, beforeTheAnswer.Single());
                Assert.Same(fallback, values.Next());
                Assert.Equal(new[] { "guide", "faq" }, values.Next().Select(t => t.Id));
            }
        }

        private static RemoteConfig<LinksRootDto, LinkCollection> Links(string url) =>
            new RemoteConfig<LinksRootDto, LinkCollection>(new CachedFileDownloader(), url, LinkMapper.Map);
    }
}
