// Stand-in for the UACHelper library. Elevation belongs to Windows: this says whether the
// process already runs with administrator rights, and asks Windows to start a process elevated.
using System.Diagnostics;
using System.Security.Principal;

namespace UACHelper
{
    public static class UACHelper
    {
        public static bool IsElevated
        {
            get
            {
                using (var identity = WindowsIdentity.GetCurrent())
                {
                    return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
                }
            }
        }

        public static Process StartElevated(ProcessStartInfo startInfo)
        {
            // The shell's "runas" verb shows the UAC prompt and starts the process as administrator.
            startInfo.UseShellExecute = true;
            startInfo.Verb = "runas";
            return Process.Start(startInfo);
        }
    }
}
