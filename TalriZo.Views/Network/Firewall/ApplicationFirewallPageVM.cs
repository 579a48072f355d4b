/*
 * A page view model that lists the firewall rules found for the running executable and can add
 * inbound allow rules for TCP and UDP on the private and/or public profile. On activation, Reload
 * looks up the active profile and the existing rules off the main thread and pushes the results
 * into behavior subjects. SubscribeToStateChanges combines those subjects with the application
 * path, the recommended rules and the job status into one FirewallPageState, which is rendered on
 * the main scheduler. Applying rules takes the last loaded rule list, runs an ApplyingRulesJob
 * whose progress feeds the status subject, and reloads afterwards. FirewallPageState derives the
 * page flags, and FirewallRuleVM maps one rule to display text and colors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using TalriZo.Common;
using TalriZo.Firewall;
using TalriZo.Rx;
using TalriZo.Utils;
using TalriZo.Views.Common;
using TalriZo.Views.Network.Firewall.Jobs;
using MaterialDesignThemes.Wpf;
using ViewLibrary.ViewModel;
using WindowsFirewallHelper;
using WindowsFirewallHelper.FirewallRules;
using FirewallAction = WindowsFirewallHelper.FirewallAction;

namespace TalriZo.Views.Network.Firewall
{
    public class ApplicationFirewallPageVM : ScreenBase, IPage
    {
        private readonly ApplicationFirewall _firewall;

        private readonly IPageNavigator _navigator;

        private readonly ISchedulers _schedulers;

        /// <summary>
        /// Starts at ApplyingRulesJobStatus.Empty() so the combined state can be built before any
        /// job runs; being a BehaviorSubject, it replays the latest status to a new subscriber.
        /// </summary>
        private readonly System.Reactive.Subjects.SubjectBase<ApplyingRulesJobStatus>
            _applyingRulesJobSubject =
                new System.Reactive.Subjects.BehaviorSubject<ApplyingRulesJobStatus>(
                    ApplyingRulesJobStatus.Empty());

        /// <summary>
        /// Stays null until the profile lookup succeeds, and keeps its last value if a lookup
        /// fails, so ProfileText can be empty.
        /// </summary>
        private readonly System.Reactive.Subjects.SubjectBase<FirewallProfiles?> _currentProfile =
            new System.Reactive.Subjects.BehaviorSubject<FirewallProfiles?>(null);

        /// <summary>
        /// Starts as Loading, so the page reports IsLoading until the first rule search ends in
        /// success or failure.
        /// </summary>
        private readonly System.Reactive.Subjects.SubjectBase<LceContent<IReadOnlyCollection<FirewallRuleVM>>>
            _oldRules =
                new System.Reactive.Subjects.BehaviorSubject<LceContent<IReadOnlyCollection<FirewallRuleVM>>>(
                    LceContent.CreateLoading<IReadOnlyCollection<FirewallRuleVM>>());

        private FirewallPageState _currentState;

        public ApplicationFirewallPageVM(ApplicationFirewall firewall, IPageNavigator navigator, ISchedulers schedulers)
        {
            _firewall = firewall ?? throw new ArgumentNullException(nameof(firewall));
            _navigator = navigator ?? throw new ArgumentNullException(nameof(navigator));
            _schedulers = schedulers ?? throw new ArgumentNullException(nameof(schedulers));

            OnBackCommand = new DelegateCommand(_ => OnBack());
            ApplyRecommendedRulesCommand =
                new DelegateCommand(_ => ApplyRules(), _ => CanApplyRules());
        }

        public string PageName => "FIREWALL_SETTINGS";

        public FirewallPageState CurrentState
        {
            get => _currentState;
            set => Set(ref _currentState, value);
        }

        /// <summary>
        /// Both profile checkboxes default to true, so by default the recommended set covers
        /// private and public with both protocols.
        /// </summary>
        public ObservableValue<bool> ShouldApplyToPublicProfile { get; } =
            new ObservableValue<bool>(true);

        public ObservableValue<bool> ShouldApplyToPrivateProfile { get; } =
            new ObservableValue<bool>(true);

        /// <summary>
        /// Snackbar messages from ApplyRules stay visible for ten seconds.
        /// </summary>
        public SnackbarMessageQueue ApplyingRulesMessageQueue { get; } =
            new SnackbarMessageQueue(TimeSpan.FromSeconds(10));

        public ICommand OnBackCommand { get; }

        public ICommand ApplyRecommendedRulesCommand { get; }

        protected override void OnActivate()
        {
            base.OnActivate();

            // Reload runs before the subscription, but nothing is lost: each subject is a
            // BehaviorSubject and hands its latest value to the later CombineLatest.
            Reload();

            SubscribeToStateChanges();
        }

        private void SubscribeToStateChanges()
        {
            // The recommended rules are evaluated once here, with the checkbox values at
            // subscription time; ToList emits the whole list as one value after the sequence
            // completes.
            var rules = GetRecommendedRules()
                .Select(CreateRule)
                .ToObservable()
                .ToList();

            // CombineLatest emits only after every source has produced a value. The subjects have
            // initial values, so the first state appears once the application path and the
            // recommended list are ready. Any later change to profile, old rules or job status
            // produces a new state.
            Observable.CombineLatest(_currentProfile,
                    Observable.Start(GetApplicationPath),
                    _oldRules,
                    rules,
                    _applyingRulesJobSubject,
                    (profile, appPath, oldRules, newRules, applyingRulesJobStatus) => new FirewallPageState(
                        profile, appPath, oldRules, newRules.ToList(),
                        applyingRulesJobStatus))
                .SubscribeOnIoObserveOnMain(_schedulers)
                .Subscribe(Render)
                .AddTo(ActivationDisposables);
        }

        private void Reload()
        {
            // Switching back to Loading first keeps IsLoading true, so the apply command stays
            // disabled while the search runs.
            _oldRules.OnNext(LceContent.CreateLoading<IReadOnlyCollection<FirewallRuleVM>>());

            GetProfile()
                .SubscribeOn(_schedulers.Io())
                .Subscribe(t =>
                {
                    Analytics.SendEvent("firewall", "current_profile", t.ToString());

                    _currentProfile.OnNext(t);
                }, exception =>
                {
                    Analytics.SendEvent("firewall", "failed_to_retrieve_profile", exception.Message);
                    Analytics.SendException(exception);
                })
                .AddTo(ActivationDisposables);

            // A failure is pushed as a Failure content rather than left as Loading, so the page
            // stops showing the loading state.
            FindRules()
                .Do(LogRules)
                .Select(t => t.Select(CreateRule).ToList())
                .SubscribeOn(_schedulers.Io())
                .Subscribe(t => { _oldRules.OnNext(LceContent.CreateSuccess<IReadOnlyCollection<FirewallRuleVM>>(t)); },
                    exception =>
                    {
                        Analytics.SendEvent("firewall", "failed_to_find_rules", exception.Message);
                        Analytics.SendException(exception);
                        _oldRules.OnNext(
                            LceContent.CreateFailure<IReadOnlyCollection<FirewallRuleVM>>(exception));
                    }).AddTo(ActivationDisposables);
        }

        private IObservable<FirewallProfiles> GetProfile()
        {
            return Observable.Start(() => _firewall.FindActiveProfile());
        }

        private IObservable<IReadOnlyCollection<FirewallWASRule>> FindRules()
        {
            // ToList takes a snapshot, so LogRules and the mapping to FirewallRuleVM both read the
            // same list.
            return Observable.Start(() => _firewall.FindAll(GetApplicationPath()))
                .Select(t => t.ToList());
        }

        private void Render(FirewallPageState state)
        {
            CurrentState = state;
            // Makes WPF query CanApplyRules again, so the apply button follows the loading and
            // applying flags of the new state.
            CommandManager.InvalidateRequerySuggested();
        }

        private void OnBack()
        {
            _navigator.GoBack();
        }

        /// <summary>
        /// The job's progress reaches the page through _applyingRulesJobSubject, and the command is
        /// disabled until the job finishes because IsApplyingRules makes IsLoading true.
        /// </summary>
        private void ApplyRules()
        {
            Analytics.SendEvent("firewall", "clicked_on_apply_rules");

            // Created here, on the UI thread that runs the command, so the job's statuses are
            // posted back to it in the order they were reported.
            var progress = new Progress<ApplyingRulesJobStatus>(status => { _applyingRulesJobSubject.OnNext(status); });

            CreateApplyRulesJob(progress)
                .SelectMany(t => t.Start())
                .SubscribeOn(_schedulers.Io())
                .Finally(Reload)
                .Subscribe(_ =>
                {
                    Analytics.SendEvent("firewall", "applied_rules_successfully");

                    ApplyingRulesMessageQueue.Enqueue(
                        "Our rules have been added to your firewall, congratulations!");
                }, exception =>
                {
                    Analytics.SendException(exception);
                    Analytics.SendEvent("firewall", "failed_to_apply_rules", exception.Message);

                    var message = "Failed to apply rules:" + Environment.NewLine + exception.Message;
                    ApplyingRulesMessageQueue.Enqueue(message);
                });
        }

        private IObservable<ApplyingRulesJob> CreateApplyRulesJob(IProgress<ApplyingRulesJobStatus> progress)
        {
            // FirstAsync takes the current value of the behavior subject. If the rules are still
            // loading or failed, the Do step throws InvalidOperationException and the error
            // handler in ApplyRules reports it.
            return _oldRules
                .FirstAsync()
                .Do(t =>
                {
                    if (!t.IsSuccess)
                    {
                        throw new InvalidOperationException("");
                    }
                })
                .Select(t => t.Content.Select(vm => vm.Rule))
                .Select(oldRules =>
                    new ApplyingRulesJob(GetApplicationPath(), _firewall, oldRules.ToList(),
                        GetRecommendedRules().ToList(), progress));
        }


        /// <summary>
        /// Returns false before the first state arrives, during loading or applying, and when both
        /// profiles are unchecked; for example, private off and public on gives true.
        /// </summary>
        private bool CanApplyRules()
        {
            if (CurrentState == null)
            {
                return false;
            }

            if (CurrentState.IsLoading)
            {
                return false;
            }


            return ShouldApplyToPrivateProfile.Value || ShouldApplyToPublicProfile.Value;
        }

        /// <summary>
        /// An iterator, so the checkboxes are read when it is enumerated. With both boxes checked
        /// it yields four rules in this order: Private TCP, Private UDP, Public TCP, Public UDP;
        /// with none checked it yields nothing.
        /// </summary>
        private IEnumerable<FirewallWASRule> GetRecommendedRules()
        {
            var profiles = new List<FirewallProfiles>();

            if (ShouldApplyToPrivateProfile.Value)
            {
                profiles.Add(FirewallProfiles.Private);
            }

            if (ShouldApplyToPublicProfile.Value)
            {
                profiles.Add(FirewallProfiles.Public);
            }

            var protocols = new[] { FirewallProtocol.TCP, FirewallProtocol.UDP };

            foreach (var profile in profiles)
            {
                foreach (var protocol in protocols)
                {
                    yield return CreateRecommendedRule(protocol, profile);
                }
            }
        }

        private static FirewallWASRule CreateRecommendedRule(FirewallProtocol protocol, FirewallProfiles profile)
        {
            if (protocol == null)
            {
                throw new ArgumentNullException(nameof(protocol));
            }

            // Each rule allows inbound traffic for one protocol on one profile.
            return new FirewallWASRule(
                CreateRecommendedRuleName(protocol, profile),
                FirewallAction.Allow,
                FirewallDirection.Inbound,
                profile) { Protocol = protocol };
        }

        private static string CreateRecommendedRuleName(FirewallProtocol protocol, FirewallProfiles profile)
        {
            // The name joins a fixed prefix, the protocol text in lowercase with spaces removed,
            // and the lowercased profile name with hyphens, so profile Private ends in "-private".
            var protocolText = FirewallHelpers.ToText(protocol).ToLower().Replace(" ", "");
            var profileText = profile.ToString().ToLower();
            return $"audiorelay-{protocolText}-{profileText}";
        }

        private static string GetApplicationPath()
        {
            return AppUtils.GetCurrentProcessPath();
        }

        private static FirewallRuleVM CreateRule(FirewallWASRule rule)
        {
            if (rule == null)
            {
                throw new ArgumentNullException(nameof(rule));
            }

            return new FirewallRuleVM(rule);
        }

        /// <summary>
        /// Reports "no_rules" for an empty list; otherwise it sends one event for each protocol and
        /// profile pair that has an enabled blocking rule.
        /// </summary>
        private static void LogRules(IReadOnlyCollection<FirewallWASRule> rules)
        {
            if (rules.IsEmpty())
            {
                Analytics.SendEvent("firewall", "no_rules");

                return;
            }

            var protocols = new[] { FirewallProtocol.TCP, FirewallProtocol.UDP };
            var profiles = new[] { FirewallProfiles.Private, FirewallProfiles.Public };

            foreach (var protocol in protocols)
            {
                foreach (var profile in profiles)
                {
                    // A rule counts when its protocol matches or is Any and its Profiles flags
                    // include the profile. For example, one enabled Block rule with protocol Any
                    // on Private|Public sends all four events.
                    var hasBlockingRules = rules
                        .Where(t => t.Protocol == protocol || t.Protocol == FirewallProtocol.Any)
                        .Where(t => (t.Profiles & profile) == profile)
                        .Where(t => t.Action == FirewallAction.Block)
                        .Where(t => t.IsEnable)
                        .Any();

                    if (hasBlockingRules)
                    {
                        Analytics.SendEvent("firewall", "blocking_rules", $"{profile}_{protocol}".ToLower());
                    }
                }
            }
        }
    }

    /// <summary>
    /// One immutable snapshot of the page that the view binds to; each change in a source builds a
    /// new instance.
    /// </summary>
    public class FirewallPageState
    {
        public FirewallPageState(FirewallProfiles? profile, string applicationPath,
            LceContent<IReadOnlyCollection<FirewallRuleVM>> oldRules,
            IReadOnlyCollection<FirewallRuleVM> newRules,
            ApplyingRulesJobStatus applyingRuleStatus)
        {
            Profile = profile;
            ApplicationPath = applicationPath;
            OldRules = oldRules;
            NewRules = newRules;
            ApplyingRuleStatus = applyingRuleStatus;
        }

        public FirewallProfiles? Profile { get; }

        public LceContent<IReadOnlyCollection<FirewallRuleVM>> OldRules { get; }

        public IReadOnlyCollection<FirewallRuleVM> NewRules { get; }

        public string ApplicationPath { get; }

        public ApplyingRulesJobStatus ApplyingRuleStatus { get; }

        public string ProfileText => Profile != null ? Profile.ToString() : "";
        /// <summary>
        /// True while rules are being searched or a job is running.
        /// </summary>
        public bool IsLoading => OldRules.IsLoading || IsApplyingRules;

        /// <summary>
        /// HasFoundOldRules and HasNotFoundOldRules are both false while loading or after a
        /// failure, so only a successful search shows either message.
        /// </summary>
        public bool HasFoundOldRules => OldRules.IsSuccess && OldRules.Content.Count > 0;

        public bool HasNotFoundOldRules => OldRules.IsSuccess && OldRules.Content.Count == 0;

        public bool IsApplyingRules => ApplyingRuleStatus.IsRunning;

        public int ApplyingRulesJobProgress => ApplyingRuleStatus.Progress;

        public string ApplyingRulesJobStatusText => ApplyingRuleStatus.StatusText;
    }

    public class FirewallRuleVM
    {
        public FirewallRuleVM(FirewallWASRule rule)
        {
            Rule = rule;
            Colors = GetColors(rule);
        }

        public FirewallWASRule Rule { get; }

        public string Name => Rule.Name;

        public string ProtocolText => FirewallHelpers.ToText(Rule.Protocol);

        public string AllowedText
        {
            get
            {
                // Any action other than Allow is shown as blocking.
                switch (Rule.Action)
                {
                    case FirewallAction.Allow:
                        return "Allow connections";
                    default:
                        return "Block connections";
                }
            }
        }

        public string EnabledText => !Rule.IsEnable ? "Disabled" : "Enabled";

        public string ProfilesText => Rule.Profiles.ToString();

        public string DirectionText => Rule.Direction.ToString();

        public string Characteristics => $"{ProfilesText}, {ProtocolText}";

        public System.Windows.Media.SolidColorBrush BorderColor => Colors.Border;

        public System.Windows.Media.SolidColorBrush BackgroundColor => Colors.Background;

        private ColorPair Colors { get; }

        /// <summary>
        /// A disabled rule is gray whatever its action; an enabled Block rule is red and any other
        /// enabled rule is green. Called from the constructor, so a null rule throws there.
        /// </summary>
        private static ColorPair GetColors(FirewallWASRule rule)
        {
            if (rule == null)
            {
                throw new ArgumentNullException(nameof(rule));
            }

            if (!rule.IsEnable)
            {
                return new ColorPair
                {
                    Border = BrandColors.PrimaryGray,
                    Background = BrandColors.BackgroundGray
                };
            }

            return rule.Action == FirewallAction.Block
                ? new ColorPair
                {
                    Border = BrandColors.PrimaryRed,
                    Background = BrandColors.BackgroundRed
                }
                : new ColorPair
                {
                    Border = BrandColors.PrimaryGreen,
                    Background = BrandColors.BackgroundGreen
                };
        }

        private class ColorPair
        {
            public System.Windows.Media.SolidColorBrush Border { get; set; }

            public System.Windows.Media.SolidColorBrush Background { get; set; }
        }
    }
}
