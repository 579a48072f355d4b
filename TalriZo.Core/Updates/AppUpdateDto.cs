/*
 * Mutable shape of the version service's JSON reply, mapped into AppUpdate.
 */
namespace TalriZo.Updates
{
    public class AppUpdateDto
    {
        public string Version { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
    }
}
