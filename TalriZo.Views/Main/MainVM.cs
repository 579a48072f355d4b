/*
 * Drives the main screen's server lifecycle. On initialization it starts a machine-info broadcast
 * that lasts until the screen closes. It then requests a start that listens for a client, and each
 * client config that arrives starts the session, audio stream, heartbeat listener and a watch for
 * a change of selected device. Everything one run creates is collected in _stoppedDisposables, so
 * Stop ends that run without touching the broadcast. Heartbeat endings and a device change call
 * Stop and then BeginStart, while stream errors go through OnError, which shows the error, stops,
 * and begins again three seconds later.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using TalriZo.Devices;
using TalriZo.Exceptions;
using TalriZo.Network;
using TalriZo.Network.AudioStreamer;
using TalriZo.Network.Config;
using TalriZo.Network.HeartBeat;
using TalriZo.Network.Listener;
using TalriZo.Rx;
using TalriZo.Sessions;
using TalriZo.Utils;
using TalriZo.Views.Common;
using TalriZo.Views.Errors;
using TalriZo.Views.Links;
using TalriZo.Views.Network;
using TalriZo.Views.Settings;
using TalriZo.Views.Sources;
using TalriZo.Views.Updates;

namespace TalriZo.Views.Main
{
    public class MainVM : ScreenBase, IPage
    {
        private readonly IServerBroadcaster _broadcaster;
        private readonly IClientListener _clientListener;
        private readonly IHeartBeatListener _heartBeatListener;
        private readonly IAudioStreamer _audioStreamer;
        private readonly MachineInfoProvider _machineInfoProvider;
        private readonly SourceSelectionStore _deviceSelectionStore;
        private readonly ISchedulers _schedulers;
        /// <summary>
        /// Set by Stop and cleared by Start; while it is set, OnError ignores errors, such as those
        /// raised by streams that are being torn down.
        /// </summary>
        private bool _isStopping;

        private readonly Session _session;

        /// <summary>
        /// Each value asks for a Start on the main thread; as a plain Subject it keeps no values
        /// for subscribers that arrive later.
        /// </summary>
        private readonly Subject<object> _startRequest = new Subject<object>();

        public NetworkInfoCardVM NetworkInfo { get; }
        public SourceCardVM SourceCard { get; }
        public StatusVM Status { get; }
        public ErrorsVM Errors { get; }
        public UpdateCardVM UpdateCard { get; }
        public SettingsVM Settings { get; }
        public LinksVM Links { get; }

        /// <summary>
        /// Holds the subscriptions of the current run. Stop disposes it and Start replaces it,
        /// because a disposed CompositeDisposable would dispose anything added to it at once.
        /// </summary>
        private CompositeDisposable _stoppedDisposables = new CompositeDisposable();

        public MainVM(
            Session session,
            IServerBroadcaster broadcaster, 
            IClientListener clientListener, 
            IHeartBeatListener heartBeatListener,
            IAudioStreamer audioStreamer,
            MachineInfoProvider machineInfoProvider,
            SourceSelectionStore deviceSelectionStore,
            NetworkInfoCardVM networkInfo,
            SourceCardVM sourceCard,
            StatusVM status,
            ErrorsVM errors,
            UpdateCardVM updateCard,
            SettingsVM settings,
            LinksVM links,
            ISchedulers schedulers)
        {
            _session = session;
            _clientListener = clientListener;
            _heartBeatListener = heartBeatListener;
            _audioStreamer = audioStreamer;
            _broadcaster = broadcaster ?? throw new ArgumentNullException(nameof(broadcaster));
            _machineInfoProvider = machineInfoProvider ?? throw new ArgumentNullException(nameof(machineInfoProvider));
            _deviceSelectionStore = deviceSelectionStore;
            _schedulers = schedulers ?? throw new ArgumentNullException(nameof(schedulers));

            NetworkInfo = networkInfo;
            SourceCard = sourceCard;
            Status = status;
            Errors = errors;
            UpdateCard = updateCard;
            Settings = settings;
            Links = links;
        }

        public string PageName => "MAIN";

        public string AppVersion => AppUtils.GetSemVer();
        
        protected override void OnInitialize()
        {
            base.OnInitialize();
            
            // Must run before BeginStart, or BeginStart's start request would be lost.
            SubscribeToStartRequests();
            StartBroadcasting();
            BeginStart();
        }
        
        protected override System.Collections.Generic.IEnumerable<IChildScreen> GetChildren()
        {
            return new IChildScreen[]
            {
                NetworkInfo,
                SourceCard,
                Status,
                UpdateCard,
                Settings,
                Errors,
                Links
            };
        }

        private void StartBroadcasting()
        {
            // Tied to CloseDisposables rather than _stoppedDisposables, so the broadcast keeps
            // going across Stop and Start until the screen closes. Errors are sent to analytics
            // before DelayedRetry with a 500 ms delay handles them.
            CreateServerConfig()
                .SelectMany(t => _broadcaster.StartBroadcast(t))
                .DoOnError(ex =>
                {
                    Analytics.SendEvent("broadcast", "broadcasting_error", ex.Message);
                    Analytics.SendException(ex, null, false);
                })
                .DelayedRetry(TimeSpan.FromMilliseconds(500))
                .SubscribeOnIoObserveOnMain(_schedulers)
                .Subscribe()
                .AddTo(CloseDisposables);
        }

        private void SubscribeToStartRequests()
        {
            _startRequest
                .ObserveOn(_schedulers.MainThread())
                .Subscribe(_ =>
                {
                    Start();
                })
                .AddTo(CloseDisposables);
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            // Only a closing deactivation stops the run; a deactivation without close leaves it
            // running.
            if (close) {
                Stop();
            }
        }

        private void Stop()
        {
            // Set first, so errors raised while the listeners and the stream below shut down are
            // ignored by OnError instead of scheduling another restart.
            _isStopping = true;
            _session.End();
            _heartBeatListener.Stop();
            _clientListener.Stop();
            _audioStreamer.Stop();
            // Ends every subscription of the current run: the client listen, audio stream,
            // heartbeat and device-change watch.
            _stoppedDisposables.Dispose();
        }

        private IObservable<ServerConfig> CreateServerConfig()
        {
            // Each machine info value becomes a ServerConfig stamped with the app's semantic
            // version; both broadcasting and listening use it.
            return _machineInfoProvider.GetInfo().Select(t =>
                new ServerConfig
                {
                    Name = t.Name,
                    OperatingSystem = t.OperatingSystem,
                    Version = AppUtils.GetSemVer()
                });
        }

        private void BeginStart()
        {
            // The idle status shows at once, but Start runs later, when the subject's main-thread
            // observer receives the request.
            Status.ShowIdle();
            _startRequest.OnNext(new object());
        }
        
        private void Start()
        {
            // Clears the flag set by Stop, so errors of this run reach OnError again.
            _isStopping = false;
            _stoppedDisposables = new CompositeDisposable();

            CreateServerConfig()
                .SelectMany(t => _clientListener.Listen(t))
                .SubscribeOn(_schedulers.Io())
                .ObserveOn(_schedulers.MainThread())
                .Subscribe(networkConfig =>
                {
                    // These steps run for each network config the listener yields, and all of them
                    // add to the same run's disposables.
                    _session.Start();
                    Status.ShowRunning(networkConfig.Config);
                    StartAudioStream(networkConfig);
                    StartHeartBeatListener(networkConfig);
                    RestartServerOnDeviceSelectionChange();
                }, OnError)
                .AddTo(_stoppedDisposables);
        }

        private void RestartServerOnDeviceSelectionChange()
        {
            // Distinct drops every id already seen, so the current selection passes once and is
            // skipped, and the first different id triggers a single restart before Take ends the
            // watch. Example: ids A, A, B: the first A is skipped, the second A is dropped, and B
            // restarts. A missing device maps to the empty string.
            _deviceSelectionStore.SelectionStream()
                .Select(t => t.SelectedDevice?.Id ?? "")
                .Distinct() // 'Distinct' item is the initial state
                .Skip(1)
                .Take(1)
                .ObserveOn(_schedulers.MainThread())
                .Subscribe(_ =>
                {
                    StopThenStart();
                })
                .AddTo(_stoppedDisposables);
        }

        private void StartHeartBeatListener(ClientNetworkConfig result)
        {
            // Listens for heartbeats from the connected client's endpoint; an error ends the run
            // through OnError.
            _heartBeatListener.Listen(result.ClientEndPoint)
                .SubscribeOn(_schedulers.Io())
                .ObserveOn(_schedulers.MainThread())
                .Subscribe(OnHeartBeat, OnError)
                .AddTo(_stoppedDisposables);
        }

        private void OnHeartBeat(HeartBeatValue value)
        {
            switch (value.Status)
            {
                case HeartBeatStatus.Alive:
                    Status.NotifyClientAlive();
                    // High latency is reported in addition to the alive pulse, not instead of it.
                    if (value.HasHighLatency)
                    {
                        Console.WriteLine($"Alive, High latency ({value.EstimatedPing} ms)");
                        Status.NotifyHighLatency();
                    }
                    break;
                case HeartBeatStatus.Reconnecting:
                    Analytics.SendEvent("heartbeat", "reconnecting");
                    Console.WriteLine("Reconnecting");
                    // A reconnect request, a stop request and a timeout all return to waiting for
                    // a new client rather than stopping the app.
                    StopThenStart();
                    break;
                case HeartBeatStatus.StopRequested:
                    Analytics.SendEvent("heartbeat", "stop requested");
                    StopThenStart();
                    break;
                case HeartBeatStatus.TimedOut:
                    Analytics.SendEvent("heartbeat", "timed out");
                    StopThenStart();
                    break;
                default:
                    // Any status other than the four handled above throws.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void StartAudioStream(ClientNetworkConfig config)
        {
            // Only the first selection is used. If no device is available, the
            // NoSourceAvailableException from GetSelectedDevice reaches OnError, and the run
            // restarts after three seconds.
            GetSelectedDevice()
                .SelectMany(device =>  _audioStreamer.Start(config, device.RealDevice))
                .SubscribeOn(_schedulers.Io())
                .ObserveOn(_schedulers.MainThread())
                .Subscribe(_ =>
                {
                    // Do nothing
                }, OnError)
                .AddTo(_stoppedDisposables);
        }

        private IObservable<SourceDevice> GetSelectedDevice()
        {
            return _deviceSelectionStore.SelectionStream()
                .Take(1)
                .SelectMany(result =>
                {
                    // The NoDeviceAvailable flag alone decides the branch; otherwise the selected
                    // device is passed on as it is.
                    if (!result.NoDeviceAvailable)
                    {
                        return Observable.Return(result.SelectedDevice);
                    }

                    return Observable.Throw<SourceDevice>(new NoSourceAvailableException());
                });
        }

        private void OnError(Exception ex)
        {
            // Errors during stopping come from teardown, so they are ignored. This also stops
            // several failing streams of one run from each scheduling a restart, since the first
            // call's Stop sets the flag.
            if (_isStopping)
            {
                return;
            }

            Status.ShowRestarting();
            Errors.ShowError(ex);

            Analytics.SendException(ex, null, false);

            Stop();

            // Waits three seconds, then BeginStart shows idle and requests a new start on the main
            // thread.
            Observable
                .Timer(TimeSpan.FromSeconds(3))
                .ObserveOn(_schedulers.MainThread())
                .Subscribe(_ => { BeginStart(); });
        }

        private void StopThenStart()
        {
            // Stop comes first, so the old run's subscriptions are disposed before the new start
            // request is sent.
            Stop();
            BeginStart();
        }
    }
}
