/*
 * Sends each buffer as one UDP datagram to a fixed remote endpoint, using only the first length
 * bytes. The writer owns the UdpClient it is given and disposes it in Dispose.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace TalriZo.Network {
    public class UdpAudioPacketWriter : IAudioPacketWriter
    {
        private readonly UdpClient _udpClient;
        private readonly IPEndPoint _remoteEndPoint;

        public UdpAudioPacketWriter(UdpClient udpClient, IPEndPoint remoteEndPoint)
        {
            _udpClient = udpClient ?? throw new ArgumentNullException(nameof(udpClient));
            _remoteEndPoint = remoteEndPoint ?? throw new ArgumentNullException(nameof(remoteEndPoint));
        }

        public void Write(byte[] bytes, int length)
        {
            _udpClient.Send(bytes, length, _remoteEndPoint);
        }

        public void Dispose()
        {
            _udpClient?.Dispose();
        }
    }
}
