/*
 * Keeps the selected source id in memory only, with nothing written to settings.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using TalriZo.Rx;
using JetBrains.Annotations;

namespace TalriZo.Devices
{
    public class MemorySourceSelectionPersistence : ISourceSelectionPersistence
    {
        private const string InitialValue = null;

        private readonly ISchedulers _schedulers;

        public MemorySourceSelectionPersistence([NotNull] ISchedulers schedulers)
        {
            _schedulers = schedulers;
        }

        /// <summary>
        /// BehaviorSubject starts at null and replays the latest saved id to each new subscriber,
        /// so UserSelectionStream always emits a current value first.
        /// </summary>
        private readonly SubjectBase<string> _idSubject = new BehaviorSubject<string>(InitialValue);

        public IObservable<string> UserSelectionStream()
        {
            return _idSubject
                .ObserveOn(_schedulers.Io());
        }

        public void Save(string newSourceId)
        {
            _idSubject.OnNext(newSourceId);
        }
    }
}
