// Stand-in for the UACHelper library. Elevation belongs to the host: this says whether the
// process already runs with administrator rights, and starts the process as it is.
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
            return Process.Start(startInfo);
        }
    }
}
