/*
 * Lists playback and recording devices from the store and passes the user's pick back to it.
 * OnInitialize subscribes to the selection stream for the life of the screen. Each result is
 * logged, then shown on the main thread by splitting AllDevices by data flow into two collections,
 * with the current selection marked. A click reports analytics and asks the store to change the
 * selection; the lists change only through the stream.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using TalriZo.Common;
using TalriZo.Devices;
using TalriZo.Rx;
using TalriZo.Utils;
using TalriZo.Views.Common;
using NAudio.CoreAudioApi;

namespace TalriZo.Views.Sources
{
    public class SourceSelectionPageVM : ScreenBase, IPage
    {
        private readonly SourceSelectionStore _selectionStore;
        private readonly IPageNavigator _navigator;
        public ObservableCollection<object> PlaybackDevices { get; } = new ObservableCollection<object>();
        public ObservableCollection<object> RecordingDevices { get; } = new ObservableCollection<object>();
        private readonly ISchedulers _schedulers;

        public SourceSelectionPageVM(
            SourceSelectionStore selectionStore,
            IPageNavigator navigator,
            ISchedulers schedulers)
        {
            _selectionStore = selectionStore;
            _navigator = navigator;
            _schedulers = schedulers;
        }


        public bool HasPlaybackDevices => PlaybackDevices.IsNotEmpty();

        public bool HasRecordingDevices => RecordingDevices.IsNotEmpty();

        public string PageName => "SOURCE_CHOOSER";

        public void GoBack()
        {
            _navigator.GoBack();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            SubscribeToStore();
        }

        private void SubscribeToStore()
        {
            // LogResult runs before the hop to the main thread. The subscription is put in
            // CloseDisposables, which ties it to the screen's close.
            _selectionStore.SelectionStream()
                .Do(LogResult)
                .SubscribeOnIoObserveOnMain(_schedulers)
                .Subscribe(Render)
                .AddTo(CloseDisposables);
        }

        private void LogResult(SourceSelectionResult result)
        {
            if (result == null)
            {
                throw new ArgumentNullException(nameof(result));
            }

            // The event is sent for every result that has no render device, so repeated results
            // send it again.
            var hasPlaybackDevice = result.AllDevices.Any(t => t.DataFlow == DataFlow.Render);
            if (!hasPlaybackDevice)
            {
                Analytics.SendEvent("audio", "no_playback_device_available");
            }
        }

        private void Render(SourceSelectionResult result)
        {
            if (result == null)
            {
                throw new ArgumentNullException(nameof(result));
            }

            PlaybackDevices.Set(CreateSourceByType(result, DataFlow.Render));
            RecordingDevices.Set(CreateSourceByType(result, DataFlow.Capture));

            // The Has flags are computed from the collections, and filling the collections does
            // not notify them, so they are notified here.
            NotifyOfPropertyChange("HasPlaybackDevices");
            NotifyOfPropertyChange("HasRecordingDevices");
        }

        public void OnSelectDeviceClick(SourceVM device)
        {
            LogClick(device);
            // Only the device id goes to the store; the local lists are not marked here.
            _selectionStore.ChangeSelection(device.Id);
        }

        private static System.Collections.Generic.IEnumerable<SourceVM> CreateSourceByType(
            SourceSelectionResult result,
            DataFlow flow)
        {
            return result.AllDevices
                .Where(t => t.DataFlow == flow)
                .Select(t => new SourceVM(t, t == result.SelectedDevice));
        }

        private static void LogClick(SourceVM device)
        {
            // Devices with any other data flow send no event.
            switch (device.DataFlow)
            {
                case DataFlow.Render:
                    Analytics.SendEvent("audio", "clicked_on_playback_device", device.FrameRate.ToString());
                    break;
                case DataFlow.Capture:
                    Analytics.SendEvent("audio", "clicked_on_recording_device", device.FrameRate.ToString());
                    break;
            }
        }
    }
}
