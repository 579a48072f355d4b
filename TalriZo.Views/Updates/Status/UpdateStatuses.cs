/*
 * Status objects that UpdateCardVM hands to its state view models. The found status carries the
 * update, the downloading status carries the latest download result, and the failed status carries
 * the update and its exception so a retry can reuse them. Constructors reject null, so state view
 * models read these members without checks.
 */
using System;
using TalriZo.Updates;

namespace TalriZo.Views.Updates.Status
{
    /// <summary>
    /// A state of the update card.
    /// </summary>
    public interface IStatus
    {
    }

    public class UpdateFoundStatus : IStatus
    {
        public UpdateFoundStatus(AppUpdate update)
        {
            Update = update ?? throw new ArgumentNullException(nameof(update));
        }

        public AppUpdate Update { get; }
    }

    public class DownloadingStatus : IStatus
    {
        public DownloadingStatus(AppUpdateDownloader.Result progress)
        {
            Progress = progress ?? throw new ArgumentNullException(nameof(progress));
        }

        public AppUpdateDownloader.Result Progress { get; }
    }

    public class FailedStatus : IStatus
    {
        public FailedStatus(AppUpdate update, Exception exception)
        {
            Update = update ?? throw new ArgumentNullException(nameof(update));
            Exception = exception ?? throw new ArgumentNullException(nameof(exception));
        }

        public AppUpdate Update { get; }

        public Exception Exception { get; }
    }
}
