/*
 * Tests SourceSelectionStore, which combines the device lists from a SourceStore with a persisted
 * choice and emits a SourceSelectionResult as either changes. GivenSourceStore replaces the
 * Windows device list with a subject the test pushes new lists into. The expected order of
 * preference is the saved choice, then the system default, then the first device. An empty list
 * yields NoDeviceAvailable. Both in-memory and app-settings persistence are exercised.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reactive.Subjects;
using System.Threading;
using NAudio.CoreAudioApi;
using TalriZo.Devices;
using Xunit;

namespace TalriZo.Tests
{
    public class SourceSelectionTests
    {
        /// <summary>
        /// The device layer, given by the test in place of Windows' device list.
        /// </summary>
        private class GivenSourceStore : SourceStore
        {
            /// <summary>
            /// A BehaviorSubject replays the current list to each new subscriber, so the store sees
            /// the devices as soon as it subscribes.
            /// </summary>
            public readonly BehaviorSubject<IReadOnlyCollection<SourceDevice>> Devices;

            public GivenSourceStore(params SourceDevice[] devices)
            {
                Devices = new BehaviorSubject<IReadOnlyCollection<SourceDevice>>(devices);
            }

            public override IObservable<IReadOnlyCollection<SourceDevice>> FindAllStream() => Devices;
        }

        private static SourceDevice Device(string id, bool isSystemDefault = false) =>
            new SourceDevice(id, id, isSystemDefault, DataFlow.Render, 48000, null);

        [Fact]
        public void SavedChoiceWinsThenSystemDefaultThenFirstDevice()
        {
            var devices = new GivenSourceStore(Device("a"), Device("b", isSystemDefault: true), Device("c"));
            var store = new SourceSelectionStore(devices, new MemorySourceSelectionPersistence(new TestSchedulers()));
            var results = new BlockingCollection<SourceSelectionResult>();
            store.SelectionStream().Subscribe(results.Add);

            // Nothing is saved yet, so b, marked as the system default, wins over a, which is
            // listed first.
            Assert.Equal("b", results.Next().SelectedDevice.Id);

            store.ChangeSelection("c");
            Assert.Equal("c", results.Next().SelectedDevice.Id);

            // c is gone and no device is the default, so the saved c no longer applies and the
            // first device, a, is chosen.
            devices.Devices.OnNext(new[] { Device("a"), Device("b") });
            Assert.Equal("a", results.Next().SelectedDevice.Id);

            // An empty list yields a result flagged NoDeviceAvailable instead of a selected
            // device.
            devices.Devices.OnNext(new SourceDevice[0]);
            Assert.True(results.Next().NoDeviceAvailable);
        }

        [Fact]
        public void BlankChoiceIsRefused()
        {
            var store = new SourceSelectionStore(new GivenSourceStore(), new MemorySourceSelectionPersistence(new TestSchedulers()));

            // A whitespace-only id throws at the call itself, not later through the stream.
            Assert.Throws<ArgumentException>(() => store.ChangeSelection(" "));
        }

        [Fact]
        public void ChoiceIsKeptInTheSettings()
        {
            var settings = new MemoryAppSettings { AudioSourceId = "b" };
            var persistence = new AppSettingsSourceSelectionPersistence(settings, new TestSchedulers());
            var store = new SourceSelectionStore(new GivenSourceStore(Device("a", true), Device("b"), Device("c")), persistence);
            var results = new BlockingCollection<SourceSelectionResult>();
            store.SelectionStream().Subscribe(results.Add);

            Assert.Equal("b", results.Next().SelectedDevice.Id);

            // Saves follow the stored id only once it has been read: save until one lands.
            SourceSelectionResult result;
            do store.ChangeSelection("c"); while (!results.TryTake(out result, 100));
            Assert.Equal("c", result.SelectedDevice.Id);
            // The settings are written on the Io scheduler, after Save has returned.
            Assert.True(SpinWait.SpinUntil(() => settings.AudioSourceId == "c", 5000));
        }
    }
}
