/*
 * Gives display text for a firewall protocol: fixed names for TCP, UDP and Any, the protocol's own
 * ToString for any other value, and an empty string for null.
 */
using WindowsFirewallHelper;

namespace TalriZo.Firewall
{
    public static class FirewallHelpers
    {
        public static string ToText(FirewallProtocol protocol)
        {
            if (protocol == FirewallProtocol.TCP) return "TCP";
            if (protocol == FirewallProtocol.UDP) return "UDP";
            if (protocol == FirewallProtocol.Any) return "Any";
            return protocol?.ToString() ?? "";
        }
    }
}
