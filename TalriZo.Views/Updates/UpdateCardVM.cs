/*
 * The check and download pipelines both subscribe on the I/O scheduler and deliver on the main
 * thread, so Show and CurrentState change only there. Check errors go to analytics alone, which
 * leaves the card hidden. Download is called by both the found and failed view models. It feeds
 * each result to the downloading state and opens the file once the download is complete. Show maps
 * each status to its view model by type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Disposables;
using TalriZo.Rx;
using TalriZo.Updates;
using TalriZo.Utils;
using TalriZo.Views.Common;
using TalriZo.Views.Updates.Status;
using TalriZo.Views.Updates.ViewModels;

namespace TalriZo.Views.Updates
{
    /// <summary>
    /// Update card, hidden until a newer version is found: offers its download, shows the
    /// progress, then starts the downloaded setup. A failed download can be retried.
    /// </summary>
    public class UpdateCardVM : ChildScreenBase
    {
        private readonly AppUpdateChecker _checker;
        private readonly AppUpdateDownloader _downloader;
        private readonly ISchedulers _schedulers;
        /// <summary>
        /// Built once. Show reuses these instances, so SetStatus updates a view model that the view
        /// may already display.
        /// </summary>
        private readonly IReadOnlyCollection<IUpdateStateVM> _states;
        /// <summary>
        /// Assigning a new download disposes the previous subscription, so a second click or a
        /// retry replaces any download still running.
        /// </summary>
        private readonly SerialDisposable _download = new SerialDisposable();
        private object _currentState;

        public UpdateCardVM(AppUpdateChecker checker, AppUpdateDownloader downloader, ISchedulers schedulers)
        {
            _checker = checker ?? throw new ArgumentNullException(nameof(checker));
            _downloader = downloader ?? throw new ArgumentNullException(nameof(downloader));
            _schedulers = schedulers ?? throw new ArgumentNullException(nameof(schedulers));
            _states = new IUpdateStateVM[] { new UpdateFoundVM(Download), new DownloadingVM(), new FailedVM(Download) };
        }

        /// <summary>
        /// The view model of the current state; null while no update is known.
        /// </summary>
        public object CurrentState
        {
            get => _currentState;
            private set
            {
                // Set reports a change only for a different instance. Progress updates keep the
                // same DownloadingVM, so they don't raise HasUpdate again.
                if (Set(ref _currentState, value))
                {
                    NotifyOfPropertyChange(nameof(HasUpdate));
                }
            }
        }

        public bool HasUpdate => CurrentState != null;

        public override IDisposable OnChildInitialize()
        {
            var check = _checker.AvailableUpdate()
                .SubscribeOnIoObserveOnMain(_schedulers)
                .Subscribe(update =>
                {
                    Analytics.SendEvent("updates", "update_available", update.SemVer);
                    Show(new UpdateFoundStatus(update));
                }, ex =>
                {
                    Analytics.SendEvent("updates", "failed_to_check", ex.Message);
                    Analytics.SendException(ex);
                });

            // Disposing the result stops the check and any running download.
            return new CompositeDisposable { check, _download };
        }

        private void Download(AppUpdate update)
        {
            Analytics.SendEvent("updates", "clicked_on_download", update.SemVer);
            _download.Disposable = _downloader.Download(update)
                .SubscribeOnIoObserveOnMain(_schedulers)
                .Subscribe(result =>
                {
                    Show(new DownloadingStatus(result));
                    if (result.IsComplete)
                    {
                        // Progress is shown first, so the complete result is displayed before the
                        // setup starts.
                        StartSetup(result.FileName);
                    }
                }, ex =>
                {
                    Analytics.SendEvent("updates", "failed_to_download", ex.Message);
                    Analytics.SendException(ex);
                    Show(new FailedStatus(update, ex));
                });
        }

        private static void StartSetup(string setupPath)
        {
            Analytics.SendEvent("updates", "starting_setup");
            Process.Start(setupPath);
        }

        private void Show(IStatus status)
        {
            // First throws when no state matches, so every IStatus class needs a matching view
            // model in _states.
            var state = _states.First(t => t.IsTypeMatch(status));
            // The state is filled before it becomes current, so the view never binds to stale
            // text.
            state.SetStatus(status);
            CurrentState = state;
        }
    }
}
