/*
 * Code-behind of the shell window that lets it live hidden in the tray. The constructor creates
 * the tray icon and the native window handle up front. A setting can turn closing into hiding. If
 * the window is activated while hidden, it becomes visible again, maximized if it was maximized
 * when it last lost activation.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;
using Analytics = TalriZo.Utils.Analytics;

namespace TalriZo.Views
{
    public partial class ShellView
    {
        /// <summary>
        /// Recorded on each deactivation and applied when a hidden window is activated again.
        /// </summary>
        private bool _shouldRestoreAsMaximized;

        public ShellView()
        {
            InitializeComponent();
            // The tray icon exists even when the window is never shown.
            TrayIcon.ForceCreate(false);
            EnsureHasWindowHandle();
        }

        private ShellVM ViewModel => (ShellVM)DataContext;

        protected override void OnClosing(CancelEventArgs e)
        {
            if (ViewModel.ShouldMinimizeOnClose)
            {
                Analytics.SendEvent("window", "minimize_on_close");
                // Cancelling keeps the window and the app alive, and the window is only hidden.
                e.Cancel = true;
                Hide();
            }
            else
            {
                Analytics.SendEvent("window", "close");
            }

            base.OnClosing(e);
        }

        protected override void OnActivated(System.EventArgs e)
        {
            if (Visibility != Visibility.Visible)
            {
                RestoreWindow();
            }
            base.OnActivated(e);
        }

        private void RestoreWindow()
        {
            Visibility = Visibility.Visible;
            if (_shouldRestoreAsMaximized)
            {
                WindowState = WindowState.Maximized;
            }
        }

        protected override void OnDeactivated(System.EventArgs e)
        {
            _shouldRestoreAsMaximized = WindowState == WindowState.Maximized;
            base.OnDeactivated(e);
        }

        private void EnsureHasWindowHandle()
        {
            // Creates the native window without showing it, so the window has a handle even when
            // started hidden.
            new WindowInteropHelper(this).EnsureHandle();
        }
    }
}
