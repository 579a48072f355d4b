/*
 * Keeps the user's preferences in per-user settings through ApplicationSettingsBase, with one
 * shared instance reached through Default. Each property reads and writes the base indexer under
 * its own name. A value that was never saved falls back to its DefaultSettingValue string,
 * converted to the property's type. Assigned values stay in memory until Save is called.
 */
using System.Configuration;

namespace TalriZo.Properties
{
    /// <summary>
    /// The user's settings, declared in App.config and saved per user and per version.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized makes indexer access lock-protected for callers on more than one thread.
        /// </summary>
        public static Settings Default { get; } = (Settings) Synchronized(new Settings());

        /// <summary>
        /// True until the settings of an earlier version have been carried over.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UpgradeRequired
        {
            // The indexer key must equal the property name, and nameof keeps the two in step; the
            // cast unboxes the stored bool.
            get => (bool) this[nameof(UpgradeRequired)];
            set => this[nameof(UpgradeRequired)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool DarkMode
        {
            get => (bool) this[nameof(DarkMode)];
            set => this[nameof(DarkMode)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool MinimizeOnClose
        {
            get => (bool) this[nameof(MinimizeOnClose)];
            set => this[nameof(MinimizeOnClose)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string AudioSourceId
        {
            get => (string) this[nameof(AudioSourceId)];
            set => this[nameof(AudioSourceId)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string InstallationId
        {
            get => (string) this[nameof(InstallationId)];
            set => this[nameof(InstallationId)] = value;
        }
    }
}
