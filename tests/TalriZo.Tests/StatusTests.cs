/*
 * Drives StatusVM and checks that each call publishes an AppStatus with the expected title and
 * subtitle on an RxBus. It also checks that AppStatus rejects a blank title or device name.
 */
using System;
using System.Collections.Concurrent;
using TalriZo.Network;
using TalriZo.Rx;
using TalriZo.Views.Main;
using TalriZo.Views.Status;
using Xunit;

namespace TalriZo.Tests
{
    public class StatusTests
    {
        [Fact]
        public void StatusesReachTheBus()
        {
            var bus = new RxBus<AppStatus>();
            var statuses = new BlockingCollection<AppStatus>();
            // The subscription is made before StatusVM exists, so no status it publishes is
            // missed.
            bus.Stream().Subscribe(statuses.Add);
            var status = new StatusVM(new TestSchedulers(), bus);

            status.ShowIdle();
            Assert.Equal("No connected device yet.", statuses.Next().Title);

            // The client's Name is expected inside the running title.
            status.ShowRunning(new ClientConfig { Name = "Pixel" });
            var running = statuses.Next();
            Assert.Equal("Connected to Pixel", running.Title);
            Assert.False(running.HasSubtitle);

            status.NotifyHighLatency();
            Assert.Equal("HIGH LATENCY", statuses.Next().Subtitle);

            status.ShowRestarting();
            AppStatus restarting;
            // Other statuses may be published ahead of it, so statuses are taken until the
            // restarting title appears.
            do restarting = statuses.Next(); while (restarting.Title != "Restarting...");
            Assert.False(restarting.HasSubtitle);
        }

        [Fact]
        public void BlankTitleOrDeviceNameIsRefused()
        {
            Assert.Throws<ArgumentException>(() => new AppStatus(" ", "subtitle"));
            // Running takes a device name and a subtitle; an empty name throws even with a valid
            // subtitle.
            Assert.Throws<ArgumentException>(() => AppStatus.Running("", "HIGH LATENCY"));
        }
    }
}
