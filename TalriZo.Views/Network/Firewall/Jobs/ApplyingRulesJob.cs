/*
 * Removes a set of firewall rules and then adds new ones for one target file, reporting progress
 * while it works. Start runs the removal phase to completion before the add phase begins, because
 * ApplyRules is only invoked from SelectMany once removal has produced its value. Each rule
 * touched calls SetCurrentTick, which reports a running status and advances a shared tick counter.
 * Whether the job finishes, fails or is disposed, Finally reports an empty status so the progress
 * display resets.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using TalriZo.Firewall;
using WindowsFirewallHelper.FirewallRules;

namespace TalriZo.Views.Network.Firewall.Jobs
{
    public class ApplyingRulesJob
    {
        private readonly string _targetFileName;
        private readonly ApplicationFirewall _firewall;
        private readonly IProgress<ApplyingRulesJobStatus> _progress;
        private readonly IReadOnlyCollection<FirewallWASRule> _rulesToAdd;
        private readonly IReadOnlyCollection<FirewallWASRule> _rulesToRemove;

        public ApplyingRulesJob(
            string targetFileName,
            ApplicationFirewall firewall,
            IReadOnlyCollection<FirewallWASRule> rulesToRemove,
            IReadOnlyCollection<FirewallWASRule> rulesToAdd,
            IProgress<ApplyingRulesJobStatus> progress
        )
        {
            if (string.IsNullOrWhiteSpace(targetFileName))
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(targetFileName));
            _targetFileName = targetFileName;
            _firewall = firewall ?? throw new ArgumentNullException(nameof(firewall));
            _rulesToRemove = rulesToRemove ?? throw new ArgumentNullException(nameof(rulesToRemove));
            _rulesToAdd = rulesToAdd ?? throw new ArgumentNullException(nameof(rulesToAdd));
            _progress = progress ?? throw new ArgumentNullException(nameof(progress));
            // Total count of remove plus add operations, used as the denominator for every
            // percentage this job reports.
            _numberOfOperationNecessary = rulesToAdd.Count + _rulesToRemove.Count;
        }

        /// <summary>
        /// If a firewall call throws, the error ends the sequence; rules already removed or added
        /// stay changed, and Finally still resets the status.
        /// </summary>
        public IObservable<Unit> Start() =>
            RemoveRulesIfNecessary()
                .SelectMany(_ => ApplyRules())
                .Finally(() => { UpdateStatus(ApplyingRulesJobStatus.Empty()); });
        /// <summary>
        /// Observable.Start runs the loop asynchronously and emits a single Unit when every rule
        /// has been added.
        /// </summary>
        private IObservable<Unit> ApplyRules() =>
            Observable.Start(
                () =>
                {
                    // Numbering restarts at 1 for each phase, so status texts count within the
                    // phase, while the progress percentage counts across both.
                    int ruleNumber = 1;
                    foreach (var rule in _rulesToAdd)
                    {
                        SetCurrentTick($"Adding rule n°{ruleNumber}...");
                        _firewall.AllowApplication(
                            _targetFileName,
                            rule.Name,
                            rule.Protocol,
                            rule.Profiles
                        );
                        ruleNumber++;
                    }

                    return Unit.Default;
                }
            );
        private IObservable<Unit> RemoveRulesIfNecessary()
        {
            // With nothing to remove, an already-completed value lets Start go straight to adding
            // rules.
            if (_rulesToRemove.Count == 0)
                return Observable.Return(Unit.Default);

            return Observable.Start(
                () =>
                {
                    int ruleNumber = 1;
                    foreach (var rule in _rulesToRemove)
                    {
                        SetCurrentTick($"Removing rule n°{ruleNumber}...");
                        _firewall.Remove(rule);
                        ruleNumber++;
                    }

                    return Unit.Default;
                }
            );
        }
        #region [Progress Operations]
        /// <summary>
        /// Shared by both phases and only ever incremented, so it holds how many operations have
        /// been started so far.
        /// </summary>
        private int _currentOperationTick;
        private readonly int _numberOfOperationNecessary;

        private void SetCurrentTick(string operationText)
        {
            if (string.IsNullOrWhiteSpace(operationText))
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(operationText));
            // Progress is computed before the increment, so it reflects operations already
            // finished: with 4 operations the reports are 0, 25, 50 and 75, and Finally's empty
            // status follows.
            UpdateStatus(ApplyingRulesJobStatus.Running(operationText, GetCurrentProgress()));
            _currentOperationTick++;
        }

        /// <summary>
        /// The cast truncates: with 3 operations, one completed tick gives 33.33, reported as 33.
        /// This is only reached after a tick is set, so the divisor is at least 1.
        /// </summary>
        private int GetCurrentProgress() => (int)((_currentOperationTick / (double)_numberOfOperationNecessary) * 100);

        private void UpdateStatus(ApplyingRulesJobStatus status)
        {
            if (status == null)
                throw new ArgumentNullException(nameof(status));
            _progress.Report(status);
        }
        #endregion
    }
}
