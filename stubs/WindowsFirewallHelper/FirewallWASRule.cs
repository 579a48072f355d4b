// Stand-in for the WindowsFirewallHelper library: one rule of the in-memory firewall.
namespace WindowsFirewallHelper.FirewallRules
{
    public class FirewallWASRule : IFirewallRule
    {
        public FirewallWASRule(string name, FirewallAction action, FirewallDirection direction, FirewallProfiles profiles)
        {
            Name = name;
            Action = action;
            Direction = direction;
            Profiles = profiles;
        }

        /// <summary>
        /// In this stub, properties only store values; the library's rule writes them to the
        /// Windows firewall.
        /// </summary>
        public string Name { get; set; }

        public string ApplicationName { get; set; }

        public FirewallProtocol Protocol { get; set; } = FirewallProtocol.Any;

        public FirewallProfiles Profiles { get; set; }

        public FirewallAction Action { get; set; }

        public FirewallDirection Direction { get; set; }

        public bool IsEnable { get; set; } = true;
    }
}
