/*
 * Registers and removes a launch-at-startup entry through WindowsStartup under a per-run name. It
 * also checks that another program's path under the same name does not count as this program being
 * registered.
 */
using System;
using TalriZo.Startup;
using Xunit;

namespace TalriZo.Tests
{
    public class StartupTests
    {
        [Fact]
        public void LaunchAtStartupMinimizedThenDisable()
        {
            // Windows always has the Run key; this machine's registry gets it first.
            Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run").Dispose();
            // The GUID keeps this entry apart from real entries and from other runs.
            var name = "TalriZoTest-" + Guid.NewGuid();
            var startup = new WindowsStartup(name, "/opt/talrizo/TalriZo.exe");
            var otherProgram = new WindowsStartup(name, "/opt/other/Other.exe");

            startup.LaunchOnStartup(StartupConstants.MinimizedArgument);
            Assert.True(startup.IsLaunchedOnStartup());
            // MinimizedArgument is expected to be the "-minimized" string.
            Assert.True(startup.IsLaunchedOnStartupWithArguments("-minimized"));

            startup.Disable();
            Assert.False(startup.IsLaunchedOnStartup());
            Assert.False(startup.IsLaunchedOnStartupWithArguments("-minimized"));

            otherProgram.LaunchOnStartup(StartupConstants.MinimizedArgument);
            // The name is the same but the executable differs, so the check must compare the path
            // and not only the name.
            Assert.False(startup.IsLaunchedOnStartup());
            otherProgram.Disable();
        }
    }
}
