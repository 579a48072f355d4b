/*
 * Joins a content-server base address, a config folder and file names into the addresses of two
 * JSON configuration documents.
 */
using System.IO;

namespace TalriZo
{
    public static class LinkConstants
    {
        private const string Cdn = "https://cdn.streamhub.example/";
        private static readonly string CdnConfig = Path.Combine(Cdn, "config/");
        public static readonly string ErrorDescriptions = Path.Combine(CdnConfig, "error_descriptions.json");
        public static readonly string Links = Path.Combine(CdnConfig, "links.json");
    }
}
