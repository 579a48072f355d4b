/*
 * Sets up the Caliburn.Micro bootstrapper that starts the WPF application. On construction it
 * configures helpers, view lookup, a Simple Injector container and user settings, and only then
 * shows the shell. Caliburn.Micro resolves every view model through GetInstance and
 * GetAllInstances, which both read the container, so Configure must finish before any view model
 * is asked for. Most services are singletons, and pages and cards registered without a lifestyle
 * get the container's default transient lifestyle. OnStartup reads the command line to decide
 * whether the shell window is shown or only created hidden.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TalriZo.Cache;
using TalriZo.Common;
using TalriZo.Config;
using TalriZo.Devices;
using TalriZo.Errors;
using TalriZo.Firewall;
using System.Windows.Threading;
using TalriZo.LifeCycle;
using TalriZo.Links;
using TalriZo.Links.Dto;
using TalriZo.Network;
using TalriZo.Network.AudioStreamer;
using TalriZo.Network.HeartBeat;
using TalriZo.Network.Listener;
using TalriZo.Network.Payload;
using TalriZo.Rx;
using TalriZo.Sessions;
using TalriZo.Settings;
using TalriZo.Startup;
using TalriZo.Threads;
using TalriZo.UAC;
using TalriZo.Updates;
using TalriZo.Utils;
using TalriZo.Views;
using TalriZo.Views.Main;
using TalriZo.Views.Sources;
using TalriZo.Views.Updates;
using TalriZo.Views.Network;
using TalriZo.Views.Common;
using TalriZo.Views.Network.Firewall;
using TalriZo.Views.Status;
using TalriZo.Views.Taskbar;
using Caliburn.Micro;
using MaterialDesignThemes.Wpf;
using SimpleInjector;
using WindowsFirewallHelper;
using ShellVM = TalriZo.Views.ShellVM;
using Analytics = TalriZo.Utils.Analytics;

namespace TalriZo
{
    public class AppBootstrapper : BootstrapperBase
    {
        /// <summary>
        /// Built once in SetupDependencyInjection and read by every later resolution; it stays null
        /// until Configure reaches that step.
        /// </summary>
        private Container _container;

        /// <summary>
        /// Initialize runs Configure, and because useApplication is true the bootstrapper hooks the
        /// application's startup so that OnStartup runs when the app starts.
        /// </summary>
        public AppBootstrapper() : base(useApplication: true) => Initialize();

        protected override void Configure()
        {
            base.Configure();

            // Any exception is reported, then thrown again: no step after it runs, and startup
            // ends with that failure rather than with an unset _container later.
            try
            {
                SetupUtils();
                SetupConventions();
                SetupDependencyInjection();
                SetupSettings();
            }
            catch (Exception e)
            {
                Analytics.SendEvent("startup", "failed_to_startup", e.Message);
                Analytics.SendException(e);
                throw;
            }
        }

        /// <summary>
        /// Maps a view model to its view by replacing "VM," in the assembly-qualified name, so
        /// "TalriZo.Views.ShellVM, TalriZo, ..." becomes "TalriZo.Views.ShellView, TalriZo, ...".
        /// Only type names ending in VM right before the comma match, and a view type that doesn't
        /// exist makes Type.GetType return null.
        /// </summary>
        private void SetupConventions()
        {
            // ViewModelType => ViewType
            ViewLocator.LocateTypeForModelType = (modelType, displayLocation, context) =>
                Type.GetType(
                    System.Text.RegularExpressions.Regex.Replace(modelType.AssemblyQualifiedName, "VM,", "View,"));
        }

        private void SetupDependencyInjection()
        {
            _container = CreateContainer(Application);
        }

        /// <summary>
        /// Brings user settings over from an earlier install only once, because the flag is saved
        /// as false after Upgrade and later starts skip the block. Unlike the steps in Configure, a
        /// failure here is only reported and startup goes on.
        /// </summary>
        private static void SetupSettings()
        {
            try
            {
                if (Properties.Settings.Default.UpgradeRequired)
                {
                    Properties.Settings.Default.Upgrade();
                    Properties.Settings.Default.UpgradeRequired = false;
                    Properties.Settings.Default.Save();
                }
            }
            catch (Exception e)
            {
                Analytics.SendEvent("startup", "failed_settings_setup", e.Message);
                Analytics.SendException(e);
            }
        }

        private static void SetupUtils()
        {
            // AppUtils gets its own new AppSettings, not the singleton that the container later
            // hands out for IAppSettings.
            AppUtils.Initialize(new AppSettings());
        }

        /// <summary>
        /// The key is ignored, so every lookup is by type alone.
        /// </summary>
        protected override object GetInstance(Type service, string key)
        {
            return _container.GetInstance(service);
        }

        protected override System.Collections.Generic.IEnumerable<object> GetAllInstances(Type service)
        {
            // Asks the container for the IEnumerable<service> registration. For ISessionAction
            // that gives the two appended actions in their listed order, and when no registration
            // comes back an empty array is returned instead.
            var enumType = typeof(System.Collections.Generic.IEnumerable<>).MakeGenericType(service);
            var enumerable = _container.GetRegistration(enumType);
            return enumerable == null ? new object[0] : ((System.Collections.IEnumerable)enumerable.GetInstance()).Cast<object>();
        }

        private static Container CreateContainer(Application app)
        {
            var container = new Container();

            container.Register<IWindowManager, WindowManager>(Lifestyle.Singleton);
            container.Register<IEventAggregator, EventAggregator>(Lifestyle.Singleton);
            container.Register<RxBus<AppStatus>>(Lifestyle.Singleton);

            // MaterialDesign
            container.Register<ISnackbarMessageQueue>(() => new SnackbarMessageQueue(TimeSpan.FromSeconds(10)), Lifestyle.Singleton);

            // VMs
            container.Register<ShellVM>(Lifestyle.Singleton);
            // Pages navigate through IPageNavigator, and the shell view model serves it.
            container.Register<IPageNavigator, ShellVM>(Lifestyle.Singleton);
            container.Register<TaskbarVM>(Lifestyle.Singleton);
            // Registered without a lifestyle, so each resolve builds a new page.
            container.Register<MainVM>();
            container.Register<StatusVM>();

            container.Register<MachineInfoProvider>();
            // Schedulers are built around the application's dispatcher, so work can be sent back
            // to the UI thread.
            container.Register<ISchedulers>(() => new DefaultSchedulers(app.Dispatcher), Lifestyle.Singleton);
            container.Register<NetworkInfoProvider>(Lifestyle.Singleton);

            // Fixed ports: 59100 takes the handshake (TCP) and the heartbeats (UDP); the server is
            // announced on 59200.
            container.Register<IAppConfig>(() => new AppConfig(mainPort: 59100, broadcastPort: 59200), Lifestyle.Singleton);
            container.Register<IServerBroadcaster, ServerBroadcaster>(Lifestyle.Singleton);
            container.Register<IHeartBeatListener, HeartBeatListener>(Lifestyle.Singleton);
            container.Register<IAudioStreamer, AudioStreamer>(Lifestyle.Singleton);
            container.Register<IThreadPrioritizer, ThreadPrioritizer>(Lifestyle.Singleton);
            container.Register<IPayloadFormatterFactory, PayloadFormatterFactory>(Lifestyle.Singleton);
            container.Register<IClientListener, ClientListener>(Lifestyle.Singleton);

            container.Register<IAppSettings, AppSettings>(Lifestyle.Singleton);
            container.Register<Session>(Lifestyle.Singleton);

            // These aren't singletons: each resolve builds a new RemoteConfig over a
            // CachedFileDownloader taken from the container at that moment, with a mapper that
            // turns the downloaded DTO root into the app's model.
            container.Register<IRemoteConfig<LinkCollection>>(() =>
                    new RemoteConfig<LinksRootDto, LinkCollection>(container.GetInstance<CachedFileDownloader>(), LinkConstants.Links, LinkMapper.Map));
            container.Register<IRemoteConfig<ErrorDescriptionMatcherCollection>>(() =>
                    new RemoteConfig<ErrorDescriptionMatchersRootDto, ErrorDescriptionMatcherCollection>(container.GetInstance<CachedFileDownloader>(), LinkConstants.ErrorDescriptions, ErrorDescriptionMatcherMapper.Map));


            container.Register<AppUpdateChecker>(Lifestyle.Singleton);
            container.Register<AppUpdateDownloader>(Lifestyle.Singleton);
            container.Register<UpdateCardVM>();
            container.Register<NetworkInfoCardVM>();

            // Firewall
            container.Register<ApplicationFirewallPageVM>(Lifestyle.Singleton);
            // The firewall singleton is the library's shared instance, not one the container
            // builds.
            container.Register<IFirewall>(()=>FirewallManager.Instance, Lifestyle.Singleton);
            container.Register<ApplicationFirewall>(Lifestyle.Singleton);

            // Source selection
            container.Register<SourceSelectionStore>(Lifestyle.Singleton);
            container.Register<SourceStore>(Lifestyle.Singleton);
            container.Register<ISourceSelectionPersistence, AppSettingsSourceSelectionPersistence>(Lifestyle.Singleton);
            container.Register<SourceCardVM>();
            container.Register<SourceSelectionPageVM>();
            
            // Registered with the current process path under a fixed registry name.
            container.Register(() => new WindowsStartup(StartupConstants.WindowsStartupRegistryName, AppUtils.GetCurrentProcessPath()));

            // Each RestartRequester gets a callback that releases the single-instance lock and
            // shuts the app down, plus an Elevation resolved when the requester is built.
            container.Register(() => new RestartRequester(
                startShutdown: () => StartShutdown(app),
                elevation: container.GetInstance<Elevation>()));
            
            // Session actions are resolved as one collection in the order listed. They are
            // singletons, as the Session singleton that copies them keeps them.
            container.Collection.Append<ISessionAction, SessionAnalyticsAction>(Lifestyle.Singleton);
            container.Collection.Append<ISessionAction, ProcessPrioritySessionAction>(Lifestyle.Singleton);
            return container;
        }

        /// <summary>
        /// Reached only through the RestartRequester callback, and it throws at once on a null
        /// application.
        /// </summary>
        private static void StartShutdown(Application app)
        {
            if (app == null) throw new ArgumentNullException(nameof(app));

            Program.AllowMultipleInstances();
            app.Shutdown();
        }

        protected override void OnStartup(object sender, StartupEventArgs e)
        {
            // The minimized flag picks the analytics label and also decides whether the shell is
            // shown.
            var isMinimized = ShouldStartMinimized(e);
            Analytics.SendEvent("startup", isMinimized ? "window_minimized" : "window_visible");
            DisplayRootView(isMinimized);
        }

        private static bool ShouldStartMinimized(StartupEventArgs e)
        {
            // True when any command-line argument equals the minimized argument, ignoring case.
            return e.Args.Contains(StartupConstants.MinimizedArgument, StringComparer.InvariantCultureIgnoreCase);
        }

        private void DisplayRootView(bool isMinimized)
        {
            // The hidden path creates the shell window without showing it. WPF makes the first
            // window created the application's MainWindow, which is the window the tray commands
            // act on.
            if (isMinimized)
                IoC.Get<CustomWindowManager>().CreateHiddenRootView<ShellVM>();
            else
                DisplayRootViewFor<ShellVM>();
        }
    }
}
