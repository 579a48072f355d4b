/*
 * Opens one registry subkey under the current-user or local-machine hive afresh for every call,
 * passes it to a caller's delegate and closes it when the delegate returns. Read opens it
 * read-only, and Write opens it writable.
 */
using System;
using Microsoft.Win32;

namespace TalriZo.Registry
{
    public class RegistryKeyAccessor
    {
        private readonly RegistryKeyScope _scope;
        private readonly string _keyPath;

        public RegistryKeyAccessor(RegistryKeyScope scope, string keyPath)
        {
            if (string.IsNullOrWhiteSpace(keyPath)) throw new ArgumentException("Value cannot be null or whitespace.", "keyPath");

            _scope = scope;
            _keyPath = keyPath;
        }

        public T Read<T>(Func<RegistryKey, T> action)
        {
            // OpenSubKey returns null for a missing path, so delegates must accept a null key. The
            // key is closed once the delegate returns, so delegates must not keep it.
            using (var key = GetKey())
            {
                return action.Invoke(key);
            }
        }

        public void Write(Action<RegistryKey> action)
        {
            using (var key = GetKey(true))
            {
                action.Invoke(key);
            }
        }

        private RegistryKey GetKey(bool writable = false)
        {
            switch (_scope)
            {
                case RegistryKeyScope.User:
                    return Microsoft.Win32.Registry.CurrentUser.OpenSubKey(_keyPath, writable);
                case RegistryKeyScope.Machine:
                    return Microsoft.Win32.Registry.LocalMachine.OpenSubKey(_keyPath, writable);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
