/*
 * Builds device lists on demand and again on each change notification. Creating the lazy NAudio
 * enumerator is what registers the change listener, so notifications flow only after the first
 * listing has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using NAudio.CoreAudioApi;

namespace TalriZo.Devices
{
    /// <summary>
    /// Lists the active playback and recording devices, and lists them again on every device
    /// change that Windows reports.
    /// </summary>
    public class SourceStore
    {
        private readonly Lazy<MMDeviceEnumerator> _enumerator;
        private readonly SourceChangeListener _changeListener = new SourceChangeListener();

        public SourceStore()
        {
            _enumerator = new Lazy<MMDeviceEnumerator>(() =>
            {
                var enumerator = new MMDeviceEnumerator();
                enumerator.RegisterEndpointNotificationCallback(_changeListener);
                return enumerator;
            });
        }

        /// <summary>
        /// Defer builds a separate pipeline for each subscriber. StartWith emits before the change
        /// stream is subscribed, so the first FindAll runs at once, and that call creates the
        /// enumerator.
        /// </summary>
        public virtual IObservable<IReadOnlyCollection<SourceDevice>> FindAllStream()
        {
            // Throttled: notifications come in bursts, on a thread that must not call the device
            // API back.
            return Observable.Defer(() => _changeListener.ChangedDeviceStream()
                .Throttle(TimeSpan.FromMilliseconds(200))
                .Select(_ => Unit.Default)
                .StartWith(Unit.Default)
                .Select(_ => FindAll()));
        }

        private IReadOnlyCollection<SourceDevice> FindAll()
        {
            var enumerator = _enumerator.Value;
            return new[] { DataFlow.Render, DataFlow.Capture }
                .SelectMany(flow =>
                {
                    // Each flow has its own default, so Render devices are compared with the
                    // Render default and Capture devices with the Capture default. The result
                    // lists all Render devices first.
                    var defaultId = FindDefaultId(enumerator, flow);
                    return enumerator.EnumerateAudioEndPoints(flow, DeviceState.Active)
                        .Select(device => Create(device, device.ID == defaultId));
                })
                .ToList();
        }

        private static string FindDefaultId(MMDeviceEnumerator enumerator, DataFlow flow)
        {
            return enumerator.HasDefaultAudioEndpoint(flow, Role.Multimedia)
                ? enumerator.GetDefaultAudioEndpoint(flow, Role.Multimedia).ID
                : null;
        }

        private static SourceDevice Create(MMDevice device, bool isSystemDefault)
        {
            // The audio client is needed only for the mix format's sample rate and is disposed
            // right after. The MMDevice itself is passed into the SourceDevice.
            using (var audioClient = device.AudioClient)
            {
                return new SourceDevice(device.ID, device.FriendlyName, isSystemDefault, device.DataFlow,
                    audioClient.MixFormat.SampleRate, device);
            }
        }
    }
}
