/*
 * Wraps a WindowsFirewallHelper IFirewall to list, add and remove rules tied to an executable
 * path. FindAll scans the current rules for application rules that point at a path.
 * AllowApplication builds an allow rule through the firewall and adds it to the rule set. Remove
 * deletes a given rule, such as one returned by FindAll.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WindowsFirewallHelper;
using WindowsFirewallHelper.FirewallRules;
using TalriZo.Utils;

namespace TalriZo.Firewall
{
    public class ApplicationFirewall
    {
        private readonly IFirewall _firewall;

        public ApplicationFirewall(IFirewall firewall)
        {
            _firewall = firewall ?? throw new ArgumentNullException(nameof(firewall));
        }

        public IEnumerable<FirewallWASRule> FindAll(string exePath)
        {
            if (string.IsNullOrWhiteSpace(exePath))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(exePath));
            }

            // The query is lazy, so rules are only read when it is enumerated and the results
            // reflect the firewall at that moment. Only FirewallWASRule entries with a non-blank
            // application name that Files.IsValidAbsolutePath accepts are compared with exePath
            // through Files.ArePathEqual.
            return _firewall.Rules.OfType<FirewallWASRule>()
                .Where(t => !string.IsNullOrWhiteSpace(t.ApplicationName))
                .Where(t => Files.IsValidAbsolutePath(t.ApplicationName))
                .Where(t => Files.ArePathEqual(exePath, t.ApplicationName));
        }

        /// <summary>
        /// Returns the type of the profile the firewall reports as active, for example Domain or
        /// Private.
        /// </summary>
        public FirewallProfiles FindActiveProfile()
        {
            var profile = _firewall.GetActiveProfile();
            return profile.Type;
        }

        /// <summary>
        /// The rule is created for targetProfile with action Allow and then added to the firewall's
        /// rule collection. Only exePath is validated here.
        /// </summary>
        public void AllowApplication(string exePath, string ruleName, FirewallProtocol protocol, FirewallProfiles targetProfile)
        {
            if (string.IsNullOrWhiteSpace(exePath))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(exePath));
            }

            var rule = _firewall.CreateApplicationRule(targetProfile, ruleName, FirewallAction.Allow, exePath, protocol);
            _firewall.Rules.Add(rule);
        }

        public void Remove(FirewallWASRule rule)
        {
            _firewall.Rules.Remove(rule);
        }
    }
}
