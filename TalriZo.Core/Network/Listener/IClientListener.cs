/*
 * Contract for listening for clients, yielding client network configs until stopped.
 */
using System;
using TalriZo.Network.Config;

namespace TalriZo.Network.Listener
{
    public interface IClientListener
    {
        IObservable<ClientNetworkConfig> Listen(ServerConfig serverConfig);

        void Stop();
    }
}
