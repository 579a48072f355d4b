/*
 * Wraps UACHelper to report whether the process runs elevated and to launch another executable
 * elevated, first rejecting a null, empty or whitespace path with ArgumentException.
 */
using System;
using System.Diagnostics;
using UACHelper;

namespace TalriZo.UAC
{
    public class Elevation
    {
        public bool IsElevated()
        {
            return UACHelper.UACHelper.IsElevated;
        }

        public void StartElevated(string processPath)
        {
            if (string.IsNullOrWhiteSpace(processPath))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(processPath));
            }

            UACHelper.UACHelper.StartElevated(new ProcessStartInfo(processPath));
        }
    }
}
