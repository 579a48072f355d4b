/*
 * Heartbeat statuses and a contract for listening on an endpoint until stopped.
 */
using System;
using System.Net;

namespace TalriZo.Network.HeartBeat
{
    public enum HeartBeatStatus
    {
        Alive,
        TimedOut,
        StopRequested,
        Reconnecting
    }

    public interface IHeartBeatListener
    {
        IObservable<HeartBeatValue> Listen(IPEndPoint endPoint);

        void Stop();
    }
}
