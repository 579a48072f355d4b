/*
 * Each switch's initial state is read once at construction. Each handler sends an analytics event
 * with the new value before acting. The startup switch goes through WindowsStartup, and the other
 * two go through IAppSettings.
 */
using System;
using TalriZo.Settings;
using TalriZo.Startup;
using TalriZo.Utils;
using TalriZo.Views.Common;
using TalriZo.Views.Common.Cards;

namespace TalriZo.Views.Settings
{
    /// <summary>
    /// Settings card: launch at Windows startup (minimized), minimize to the tray on close, dark
    /// mode. Each switch applies its change at once.
    /// </summary>
    public class SettingsVM : ChildScreenBase
    {
        private readonly WindowsStartup _windowsStartup;
        private readonly IAppSettings _settings;

        public SettingsVM(WindowsStartup windowsStartup, IAppSettings settings)
        {
            _windowsStartup = windowsStartup ?? throw new ArgumentNullException(nameof(windowsStartup));
            _settings = settings ?? throw new ArgumentNullException(nameof(settings));

            // A startup entry changed outside this card after construction is not reflected in the
            // switch.
            Card = new CardVM("Settings", new object[]
            {
                new SwitchCardItemVM("Launch at Windows startup", "Starts in the tray", _windowsStartup.IsLaunchedOnStartup(),
                    OnLaunchOnStartupChange),
                new SwitchCardItemVM("Minimize to the tray on close", "", _settings.MinimizeOnClose,
                    OnMinimizeOnCloseChange),
                new SwitchCardItemVM("Dark mode", "", _settings.DarkMode, OnDarkModeChange)
            });
        }

        public CardVM Card { get; }

        private void OnLaunchOnStartupChange(bool isEnabled)
        {
            // bool.ToString gives the label "True" or "False".
            Analytics.SendEvent("settings", "launch_on_startup", isEnabled.ToString());
            if (isEnabled)
            {
                // Passes the minimized argument for launches that Windows makes at startup.
                _windowsStartup.LaunchOnStartup(StartupConstants.MinimizedArgument);
            }
            else
            {
                _windowsStartup.Disable();
            }
        }

        private void OnMinimizeOnCloseChange(bool isEnabled)
        {
            Analytics.SendEvent("settings", "minimize_on_close", isEnabled.ToString());
            _settings.MinimizeOnClose = isEnabled;
        }

        private void OnDarkModeChange(bool isDark)
        {
            Analytics.SendEvent("settings", "dark_mode", isDark.ToString());
            // The value is stored before the theme is switched. With AppSettings, the assignment
            // is saved to disk at once.
            _settings.DarkMode = isDark;
            Themes.SetDarkLightMode(isDark);
        }
    }
}
