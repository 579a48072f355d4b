/*
 * Registers, checks and removes a per-user autostart entry for one executable. The entry is stored
 * as a value named after the app in the current user's Run key. Every operation goes through the
 * shared key accessor, which opens the key fresh and closes it after each delegate runs, so no
 * registry handle is held between calls.
 */
using System;
using System.Linq;

namespace TalriZo.Startup
{
    public class WindowsStartup
    {
        private readonly Registry.RegistryKeyAccessor _keyAccessor = Registry.RegistryKeys.GetStartupKey();
        private readonly string _appName;
        private readonly string _processPath;

        public WindowsStartup(string appName, string processPath)
        {
            if (string.IsNullOrWhiteSpace(appName)) throw new ArgumentException("Value cannot be null or whitespace.", "appName");
            if (string.IsNullOrWhiteSpace(processPath)) throw new ArgumentException("Value cannot be null or whitespace.", "processPath");

            _appName = appName;
            _processPath = processPath;
        }

        public bool IsLaunchedOnStartup()
        {
            return _keyAccessor.Read(key =>
            {
                // A missing key or a non-string value counts as not registered rather than as an
                // error, unlike the other methods, which throw on a null key.
                var value = key?.GetValue(_appName) as string;
                if (value == null) return false;

                return ContainsProcessPath(value);
            });
        }

        public bool IsLaunchedOnStartupWithArguments(params string[] args)
        {
            if (args.Length == 0) throw new ArgumentException("Value cannot be an empty collection.", "args");

            return _keyAccessor.Read(key =>
            {
                if (key == null) throw new Exception("Operation failed, couldn't access the requested key in the registry.");

                var value = key.GetValue(_appName) as string;
                if (value == null) return false;
                if (!ContainsProcessPath(value)) return false;

                // The process path is matched case-insensitively, but each argument is matched
                // case-sensitively as a plain substring anywhere in the stored command.
                return args.All(t => value.Contains(t));
            });
        }

        private bool ContainsProcessPath(string value)
        {
            return value.IndexOf(_processPath, StringComparison.InvariantCultureIgnoreCase) >= 0;
        }

        public void LaunchOnStartup(string arguments = null)
        {
            _keyAccessor.Write(key =>
            {
                if (key == null) throw new Exception("Operation failed, couldn't access the requested key in the registry.");

                key.SetValue(_appName, CreateLaunchCommand(arguments));
            });
        }

        public void Disable()
        {
            _keyAccessor.Write(key =>
            {
                if (key == null) throw new Exception("Operation failed, couldn't access the requested key in the registry.");

                key.DeleteValue(_appName);
            });
        }

        private string CreateLaunchCommand(string arguments = null)
        {
            // Example: path C:\App\a.exe with arguments --min stores "C:\App\a.exe" --min, while
            // null or blank arguments store the bare path unquoted.
            return string.IsNullOrWhiteSpace(arguments) ? _processPath : string.Format("\"{0}\" {1}", _processPath, arguments);
        }
    }
}
