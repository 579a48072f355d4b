namespace TalriZo.Settings
{
    /// <summary>
    /// The user's settings, kept between runs.
    /// </summary>
    public interface IAppSettings
    {
        bool MinimizeOnClose { get; set; }

        bool DarkMode { get; set; }

        string AudioSourceId { get; set; }

        string InstallationId { get; set; }
    }
}
