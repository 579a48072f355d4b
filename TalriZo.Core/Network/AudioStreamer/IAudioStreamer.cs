/*
 * Contract for streaming audio from a device to a configured client, with an explicit stop.
 */
using System;
using TalriZo.Network.Config;
using NAudio.CoreAudioApi;

namespace TalriZo.Network.AudioStreamer
{
    public interface IAudioStreamer
    {
        IObservable<object> Start(ClientNetworkConfig config, MMDevice device);

        void Stop();
    }
}
