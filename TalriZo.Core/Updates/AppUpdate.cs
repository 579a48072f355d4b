/*
 * Immutable description of an available update: its semantic version, the download address and the
 * file name for the saved installer.
 */
namespace TalriZo.Updates
{
    public class AppUpdate
    {
        public string SemVer { get; }
        public string SetupFileName { get; }
        public string UpdateUrl { get; }

        public AppUpdate(string semVer, string updateUrl, string setupFileName)
        {
            SemVer = semVer;
            UpdateUrl = updateUrl;
            SetupFileName = setupFileName;
        }
    }
}
