using System;
using System.IO;

namespace TalriZo.Utils
{
    /// <summary>
    /// The program's log: one line a record, appended to a file under the user's local
    /// application data. Nothing is written before Initialize.
    /// </summary>
    public static class Logger
    {
        private static readonly object WriteLock = new object();
        private static StreamWriter _writer;

        public static string FilePath { get; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TalriZo", "TalriZo.log");

        public static void Initialize()
        {
            lock (WriteLock)
            {
                if (_writer != null) return;

                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                // Shared, so a second instance and readers can open the same log.
                var stream = new FileStream(FilePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                _writer = new StreamWriter(stream) { AutoFlush = true };
            }
        }

        public static void Log(string message)
        {
            lock (WriteLock)
            {
                _writer?.WriteLine($"{DateTime.UtcNow:o}\t{message}");
            }
        }
    }
}
