/*
 * Builds accessors for the per-user Run key, whose values Windows launches at sign-in.
 */
namespace TalriZo.Registry
{
    public static class RegistryKeys
    {
        private const string RegistryKey = @"Software\Microsoft\Windows\CurrentVersion\Run";

        public static RegistryKeyAccessor GetStartupKey()
        {
            return new RegistryKeyAccessor(RegistryKeyScope.User, RegistryKey);
        }
    }
}
