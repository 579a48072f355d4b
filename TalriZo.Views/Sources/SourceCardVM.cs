/*
 * Drives a card that shows the selected audio source and opens the selection page when clicked. On
 * initialize it subscribes to the store's selection stream and maps each result on the IO
 * scheduler to a state holding a SourceVM or null. A loading state goes first, and each state is
 * shown on the main thread. Render sets the three flags so that just one of loading, device and no
 * device is true.
 */
using System;
using System.Reactive.Linq;
using TalriZo.Devices;
using TalriZo.Rx;
using TalriZo.Views.Common;

namespace TalriZo.Views.Sources
{
    public class SourceCardVM : ChildScreenBase
    {
        private readonly SourceSelectionStore _store;
        private readonly IPageNavigator _navigator;
        private readonly ISchedulers _schedulers;
        public ObservableValue<bool> HasNoDeviceState { get; } = new ObservableValue<bool>();
        public ObservableValue<bool> HasDeviceState { get; } = new ObservableValue<bool>();
        public ObservableValue<bool> IsLoadingState { get; } = new ObservableValue<bool>();
        public ObservableValue<string> DeviceTitle { get; } = new ObservableValue<string>();

        public SourceCardVM(
            SourceSelectionStore store,
            IPageNavigator navigator,
            ISchedulers schedulers)
        {
            _store = store;
            _navigator = navigator;
            _schedulers = schedulers;
        }

        /// <summary>
        /// The card is the way to the page where the source is chosen.
        /// </summary>
        public void OnCardClick()
        {
            _navigator.NavigateTo<SourceSelectionPageVM>();
        }

        public override IDisposable OnChildInitialize()
        {
            return SubscribeToStore();
        }

        private IDisposable SubscribeToStore()
        {
            return _store.SelectionStream()
                .SubscribeOn(_schedulers.Io())
                .Select(t =>
                {
                    // The card's own SourceVM is always marked selected, since it stands for the
                    // current selection.
                    var selectedSource = t.HasSelection ? new SourceVM(t.SelectedDevice, true) : null;
                    return new SourceCardState(false, selectedSource);
                })
                .StartWith(new SourceCardState(true, null))
                .ObserveOn(_schedulers.MainThread())
                .Subscribe(Render);
        }

        private void Render(SourceCardState state)
        {
            if (state.IsLoading)
            {
                IsLoadingState.Value = state.IsLoading;
                HasDeviceState.Value = false;
                HasNoDeviceState.Value = false;
            }
            else
            {
                IsLoadingState.Value = false;
                HasDeviceState.Value = state.HasSelection;
                HasNoDeviceState.Value = !state.HasSelection;
            }

            // The title changes only when a device is selected; with no selection it keeps its old
            // text, hidden because HasDeviceState is false.
            if (state.HasSelection)
            {
                DeviceTitle.Value = state.SelectedDevice.DisplayName;
            }
        }

        /// <summary>
        /// An immutable snapshot of what the card shows; the loading state built in
        /// SubscribeToStore carries no device.
        /// </summary>
        private class SourceCardState
        {
            public SourceCardState(bool isLoading, SourceVM selectedDevice)
            {
                IsLoading = isLoading;
                SelectedDevice = selectedDevice;
            }

            public bool IsLoading { get; }

            public SourceVM SelectedDevice { get; }

            public bool HasSelection => SelectedDevice != null;
        }
    }
}
