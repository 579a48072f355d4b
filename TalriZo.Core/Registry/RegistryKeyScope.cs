/*
 * Selects whether a registry key sits under user or machine scope.
 */
namespace TalriZo.Registry
{
    public enum RegistryKeyScope
    {
        User,
        Machine
    }
}
