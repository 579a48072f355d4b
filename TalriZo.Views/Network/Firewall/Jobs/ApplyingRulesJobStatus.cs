/*
 * Immutable snapshot of a rule-applying job's progress: text, percentage and running flag.
 */
namespace TalriZo.Views.Network.Firewall.Jobs
{
    public class ApplyingRulesJobStatus
    {
        public bool IsRunning { get; }
        public string StatusText { get; }
        public int Progress { get; }

        public ApplyingRulesJobStatus(string statusText, int progress, bool isRunning)
        {
            StatusText = statusText;
            Progress = progress;
            IsRunning = isRunning;
        }

        /// <summary>
        /// Reset state sent when the job ends: empty text, zero progress and not running.
        /// </summary>
        public static ApplyingRulesJobStatus Empty() => new ApplyingRulesJobStatus("", 0, false);

        public static ApplyingRulesJobStatus Running(string statusText, int progress) =>
            new ApplyingRulesJobStatus(statusText, progress, true);
    }
}
