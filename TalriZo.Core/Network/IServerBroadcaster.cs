/*
 * Contract for broadcasting a server config, with progress reported as a Unit stream.
 */
using System;
using System.Reactive;

namespace TalriZo.Network
{
    public interface IServerBroadcaster
    {
        IObservable<Unit> StartBroadcast(ServerConfig config);
    }
}
