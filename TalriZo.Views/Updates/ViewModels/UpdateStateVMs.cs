/*
 * View models for the three update card states, each accepting one status type. UpdateCardVM picks
 * one through IsTypeMatch and then calls SetStatus, which casts without checking, so a status of
 * another type throws InvalidCastException. The found and failed states keep their update and hand
 * it to the card's Download callback.
 */
using System;
using TalriZo.Updates;
using TalriZo.Views.Updates.Status;
using Caliburn.Micro;

namespace TalriZo.Views.Updates.ViewModels
{
    /// <summary>
    /// A newer version exists; Download starts fetching its setup.
    /// </summary>
    public class UpdateFoundVM : PropertyChangedBase, IUpdateStateVM
    {
        private readonly Action<AppUpdate> _onDownload;
        private AppUpdate _update;

        public UpdateFoundVM(Action<AppUpdate> onDownload)
        {
            _onDownload = onDownload ?? throw new ArgumentNullException(nameof(onDownload));
        }

        /// <summary>
        /// Until SetStatus runs, the version is empty: "Version  is available."
        /// </summary>
        public string Text => $"Version {_update?.SemVer} is available.";

        public void SetStatus(IStatus status)
        {
            _update = ((UpdateFoundStatus) status).Update;
            NotifyOfPropertyChange(nameof(Text));
        }

        public bool IsTypeMatch(IStatus status) => status is UpdateFoundStatus;

        public void Download() => _onDownload(_update);
    }

    public class DownloadingVM : PropertyChangedBase, IUpdateStateVM
    {
        private int _progress;

        public int Progress
        {
            get => _progress;
            // Set raises a change only when the value differs, so repeating the same progress
            // doesn't refresh the view.
            private set => Set(ref _progress, value);
        }

        public void SetStatus(IStatus status)
        {
            Progress = ((DownloadingStatus) status).Progress.Progress;
        }

        public bool IsTypeMatch(IStatus status) => status is DownloadingStatus;
    }

    /// <summary>
    /// The download failed; Retry downloads the same update again.
    /// </summary>
    public class FailedVM : PropertyChangedBase, IUpdateStateVM
    {
        private readonly Action<AppUpdate> _onRetry;
        private FailedStatus _status;

        public FailedVM(Action<AppUpdate> onRetry)
        {
            _onRetry = onRetry ?? throw new ArgumentNullException(nameof(onRetry));
        }

        public string Text => $"The update couldn't be downloaded: {_status?.Exception.Message}";

        public void SetStatus(IStatus status)
        {
            // The whole status is kept, so Text reads the exception message and Retry reuses the
            // same update.
            _status = (FailedStatus) status;
            NotifyOfPropertyChange(nameof(Text));
        }

        public bool IsTypeMatch(IStatus status) => status is FailedStatus;

        public void Retry() => _onRetry(_status.Update);
    }
}
