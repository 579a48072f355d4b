/*
 * Keeps a short list of recent errors and publishes a snapshot of it to subscribers after every
 * change. AddNewError and ClearAll change the list under a lock on the instance and then push a
 * fresh copy through a behavior subject, so a new subscriber first receives the latest snapshot,
 * which starts out empty. An error whose exception is equivalent to the last stored one replaces
 * that entry instead of being appended. Once more than five entries are held, the oldest is
 * dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using TalriZo.Rx;
using TalriZo.Utils;

namespace TalriZo.Errors
{
    public class ErrorStore
    {
        private readonly ISchedulers _schedulers;
        private const int MaxErrorCount = 5;

        private readonly IList<Error> _errors = new List<Error>();
        /// <summary>
        /// A behavior subject replays its current value to each new subscriber, so it is seeded
        /// with an empty array to give early subscribers a defined list.
        /// </summary>
        private readonly SubjectBase<IReadOnlyCollection<Error>> _errorSubject = new BehaviorSubject<IReadOnlyCollection<Error>>(new Error[0]);

        public ErrorStore(ISchedulers schedulers)
        {
            _schedulers = schedulers ?? throw new ArgumentNullException(nameof(schedulers));
        }

        public IObservable<IReadOnlyCollection<Error>> StreamErrors()
        {
            return _errorSubject.ObserveOn(_schedulers.Io());
        }

        public void AddNewError(Error error)
        {
            if (error == null)
            {
                throw new ArgumentNullException(nameof(error));
            }

            lock (this)
            {
                // Repeated equivalent exceptions collapse into one entry holding the newest Error,
                // so a failure raised in a loop occupies a single slot.
                if (IsEquivalentToLastError(error.Exception))
                {
                    ReplaceLastError(error);
                }
                else
                {
                    AddError(error);
                    TrimIfTooManyErrors();
                }

                // A copy is sent so that subscribers never observe later changes to _errors.
                SendErrors(_errors.ToList());
            }
        }

        private void SendErrors(IReadOnlyCollection<Error> errors)
        {
            _errorSubject.OnNext(errors);
        }

        public void ClearAll()
        {
            lock (this)
            {
                _errors.Clear();
                SendErrors(new Error[0]);
            }
        }

        private bool IsEquivalentToLastError(Exception ex)
        {
            Exception lastException = _errors.LastOrDefault()?.Exception;
            // An empty list yields null here, so the first error is always appended.
            return lastException != null && ExceptionComparison.AreEquivalent(ex, lastException);
        }

        private void AddError(Error error)
        {
            _errors.Add(error);
        }

        private void ReplaceLastError(Error error)
        {
            int lastIndex = _errors.Count - 1;
            _errors[lastIndex] = error;
        }

        private void TrimIfTooManyErrors()
        {
            // One removal is enough because each add grows the list by exactly one: with five
            // stored, a sixth add gives six, and removing index 0 leaves five.
            if (_errors.Count > MaxErrorCount)
            {
                _errors.RemoveAt(0);
            }
        }
    }
}
