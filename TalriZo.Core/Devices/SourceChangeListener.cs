/*
 * Receives Windows audio endpoint notifications through NAudio and forwards the affected device id
 * from each callback into one observable stream. Added, removed, state, property and
 * default-device changes are all reported the same way. Subscribers get the device id but not the
 * kind of change.
 */
using System;
using NAudio.CoreAudioApi;
using NAudio.CoreAudioApi.Interfaces;

namespace TalriZo.Devices
{
    public class SourceChangeListener : IMMNotificationClient
    {
        private readonly System.Reactive.Subjects.Subject<string> _deviceChangedSubject =
            new System.Reactive.Subjects.Subject<string>();

        public IObservable<string> ChangedDeviceStream()
        {
            return _deviceChangedSubject;
        }

        public void OnDeviceStateChanged(string deviceId, DeviceState newState)
        {
            _deviceChangedSubject.OnNext(deviceId);
        }

        public void OnDeviceAdded(string deviceId)
        {
            _deviceChangedSubject.OnNext(deviceId);
        }

        public void OnDeviceRemoved(string deviceId)
        {
            _deviceChangedSubject.OnNext(deviceId);
        }

        /// <summary>
        /// Flow and role are dropped, so subscribers cannot tell which default changed.
        /// </summary>
        public void OnDefaultDeviceChanged(DataFlow flow, Role role, string defaultDeviceId)
        {
            _deviceChangedSubject.OnNext(defaultDeviceId);
        }

        public void OnPropertyValueChanged(string deviceId, PropertyKey key)
        {
            _deviceChangedSubject.OnNext(deviceId);
        }
    }
}
