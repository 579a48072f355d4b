using System.Reactive.Concurrency;

namespace TalriZo.Rx
{
    /// <summary>
    /// Io runs blocking work off the main thread; MainThread is the UI thread.
    /// </summary>
    public interface ISchedulers
    {
        IScheduler Io();

        IScheduler MainThread();
    }
}
