/*
 * Exercises ApplicationFirewall and ApplyingRulesJob against the in-memory
 * FirewallManager.Instance. They find, add and remove the program's rules, and swap old rules for
 * new ones while reporting progress. The firewall instance is static and shared between tests, so
 * each test object puts a unique directory in its path and only its own rules match.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reactive.Linq;
using TalriZo.Firewall;
using TalriZo.Views.Network.Firewall.Jobs;
using WindowsFirewallHelper;
using WindowsFirewallHelper.FirewallRules;
using Xunit;

namespace TalriZo.Tests
{
    public class FirewallTests
    {
        // Paths of this machine: the firewall compares them as Windows does.
        private readonly string _exePath = $"/opt/talrizo-{Guid.NewGuid()}/TalriZo.exe";
        private readonly ApplicationFirewall _firewall = new ApplicationFirewall(FirewallManager.Instance);

        private FirewallWASRule Rule(string name, string applicationName) =>
            new FirewallWASRule(name, FirewallAction.Allow, FirewallDirection.Inbound, FirewallProfiles.Private)
            {
                ApplicationName = applicationName
            };

        [Fact]
        public void OnlyThisProgramsRulesAreFoundAddedAndRemoved()
        {
            var rules = FirewallManager.Instance.Rules;
            rules.Add(Rule("no application", null));
            rules.Add(Rule("relative path", "TalriZo.exe"));
            rules.Add(Rule("other program", _exePath.Replace("TalriZo.exe", "Other.exe")));
            rules.Add(Rule("other case", _exePath.ToUpperInvariant()));
            // Split('/')[2] is the talrizo-GUID folder, so this gives
            // /opt/talrizo-GUID/../talrizo-GUID/TalriZo.exe, which resolves to the same file.
            rules.Add(Rule("not normalized", _exePath.Replace("/TalriZo.exe", "/../" + _exePath.Split('/')[2] + "/TalriZo.exe")));

            // The rules with a null path, a relative path and another program's path are skipped.
            // The uppercase path and the path with .. still match, so paths are normalized and
            // compared without regard to case.
            Assert.Equal(new[] { "other case", "not normalized" }, _firewall.FindAll(_exePath).Select(t => t.Name));

            _firewall.AllowApplication(_exePath, "tcp", FirewallProtocol.TCP, FirewallProfiles.Public);
            _firewall.AllowApplication(_exePath, "tcp", FirewallProtocol.TCP, FirewallProfiles.Public);
            var added = _firewall.FindAll(_exePath).Where(t => t.Name == "tcp").ToList();
            // Allowing the same name twice adds a second rule rather than reusing the first.
            Assert.Equal(2, added.Count);
            Assert.All(added, t => Assert.Equal(FirewallProtocol.TCP, t.Protocol));
            Assert.All(added, t => Assert.Equal(FirewallProfiles.Public, t.Profiles));

            // ToList takes all the matches before any Remove changes the rule list.
            foreach (var rule in _firewall.FindAll(_exePath).ToList())
            {
                _firewall.Remove(rule);
            }

            Assert.Empty(_firewall.FindAll(_exePath));
            Assert.Equal(FirewallProfiles.Private, _firewall.FindActiveProfile());
        }

        [Fact]
        public void ApplyingRulesRemovesTheOldOnesAddsTheNewOnesWithProgress()
        {
            _firewall.AllowApplication(_exePath, "old-tcp", FirewallProtocol.TCP, FirewallProfiles.Private);
            _firewall.AllowApplication(_exePath, "old-udp", FirewallProtocol.UDP, FirewallProfiles.Private);
            // The new rules carry no application path. Finding them afterwards by _exePath shows
            // that the job sets it.
            var newRules = new[] { Rule("new-tcp", null), Rule("new-udp", null) };
            newRules[1].Protocol = FirewallProtocol.UDP;
            var statuses = new BlockingCollection<ApplyingRulesJobStatus>();

            new ApplyingRulesJob(_exePath, _firewall, _firewall.FindAll(_exePath).ToList(), newRules, new SyncProgress(statuses.Add))
                .Start().Wait();

            var progress = Enumerable.Range(0, 5).Select(_ => statuses.Next()).ToList();
            // Two removals and two additions give four running reports at 0, 25, 50 and 75%, then
            // a final idle report at 0 with empty text.
            Assert.Equal(new[] { 0, 25, 50, 75, 0 }, progress.Select(t => t.Progress));
            Assert.Equal(new[] { true, true, true, true, false }, progress.Select(t => t.IsRunning));
            Assert.Equal("", progress.Last().StatusText);
            Assert.Equal(new[] { "new-tcp", "new-udp" }, _firewall.FindAll(_exePath).Select(t => t.Name));
            // The UDP protocol set on the second new rule carries over to the rule the job
            // creates.
            Assert.Equal(FirewallProtocol.UDP, _firewall.FindAll(_exePath).Last().Protocol);
        }

        /// <summary>
        /// Reports on the calling thread. Progress&lt;T&gt; would post each report to a
        /// synchronization context or the thread pool, and the order checked above could change.
        /// </summary>
        private class SyncProgress : IProgress<ApplyingRulesJobStatus>
        {
            private readonly Action<ApplyingRulesJobStatus> _report;

            public SyncProgress(Action<ApplyingRulesJobStatus> report) => _report = report;

            public void Report(ApplyingRulesJobStatus value) => _report(value);
        }
    }
}
