/*
 * Path checks for absolute-path validity and Windows-style path equality.
 */
using System;
using System.IO;

namespace TalriZo.Utils
{
    public static class Files
    {
        public static bool IsValidAbsolutePath(string path)
        {
            try
            {
                // A relative path such as "a\b" fails IsPathRooted. A malformed rooted path makes
                // GetFullPath throw, and the filter turns that into false.
                return Path.IsPathRooted(path) && Path.GetFullPath(path).Length > 0;
            }
            catch (Exception e) when (e is ArgumentException || e is NotSupportedException || e is PathTooLongException)
            {
                return false;
            }
        }

        /// <summary>
        /// Compares as Windows does: full paths, letter case ignored.
        /// </summary>
        public static bool ArePathEqual(string first, string second)
        {
            // Relative paths resolve against the current directory. GetFullPath exceptions reach
            // the caller here.
            return string.Equals(Path.GetFullPath(first), Path.GetFullPath(second), StringComparison.OrdinalIgnoreCase);
        }
    }
}
