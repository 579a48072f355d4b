/*
 * Supplies the schedulers for the Rx pipelines: the shared task pool for I/O work, and one
 * dispatcher scheduler, created once, that runs work on the given dispatcher's thread.
 */
using System.Reactive.Concurrency;
using System.Windows.Threading;

namespace TalriZo.Rx
{
    public class DefaultSchedulers : ISchedulers
    {
        private readonly IScheduler _mainThread;

        public DefaultSchedulers(Dispatcher dispatcher)
        {
            _mainThread = new DispatcherScheduler(dispatcher);
        }

        public IScheduler Io() => TaskPoolScheduler.Default;

        public IScheduler MainThread() => _mainThread;
    }
}
