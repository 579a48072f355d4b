/*
 * Tray icon view model that shows, hides or exits the application's main window and mirrors the
 * app's status. Initialize starts two subscriptions, one to the status bus and one to the main
 * window's visibility changes, and returns them as one disposable that the caller owns. The show
 * and hide commands act on Application.Current.MainWindow at the moment they run and do nothing
 * when there is none.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using TalriZo.Rx;
using TalriZo.Utils;
using TalriZo.Views.Status;
using Caliburn.Micro;
using ViewLibrary.ViewModel;
using Analytics = TalriZo.Utils.Analytics;

namespace TalriZo.Views.Taskbar
{
    public class TaskbarVM : PropertyChangedBase
    {
        private readonly RxBus<AppStatus> _statusBus;
        private AppStatus _appStatus;

        public TaskbarVM(RxBus<AppStatus> statusBus)
        {
            _statusBus = statusBus ?? throw new ArgumentNullException(nameof(statusBus));
            ShowWindowCommand = new DelegateCommand(prm => Show((string)prm));
            HideWindowCommand = new DelegateCommand(Hide);
            ExitCommand = new DelegateCommand(Shutdown);
        }

        /// <summary>
        /// Looked up on every use, so the commands follow whichever window is the main window at
        /// that moment.
        /// </summary>
        private static Window Window => Application.Current?.MainWindow;

        public System.Windows.Input.ICommand HideWindowCommand { get; }
        public System.Windows.Input.ICommand ShowWindowCommand { get; }
        
        public DelegateCommand ExitCommand { get; }

        [SuppressMessage("ReSharper", "ArrangeModifiersOrder")]
        public AppStatus AppStatus
        {
            get => _appStatus;
            set => Set(ref _appStatus, value);
        }
        
        /// <summary>
        /// False when there is no main window.
        /// </summary>
        public bool IsWindowVisible => Window?.IsVisible == true;

        public IDisposable Initialize()
        {
            return new CompositeDisposable
            {
                ListenToWindowVisibility(),
                ListenToAppStatus()
            };
        }

        private IDisposable ListenToAppStatus()
           => _statusBus.Stream().StartWith(AppStatus.Idle()).Subscribe(t => AppStatus = t);

        private IDisposable ListenToWindowVisibility()
        {
            // The handler is added to the main window at subscription time. Throttle then waits
            // for 200 ms of quiet, so a hide followed by a show 100 ms later raises only one
            // change notification for IsWindowVisible.
            return Observable
                .FromEventPattern<DependencyPropertyChangedEventHandler, DependencyPropertyChangedEventArgs>(
                    h => Window.IsVisibleChanged += h, h => { if (Window != null) Window.IsVisibleChanged -= h; })
                .Throttle(TimeSpan.FromMilliseconds(200))
                .Subscribe(t => NotifyOfPropertyChange(nameof(IsWindowVisible)));
        }

        private static void Show(string origin)
        {
            Analytics.SendEvent("tray_icon", "show", origin);
            Window?.Show();
            // Calling Activate after Show triggers the window's own activation handling, which
            // restores it and its maximized state.
            Window?.Activate();
        }

        private static void Hide()
        {
            Analytics.SendEvent("tray_icon", "clicked_on_hide");
            Window?.Hide();
        }

        private static void Shutdown()
        {
            Analytics.SendEvent("tray_icon", "clicked_on_exit");
            Application.Current.Shutdown();
        }
    }
}
