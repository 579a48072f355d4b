/*
 * Entry point that keeps the application to one running copy through a named mutex. Main sets up
 * logging, then tries to take the mutex without waiting. If another copy holds it, that copy's
 * window is brought forward, and if that fails the user is told. Otherwise Main creates the App,
 * switches outgoing web requests to TLS 1.2 and runs the message loop until shutdown, and the
 * mutex is disposed when Main leaves its using block.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows;
using TalriZo.Utils;
using Analytics = TalriZo.Utils.Analytics;

namespace TalriZo
{
    public class Program
    {
        private const string MutexId = "C4EB1AA3-7413-41A5-BDE1-23594C1589B2";
        /// <summary>
        /// Created unowned when the type loads; ownership is taken only by the WaitOne in Main.
        /// </summary>
        private static readonly Mutex Mutex = new Mutex(false, MutexId);

        [STAThread]
        private static void Main()
        {
            using (Mutex)
            {
                SetupLogger();
                if (IsInstanceAlreadyRunning(Mutex))
                {
                    OnInstanceAlreadyRunning();
                    return;
                }

                var app = new App();

                SetupNetworking();

                RunApplication(app);
            }
        }

        /// <summary>
        /// Disposes the handle early so that a newly started copy can take the mutex.
        /// </summary>
        public static void AllowMultipleInstances()
        {
            Mutex.Dispose();
        }

        private static bool IsInstanceAlreadyRunning(WaitHandle mutex)
        {
            // With a zero timeout WaitOne returns at once. A false result means another process
            // owns the mutex, so the method returns true.
            return !mutex.WaitOne(0, false);
        }

        private static void OnInstanceAlreadyRunning()
        {
            Analytics.SendEvent("startup", "instance_already_running");

            if (ActivateAlreadyRunningWindow())
                return;

            Analytics.SendEvent("startup", "cant_activate_other_instance");
            MessageBox.Show(@"An instance of AudioRelay is already running but we couldn't restore it." + Environment.NewLine +
                            @"Please try to open or close this other instance instead.", @"AudioRelay is already running", MessageBoxButton.OK, MessageBoxImage.Asterisk);

        }

        private static bool ActivateAlreadyRunningWindow()
        {
            // Looks for another process with this process's name and a different id. The first
            // match is used, and with no match there is nothing to activate.
            var otherProcess = FindTheOtherAudioRelayProcess();
            if (otherProcess == null)
                return false;

            return WindowsInterop.BringWindowToFront(otherProcess, "AudioRelay");
        }

        private static Process FindTheOtherAudioRelayProcess()
        {
            var current = Process.GetCurrentProcess();
            return Process.GetProcessesByName(current.ProcessName).FirstOrDefault(t => t.Id != current.Id);
        }

        private static void SetupLogger()
        {
            Logger.Initialize();
        }
        
        private static void SetupNetworking()
        {
            // Sets the protocol for ServicePointManager-based connections across the whole
            // process. It runs before Run so that requests the app makes use it.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }
        
        private static void RunApplication(Application app)
        {
            app.Run();
        }
    }
}
