/*
 * Restarts the application with elevation. It first invokes the supplied shutdown callback, then
 * asks Elevation to start the current process executable elevated, in that order.
 */
using System;
using TalriZo.UAC;
using TalriZo.Utils;

namespace TalriZo.LifeCycle
{
    public class RestartRequester
    {
        private readonly Action _startShutdown;
        private readonly Elevation _elevation;

        public RestartRequester(Action startShutdown, Elevation elevation)
        {
            _startShutdown = startShutdown ?? throw new ArgumentNullException(nameof(startShutdown));
            _elevation = elevation ?? throw new ArgumentNullException(nameof(elevation));
        }

        public void RestartAsAdmin()
        {
            _startShutdown();
            _elevation.StartElevated(AppUtils.GetCurrentProcessPath());
        }
    }
}
