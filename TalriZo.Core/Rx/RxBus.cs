using System;
using System.Reactive.Subjects;

namespace TalriZo.Rx
{
    /// <summary>
    /// Hands values from senders to listeners; a listener sees only what is sent after it subscribes.
    /// </summary>
    public class RxBus<T>
    {
        private readonly ISubject<T> _subject = Subject.Synchronize(new Subject<T>());

        public void Send(T value)
        {
            _subject.OnNext(value);
        }

        public IObservable<T> Stream()
        {
            return _subject;
        }
    }
}
