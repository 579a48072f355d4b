/*
 * Tracks whether the server is idle, running or restarting, raises change notifications for the
 * derived flags, and publishes each state to the status bus. While running, two hot subjects carry
 * alive pulses and high-latency notices from the caller. Each subject feeds a timer pipeline: one
 * counts seconds since the last pulse, the other clears the latency flag two seconds after the
 * last notice, and both re-render the running status as values change. ShowRunning creates these
 * pipelines, and every Show method disposes them.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using TalriZo.Network;
using TalriZo.Rx;
using TalriZo.Utils;
using TalriZo.Views.Common;
using TalriZo.Views.Status;
using Caliburn.Micro;

namespace TalriZo.Views.Main
{
    public class StatusVM : PropertyChangedBase, IChildScreen
    {
        public enum Status
        {
            Idle,
            Running,
            Restarting
        }

        private readonly ISubject<object> _latencySubject = new Subject<object>();
        private readonly ISubject<object> _aliveNotificationsSubject = new Subject<object>();

        private readonly ISchedulers _schedulers;
        private readonly RxBus<AppStatus> _statusBus;
        private IDisposable _aliveNotificationSubscription;
        private IDisposable _latencySubscription;
        private Status _currentStatus;

        public RunningInfoVM RunningInfo { get; } = new RunningInfoVM();

        public StatusVM(
            ISchedulers schedulers,
            RxBus<AppStatus> statusBus)
        {
            _schedulers = schedulers ?? throw new ArgumentNullException(nameof(schedulers));
            _statusBus = statusBus ?? throw new ArgumentNullException(nameof(statusBus));
        }

        public bool IsIdle => CurrentStatus == Status.Idle;

        public bool IsRunning => CurrentStatus == Status.Running;

        public bool IsRestarting => CurrentStatus == Status.Restarting;

        private Status CurrentStatus
        {
            get => _currentStatus;
            set
            {
                // Set returns true only when the value changed, so the three derived flags are
                // notified only then.
                if (Set(ref _currentStatus, value))
                {
                    NotifyOfPropertyChange(nameof(IsIdle));
                    NotifyOfPropertyChange(nameof(IsRunning));
                    NotifyOfPropertyChange(nameof(IsRestarting));
                }
            }
        }

        public IDisposable OnChildInitialize()
        {
            // No child setup is needed, so an empty disposable is returned.
            return Disposable.Empty;
        }

        public IDisposable OnChildActivation()
        {
            return Disposable.Empty;
        }

        public void ShowIdle()
        {
            Analytics.SendEvent("status", "show_idle");
            CurrentStatus = Status.Idle;
            RenderIdle();
            OnStopRunning();
        }

        public void ShowRunning(ClientConfig config)
        {
            Analytics.SendEvent("status", "show_running");
            // Reset before rendering, so a previous run's pulse count and latency flag are not
            // shown.
            RunningInfo.SecondsSinceLastPulse = 0;
            RunningInfo.HasHighLatency = false;
            RunningInfo.ClientConfig = config;
            CurrentStatus = Status.Running;
            RenderRunning();
            // These subjects are hot, so notifications sent before this point are lost. The
            // subscriptions of an earlier call are disposed before they are replaced.
            OnStopRunning();
            ObserveLatency();
            ObserveAliveNotifications();
        }

        public void ShowRestarting()
        {
            Analytics.SendEvent("status", "show_restarting");
            CurrentStatus = Status.Restarting;
            RenderRestarting();
            OnStopRunning();
        }

        public void NotifyClientAlive()
        {
            _aliveNotificationsSubject.OnNext(new object());
        }

        public void NotifyHighLatency()
        {
            Analytics.SendEvent("status", "notified_high_latency");
            _latencySubject.OnNext(new object());
        }

        private void ObserveLatency()
        {
            var currentIndex = 0;
            // Each notice gets the next index and sets the flag at once; its two-second timer
            // clears the flag only if no newer notice came in between. Example: notices at 0 s and
            // 1.5 s: the first timer fires at 2 s with index 1, which no longer matches 2, so the
            // flag clears at 3.5 s.
            _latencySubscription = _latencySubject.Select(_ => ++currentIndex)
                .ObserveOn(_schedulers.MainThread())
                .Do(_ =>
                {
                    OnLatencyChange(true);
                })
                .SelectMany(index => Observable.Timer(TimeSpan.FromSeconds(2)).Select(_ => index))
                .Where(index => index == currentIndex)
                .ObserveOn(_schedulers.MainThread())
                .Finally(() =>
                {
                    // Runs when the subscription is disposed and clears the flag, which is
                    // rendered only if the status is still Running.
                    OnLatencyChange(false);
                })
                .Subscribe(_ =>
                {
                    OnLatencyChange(false);
                });
        }

        private void ObserveAliveNotifications()
        {
            var currentIndex = 0;
            // Each pulse resets the count to 0. After a one-second timer, an interval ticks every
            // second until a newer pulse arrives. Trace: the first tick comes 2 s after the pulse
            // with i + 1 = 1 and is shown as 1 + 1 + 1 = 3, then 4 a second later, and so on.
            _aliveNotificationSubscription = _aliveNotificationsSubject.Select(_ => ++currentIndex)
                .ObserveOn(_schedulers.MainThread())
                .Do(_ =>
                {
                    OnPulseChange(0);
                })
                .SelectMany(index => Observable.Timer(TimeSpan.FromSeconds(1))
                    .SelectMany(_ => Observable.Interval(TimeSpan.FromSeconds(1)))
                    .TakeWhile(t => currentIndex == index)
                    .Select((_, i) => i + 1))
                .ObserveOn(_schedulers.MainThread())
                .Subscribe(seconds =>
                {
                    OnPulseChange(seconds + 1 + 1);
                });
        }

        private void OnLatencyChange(bool hasHighLatency)
        {
            RunningInfo.HasHighLatency = hasHighLatency;
            // Only a running state is re-rendered, so a timer firing after ShowIdle or
            // ShowRestarting does not overwrite that status on the bus.
            if (IsRunning) {
                RenderRunning();
            }
        }
        
        private void OnPulseChange(int pulse)
        {
            RunningInfo.SecondsSinceLastPulse = pulse;
            if (IsRunning) {
                RenderRunning();
            }
        }

        private void OnStopRunning()
        {
            // Both are null until the first ShowRunning.
            _latencySubscription?.Dispose();
            _aliveNotificationSubscription?.Dispose();
        }

        private void RenderIdle()
        {
            _statusBus.Send(AppStatus.Idle());
        }

        private void RenderRunning()
        {
            // The values come from RunningInfo, which the pulse and latency handlers update before
            // calling this.
            _statusBus.Send(AppStatus.Running(RunningInfo.DeviceName, RunningInfo.DeviceStatus));
        }

        private void RenderRestarting()
        {
            _statusBus.Send(AppStatus.Restarting());
        }
    }
}
