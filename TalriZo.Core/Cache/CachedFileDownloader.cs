using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace TalriZo.Cache
{
    /// <summary>
    /// Downloads a URL's text and keeps the last copy downloaded in a cache file, one per URL,
    /// under the user's local application data.
    /// </summary>
    public class CachedFileDownloader
    {
        private static readonly string CacheFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TalriZo", "Cache");

        public string Download(string url)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                var text = client.DownloadString(url);
                Directory.CreateDirectory(CacheFolder);
                File.WriteAllText(GetCachePath(url), text);
                return text;
            }
        }

        /// <summary>
        /// The kept copy, or null when the URL was never downloaded.
        /// </summary>
        public string ReadCache(string url)
        {
            var path = GetCachePath(url);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        private static string GetCachePath(string url)
        {
            using (var sha = SHA256.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(url));
                return Path.Combine(CacheFolder, string.Concat(hash.Select(t => t.ToString("x2"))) + ".json");
            }
        }
    }
}
