/*
 * Contract for work tied to the start and end of a session.
 */
namespace TalriZo.Sessions
{
    public interface ISessionAction
    {
        void Start();

        void End();
    }
}
