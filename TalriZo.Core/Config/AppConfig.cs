/*
 * Immutable holder for the main and broadcast port numbers, fixed at construction.
 */
namespace TalriZo.Config
{
    public class AppConfig : IAppConfig
    {
        public AppConfig(int mainPort, int broadcastPort)
        {
            BroadcastPort = broadcastPort;
            MainPort = mainPort;
        }

        public int MainPort { get; }

        public int BroadcastPort { get; }
    }
}
