/*
 * Disposable sink that accepts a byte buffer together with a length to write.
 */
using System;

namespace TalriZo.Network
{
    public interface IAudioPacketWriter : IDisposable
    {
        void Write(byte[] bytes, int length);
    }
}
