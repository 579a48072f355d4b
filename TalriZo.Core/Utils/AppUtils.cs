using System;
using System.Diagnostics;
using System.Reflection;
using TalriZo.Settings;

namespace TalriZo.Utils
{
    public static class AppUtils
    {
        private static IAppSettings _settings;

        /// <summary>
        /// Null until Initialize; made once per installation and kept in the settings.
        /// </summary>
        public static string InstallationId => _settings?.InstallationId;

        public static void Initialize(IAppSettings settings)
        {
            _settings = settings ?? throw new ArgumentNullException(nameof(settings));

            if (string.IsNullOrWhiteSpace(settings.InstallationId))
            {
                settings.InstallationId = Guid.NewGuid().ToString();
            }
        }

        /// <summary>
        /// The program's version as major.minor.patch, e.g. "1.4.2".
        /// </summary>
        public static string GetSemVer()
        {
            var version = (Assembly.GetEntryAssembly() ?? typeof(AppUtils).Assembly).GetName().Version;
            return $"{version.Major}.{version.Minor}.{version.Build}";
        }

        /// <summary>
        /// True when other is a newer version than current; parts compare as numbers, so 1.9.0 is
        /// older than 1.10.0.
        /// </summary>
        public static bool IsSemVerInferiorTo(string current, string other)
        {
            return Version.Parse(current) < Version.Parse(other);
        }

        public static string GetCurrentProcessPath()
        {
            return Process.GetCurrentProcess().MainModule.FileName;
        }
    }
}
