/*
 * Shell view model that holds the app's pages and keeps one of them active at a time. When first
 * initialized it applies the theme setting, activates a freshly resolved MainVM and starts the
 * taskbar's subscriptions, which it disposes when the shell is closed. Pages call NavigateTo to
 * resolve and activate another page from the container, and GoBack to close the current one. Each
 * activation sends the page's name as an analytics page view.
 */
using System;
using System.Reactive.Disposables;
using Caliburn.Micro;
using TalriZo.Rx;
using TalriZo.Settings;
using System.Diagnostics.CodeAnalysis;
using TalriZo.Utils;
using TalriZo.Views.Common;
using TalriZo.Views.Main;
using TalriZo.Views.Taskbar;
using MaterialDesignThemes.Wpf;
using SimpleInjector;
using Themes = TalriZo.Views.Common.Themes;

namespace TalriZo.Views
{
    public class ShellVM : Conductor<IPage>.Collection.OneActive, IPageNavigator
    {
        [SuppressMessage("ReSharper", "PrivateFieldCanBeConvertedToLocalVariable")]
        private readonly CompositeDisposable _disposables = new CompositeDisposable();
        /// <summary>
        /// Used to resolve pages on demand, so each navigation follows the page's registered
        /// lifestyle.
        /// </summary>
        private readonly Container _container;
        private readonly IAppSettings _settings;

        public ShellVM(Container container, TaskbarVM taskbar, ISnackbarMessageQueue snackbarMessageQueue, IAppSettings settings)
        {
            _container = container ?? throw new ArgumentNullException(nameof(container));
            _settings = settings ?? throw new ArgumentNullException(nameof(settings));
            Taskbar = taskbar ?? throw new ArgumentNullException(nameof(taskbar));
            SnackbarMessageQueue = snackbarMessageQueue ?? throw new ArgumentNullException(nameof(snackbarMessageQueue));
        }

        public TaskbarVM Taskbar { get; }
        public ISnackbarMessageQueue SnackbarMessageQueue { get; }
        /// <summary>
        /// Read from settings each time, so a change takes effect on the next close.
        /// </summary>
        public bool ShouldMinimizeOnClose => _settings.MinimizeOnClose;

        protected override void OnInitialize()
        {
            base.OnInitialize();
            SetupTheme();
            SetupMainView();
            SetupTaskbar();
        }
        
        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            // Only a real close drops the taskbar subscriptions; a plain deactivation keeps them.
            if (close)
                _disposables.Clear();
        }

        protected override void OnActivationProcessed(IPage item, bool success)
        {
            base.OnActivationProcessed(item, success);
            // Runs for every activation attempt, and the page view is sent whether or not success
            // is true. Closing the last page activates no item, and sends no page view.
            if (item != null)
                Utils.Analytics.SendPageView(item.PageName);
        }

        private void SetupTheme()
        {
            // Only light mode is set here, so with DarkMode on the theme stays as loaded.
            if (!_settings.DarkMode)
                Themes.SetDarkLightMode(isDark: false);
        }
        
        private void SetupMainView()
        {
            ActivateItem(_container.GetInstance<MainVM>());
        }

        private void SetupTaskbar()
        {
            Taskbar.Initialize().AddTo(_disposables);
        }

        /// <summary>
        /// A singleton page already among the items is activated again, while a page registered
        /// without a lifestyle is a new instance added on each call.
        /// </summary>
        public void NavigateTo<T>() where T : class, IPage
        {
            ActivateItem(_container.GetInstance<T>());
        }

        public void GoBack()
        {
            // Closes and removes the active page, and the conductor then chooses another remaining
            // item to make active.
            DeactivateItem(ActiveItem, close: true);
        }
    }
}
