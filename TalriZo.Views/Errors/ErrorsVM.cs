/*
 * Turns exceptions passed to ShowError into stored errors, and shows the store's error list.
 * ShowError stamps each exception with the current UTC time and pushes it into a subject. One
 * subscription pairs it with the latest remote matcher config, builds an Error and adds it to the
 * store. A second subscription listens to the store's stream and rebuilds Errors, newest first,
 * together with Visibility. Both subscriptions start in OnChildInitialize, and any exception shown
 * before then reaches no subscriber.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using TalriZo.Common;
using TalriZo.Errors;
using TalriZo.Rx;
using TalriZo.Utils;
using TalriZo.Views.Common;

namespace TalriZo.Views.Errors
{
    public class ErrorsVM : ChildScreenBase
    {
        public ObservableValue<Visibility> Visibility { get; } = new ObservableValue<Visibility>();
        private readonly IRemoteConfig<ErrorDescriptionMatcherCollection> _remoteConfig;
        private readonly ErrorStore _store;
        private readonly ISchedulers _schedulers;
        /// <summary>
        /// A plain Subject keeps nothing, so a value pushed while nobody is subscribed is lost.
        /// </summary>
        private readonly SubjectBase<TimedException> _incomingErrorSubject = new Subject<TimedException>();

        public ErrorsVM(
            IRemoteConfig<ErrorDescriptionMatcherCollection> remoteConfig,
            ErrorStore store,
            ISchedulers schedulers)
        {
            _remoteConfig = remoteConfig ?? throw new ArgumentNullException(nameof(remoteConfig));
            _store = store ?? throw new ArgumentNullException(nameof(store));
            _schedulers = schedulers ?? throw new ArgumentNullException(nameof(schedulers));
        }

        public ObservableCollection<ErrorItemVM> Errors { get; } = new ObservableCollection<ErrorItemVM>();

        public override IDisposable OnChildInitialize()
        {
            // Disposing the returned composite ends both subscriptions together.
            return
                new CompositeDisposable
                {
                    SubscribeToIncomingErrorStream(),
                    SubscribeToErrorStream()
                };
        }

        private IDisposable SubscribeToIncomingErrorStream()
        {
            // The empty collection is the fallback config. Each exception is matched once, with
            // the latest config: the kept copy or fallback comes before the first exception, and a
            // later config change adds nothing to the store.
            return _incomingErrorSubject
                .WithLatestFrom(
                    _remoteConfig.Get(new ErrorDescriptionMatcherCollection()),
                    (timedException, errorDescriptionMatcherCollection) => Create(
                        errorDescriptionMatcherCollection,
                        timedException))
                .SubscribeOnIoObserveOnMain(_schedulers)
                .Subscribe(error =>
                {
                    // The error is not added to Errors here; the list only changes when Render
                    // runs on a value from the store's stream.
                    _store.AddNewError(error);
                });
        }

        private IDisposable SubscribeToErrorStream()
        {
            return _store
                .StreamErrors()
                .SubscribeOnIoObserveOnMain(_schedulers)
                .Subscribe(Render);
        }

        public void ShowError(Exception ex)
        {
            if (ex == null)
            {
                throw new ArgumentNullException(nameof(ex));
            }

            // The timestamp is taken when ShowError is called, before any scheduler hop, so later
            // queuing does not shift the recorded time.
            _incomingErrorSubject.OnNext(new TimedException(ex, DateTime.UtcNow));
        }

        public void ClearAll()
        {
            Analytics.SendEvent("errors", "clicked_clear_all");
            // Only the store is cleared; Errors empties when the store's stream delivers the new
            // list to Render.
            _store.ClearAll();
        }

        private void Render(System.Collections.Generic.IReadOnlyCollection<Error> errors)
        {
            if (errors == null)
            {
                throw new ArgumentNullException(nameof(errors));
            }

            // An empty list collapses the panel and clears the items; any other count makes it
            // visible.
            Visibility.Value = errors.Count > 0 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            if (errors.Count == 0)
            {
                Errors.Clear();
                return;
            }

            // The event is sent only when the list goes from empty to filled. For example, 0 items
            // shown and 2 arriving sends it, but 1 shown and 2 arriving does not.
            if (errors.Count > 0 && Errors.Count == 0)
            {
                Analytics.SendEvent("errors", "showing_errors");
            }
            // Newest first by last occurrence: errors at 10:00 and 10:05 UTC are listed 10:05
            // first. A new item is built for every error on each render.
            var viewModels = errors
                .OrderByDescending(t => t.LastOccurrenceTimeUtc)
                .Select(t => new ErrorItemVM(t));

            Errors.Set(viewModels);
        }

        private static Error Create(ErrorDescriptionMatcherCollection collection, TimedException timedException)
        {
            // A matching description from the remote config gives a described Error; without a
            // match the error is built from the raw exception alone.
            var description = collection.FindDescription(timedException.Exception);
            if (description != null)
            {
                return new Error(description, timedException.Exception, timedException.OccurrenceTimeUtc);
            }
            return Error.FromRawException(timedException.Exception, timedException.OccurrenceTimeUtc);
        }
    }
}
