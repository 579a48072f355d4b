using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AudioDevices;
using NAudio.Wave;
using TalriZo.Audio;
using TalriZo.Network;
using TalriZo.Network.Payload;
using TalriZo.Threads;
using Xunit;

namespace TalriZo.Tests
{
    public class StreamingTests
    {
        // 10 ms blocks of 48 kHz stereo float, every sample at 0.5; the phone asks for 16-bit mono:
        // 480 samples of 2 bytes a block.
        private const int BlockBytes = 480 * 2;
        private static readonly short ExpectedSample = (short) (0.5f * short.MaxValue);

        [Fact]
        public void SinglePayloadsCarryOneBlockEachInThePhonesFormat()
        {
            var phone = new ClientConfig { SampleRate = 48000, Bits = 16, Channels = 1 };

            foreach (var datagram in Stream(phone, 3))
            {
                Assert.Equal(BlockBytes, datagram.Length);
                Assert.All(Samples(datagram, 0, datagram.Length), t => Assert.Equal(ExpectedSample, t));
            }
        }

        [Fact]
        public void MultiPayloadsHoldLengthPrefixedBlocksWithinTheMaximumSize()
        {
            var phone = new ClientConfig
            {
                SampleRate = 48000, Bits = 16, Channels = 1,
                Features = new Features
                {
                    MultiPayload = new MultiPayLoadFeature { Activated = true, MaxPayloadSize = 2000, MaxElapsedTimeBetweenPayloads = 1000 }
                }
            };

            foreach (var datagram in Stream(phone, 3))
            {
                Assert.InRange(datagram.Length, 1, 2000);
                var offset = 0;
                while (offset < datagram.Length)
                {
                    var length = BitConverter.ToInt32(datagram, offset);
                    Assert.Equal(BlockBytes, length);
                    Assert.All(Samples(datagram, offset + 4, length), t => Assert.Equal(ExpectedSample, t));
                    offset += 4 + length;
                }

                Assert.Equal(datagram.Length, offset);
                Assert.Equal(2 * (4 + BlockBytes), datagram.Length);
            }
        }

        /// <summary>
        /// Joins the capture to the phone as AudioStreamer does, with a stand-in capture source in
        /// place of the Windows device.
        /// </summary>
        private static byte[][] Stream(ClientConfig phone, int count)
        {
            using (var receiver = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)) { Client = { ReceiveTimeout = 5000 } })
            {
                var writer = new UdpAudioPacketWriter(new UdpClient(), (IPEndPoint) receiver.Client.LocalEndPoint);
                var capture = new NetworkCapture(writer, new PayloadFormatterFactory().Create(phone), new ThreadPrioritizer());
                var source = new SteadyCapture(WaveFormat.CreateIeeeFloatWaveFormat(48000, 2), 0.5f, TimeSpan.FromMilliseconds(10));

                capture.Start(phone, source);
                var from = new IPEndPoint(IPAddress.Any, 0);
                var datagrams = Enumerable.Range(0, count).Select(_ => receiver.Receive(ref from)).ToArray();
                capture.Dispose();
                return datagrams;
            }
        }

        private static short[] Samples(byte[] bytes, int offset, int length)
        {
            return Enumerable.Range(0, length / 2).Select(i => BitConverter.ToInt16(bytes, offset + 2 * i)).ToArray();
        }
    }

    public class MultiPayloadFormatterTests
    {
        private static readonly byte[] Input = Enumerable.Repeat((byte) 7, 40).ToArray();

        [Fact]
        public void RecordsAreBufferedUntilTheNextOneWouldNotFit()
        {
            var formatter = new MultiPayloadFormatter(100, int.MaxValue);
            formatter.Initialize();

            formatter.Format(Input, 40, out var first);
            formatter.Format(Input, 40, out var second);
            var payload = formatter.Format(Input, 40, out var third);

            Assert.Equal(new[] { 0, 0, 88 }, new[] { first, second, third });
            Assert.Equal(40, BitConverter.ToInt32(payload, 0));
            Assert.Equal(40, BitConverter.ToInt32(payload, 44));
            Assert.All(payload.Skip(4).Take(40).Concat(payload.Skip(48).Take(40)), t => Assert.Equal(7, t));

            // The third input, stashed, opens the next payload.
            formatter.Format(Input, 40, out var fourth);
            formatter.Format(Input, 40, out var fifth);
            Assert.Equal(new[] { 0, 88 }, new[] { fourth, fifth });
        }

        [Fact]
        public void AnInputThatCannotFitAnEmptyBufferIsRefused()
        {
            var formatter = new MultiPayloadFormatter(100, int.MaxValue);

            formatter.Format(new byte[96], 96, out _);
            Assert.Throws<InvalidOperationException>(() => formatter.Format(new byte[97], 97, out _));
        }

        [Fact]
        public void WhatIsBufferedIsSentOnceTheElapsedTimePasses()
        {
            var formatter = new MultiPayloadFormatter(1000, 50);
            formatter.Initialize();

            formatter.Format(Input, 40, out var first);
            Thread.Sleep(100);
            formatter.Format(Input, 40, out var second);

            Assert.Equal(new[] { 0, 44 }, new[] { first, second });
        }
    }
}
