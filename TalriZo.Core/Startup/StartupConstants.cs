/*
 * Startup command-line flag and registry value name, kept as shared constants.
 */
namespace TalriZo.Startup
{
    public static class StartupConstants
    {
        public const string MinimizedArgument = "-minimized";

        public const string WindowsStartupRegistryName = "AudioRelay";
    }
}
