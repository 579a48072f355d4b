/*
 * Rx helpers that collect subscriptions, watch errors without handling them, retry after a pause,
 * and split the subscribe and observe threads.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;

namespace TalriZo.Rx
{
    public static class RxExtensions
    {
        public static void AddTo(this IDisposable disposable, ICollection<IDisposable> disposables)
        {
            disposables.Add(disposable);
        }

        public static IObservable<T> DoOnError<T>(this IObservable<T> source, Action<Exception> onError)
        {
            // Values and errors pass through unchanged, and the error still reaches subscribers
            // after onError runs.
            return source.Do(_ => { }, onError);
        }

        /// <summary>
        /// Subscribes to the source again, after the delay, each time it fails.
        /// </summary>
        public static IObservable<T> DelayedRetry<T>(this IObservable<T> source, TimeSpan delay)
        {
            // Each error becomes a one-shot timer, and its tick triggers a resubscription. With a
            // 5 s delay, a source that always fails is retried every 5 s without end.
            return source.RetryWhen(errors => errors.SelectMany(_ => Observable.Timer(delay)));
        }

        public static IObservable<T> SubscribeOnIoObserveOnMain<T>(this IObservable<T> source, ISchedulers schedulers)
        {
            return source.SubscribeOn(schedulers.Io()).ObserveOn(schedulers.MainThread());
        }
    }
}
