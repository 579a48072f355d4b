// Stand-in for the WindowsFirewallHelper library. The Windows firewall is a host that is not
// here: FirewallManager.Instance is a plain in-memory firewall, one active profile and a rule list.
using System;
using System.Collections.Generic;
using WindowsFirewallHelper.FirewallRules;

namespace WindowsFirewallHelper
{
    [Flags]
    public enum FirewallProfiles
    {
        Domain = 1,
        Private = 2,
        Public = 4
    }

    public enum FirewallAction
    {
        Block,
        Allow
    }

    public enum FirewallDirection
    {
        Inbound,
        Outbound
    }

    /// <summary>
    /// An IP protocol by its number; two instances with the same number are equal.
    /// </summary>
    public sealed class FirewallProtocol : IEquatable<FirewallProtocol>
    {
        public static readonly FirewallProtocol TCP = new FirewallProtocol(6);
        public static readonly FirewallProtocol UDP = new FirewallProtocol(17);
        public static readonly FirewallProtocol Any = new FirewallProtocol(256);

        public FirewallProtocol(int protocolNumber)
        {
            ProtocolNumber = protocolNumber;
        }

        public int ProtocolNumber { get; }

        public bool Equals(FirewallProtocol other) => !ReferenceEquals(other, null) && other.ProtocolNumber == ProtocolNumber;

        public override bool Equals(object obj) => Equals(obj as FirewallProtocol);

        public override int GetHashCode() => ProtocolNumber;

        public override string ToString() => ProtocolNumber.ToString();

        public static bool operator ==(FirewallProtocol left, FirewallProtocol right) =>
            ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);

        public static bool operator !=(FirewallProtocol left, FirewallProtocol right) => !(left == right);
    }

    public interface IFirewallRule
    {
        string Name { get; }
    }

    public interface IFirewallProfile
    {
        FirewallProfiles Type { get; }
    }

    public interface IFirewall
    {
        ICollection<IFirewallRule> Rules { get; }

        IFirewallProfile GetActiveProfile();

        IFirewallRule CreateApplicationRule(FirewallProfiles profiles, string name, FirewallAction action,
            string applicationPath, FirewallProtocol protocol);
    }

    public static class FirewallManager
    {
        /// <summary>
        /// In this stub this is one in-memory firewall for the whole process, with the Private
        /// profile always active and no rules at start. The library's instance reads and writes the
        /// host's Windows firewall.
        /// </summary>
        public static IFirewall Instance { get; } = new MemoryFirewall(FirewallProfiles.Private);

        private class MemoryFirewall : IFirewall, IFirewallProfile
        {
            private readonly List<IFirewallRule> _rules = new List<IFirewallRule>();

            public MemoryFirewall(FirewallProfiles activeProfile)
            {
                Type = activeProfile;
            }

            public FirewallProfiles Type { get; }

            /// <summary>
            /// Adding or removing here only changes a list in memory, whereas the library's rule
            /// collection registers changes with Windows.
            /// </summary>
            public ICollection<IFirewallRule> Rules => _rules;

            public IFirewallProfile GetActiveProfile() => this;

            public IFirewallRule CreateApplicationRule(FirewallProfiles profiles, string name, FirewallAction action,
                string applicationPath, FirewallProtocol protocol)
            {
                return new FirewallWASRule(name, action, FirewallDirection.Inbound, profiles)
                {
                    ApplicationName = applicationPath,
                    Protocol = protocol
                };
            }
        }
    }
}
