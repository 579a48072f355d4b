/*
 * Every property reads and writes Properties.Settings.Default. Setters go through Save, which
 * assigns first and then persists, so even assigning an unchanged value writes the settings again.
 */
namespace TalriZo.Settings
{
    /// <summary>
    /// Reads the user's settings, and saves each change at once.
    /// </summary>
    public class AppSettings : IAppSettings
    {
        private static Properties.Settings Settings => Properties.Settings.Default;

        public bool MinimizeOnClose
        {
            get => Settings.MinimizeOnClose;
            set => Save(() => Settings.MinimizeOnClose = value);
        }

        public bool DarkMode
        {
            get => Settings.DarkMode;
            set => Save(() => Settings.DarkMode = value);
        }

        public string AudioSourceId
        {
            get => Settings.AudioSourceId;
            set => Save(() => Settings.AudioSourceId = value);
        }

        public string InstallationId
        {
            get => Settings.InstallationId;
            set => Save(() => Settings.InstallationId = value);
        }

        private static void Save(System.Action change)
        {
            change();
            // Persists every setting, not just the one that changed.
            Settings.Save();
        }
    }
}
