using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Threading;
using Analytics = TalriZo.Utils.Analytics;

namespace TalriZo
{
    public partial class App
    {
        public App()
        {
            InitializeComponent();
            DispatcherUnhandledException += App_DispatcherUnhandledException;
        }

        /// <summary>
        /// Setting Handled stops WPF from ending the process. If the user answers No, the app keeps
        /// running.
        /// </summary>
        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            e.Handled = true;
            var ex = e.Exception;
            Analytics.SendException(ex, fatal: true);
            const string message = "An unexpected error made the application crash. Would you like to restart it?";
            var caption = "Error: " + ex.Message;
            // MainWindow can be null early in startup, so the message box is shown without an
            // owner then.
            var owner = MainWindow;
            var result = owner != null
                ? MessageBox.Show(owner, message, caption, MessageBoxButton.YesNo, MessageBoxImage.Exclamation)
                : MessageBox.Show(message, caption, MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
            if (result == MessageBoxResult.Yes)
            {
                // Starts a new copy from this assembly's path before shutting this one down. The
                // single-instance mutex is released first, so the new copy is not turned away.
                Program.AllowMultipleInstances();
                Process.Start(ResourceAssembly.Location);
                Shutdown();
            }
        }
    }
}
