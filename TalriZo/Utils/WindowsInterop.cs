/*
 * Brings an existing window of a given process to the front. FindWindow walks all top-level
 * windows through EnumWindows and keeps the first whose owner process and title both match.
 * BringWindowToFront then shows or restores that window and asks Windows to make it the foreground
 * window.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace TalriZo.Utils
{
    public static class WindowsInterop
    {
        private const int ShowWindowShow = 5;
        private const int ShowWindowRestore = 9;

        /// <summary>
        /// Shows the process's top-level window that has the title, even when it is hidden in the
        /// tray, and brings it to the front. False when no such window is found or it can't be
        /// brought to the front.
        /// </summary>
        public static bool BringWindowToFront(Process process, string windowTitle)
        {
            var window = FindWindow(process.Id, windowTitle);
            if (window == IntPtr.Zero)
            {
                return false;
            }

            // A minimized window needs the restore command, because the plain show command would
            // leave it minimized.
            ShowWindow(window, IsIconic(window) ? ShowWindowRestore : ShowWindowShow);
            // Windows may refuse the foreground change, and the method then returns false.
            return SetForegroundWindow(window);
        }

        private static IntPtr FindWindow(int processId, string windowTitle)
        {
            var found = IntPtr.Zero;
            EnumWindows((window, _) =>
            {
                GetWindowThreadProcessId(window, out var windowProcessId);
                // The title must match exactly, including case. Returning true moves on to the
                // next window, and returning false stops the enumeration at the first match.
                if (windowProcessId != processId || GetTitle(window) != windowTitle)
                {
                    return true;
                }

                found = window;
                return false;
            }, IntPtr.Zero);
            // Stays IntPtr.Zero when no window matched, which BringWindowToFront turns into false.
            return found;
        }

        private static string GetTitle(IntPtr window)
        {
            // Titles are read up to 255 characters plus the terminator, so a window whose title is
            // longer never matches.
            var title = new StringBuilder(256);
            GetWindowText(window, title, title.Capacity);
            return title.ToString();
        }

        private delegate bool EnumWindowsProc(IntPtr window, IntPtr parameter);

        [DllImport("user32.dll")]
        private static extern bool EnumWindows(EnumWindowsProc callback, IntPtr parameter);

        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr window, out int processId);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetWindowText(IntPtr window, StringBuilder text, int maxCount);

        [DllImport("user32.dll")]
        private static extern bool IsIconic(IntPtr window);

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr window, int command);

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr window);
    }
}
