/*
 * Contract for starting and stopping thread priority changes.
 */
namespace TalriZo.Threads
{
    public interface IThreadPrioritizer
    {
        void StartPrioritization();

        void StopPrioritization();
    }
}
