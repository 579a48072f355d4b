/*
 * Checks that audio from a steady capture source reaches a loopback UDP receiver in the phone's
 * format, both as plain datagrams of whole frames and as datagrams of length-prefixed records. It
 * also checks that MultiPayloadFormatter holds records until the next one would overflow its size
 * or its time limit passes. Both streaming tests build the whole path: capture, then
 * NetworkCapture, then a formatter chosen from the phone's config, then UdpAudioPacketWriter. They
 * decode what arrives and compare every sample after the start to the source level.
 */
using System;
using System.Collections.Generic;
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
        // A steady stereo 44.1 kHz source at 0.25, in 50 ms blocks; the phone asks for 48 kHz stereo
        // 16-bit: frames of 4 bytes, every sample at 8191.
        private const int FrameBytes = 4;
        /// <summary>
        /// 0.25 × 32767 = 8191.75, which the cast truncates to 8191.
        /// </summary>
        private const short ExpectedSample = (short) (0.25f * short.MaxValue);
        // 20 ms of the phone's audio: the resampler's start is left out.
        private const int StartBytes = 48000 / 50 * FrameBytes;

        [Fact]
        public void SinglePayloadsAreDatagramsOfWholeFramesThatFitOnePacket()
        {
            var phone = new ClientConfig { SampleRate = 48000, Bits = 16, Channels = 2 };

            var audio = Stream(phone, 20).SelectMany(datagram =>
            {
                // 1472 is a 1500-byte Ethernet MTU less the 20-byte IPv4 and 8-byte UDP headers,
                // so one payload always fits one packet. A datagram is never empty and never holds
                // part of a frame.
                Assert.InRange(datagram.Length, FrameBytes, 1472);
                Assert.Equal(0, datagram.Length % FrameBytes);
                return datagram;
            });

            AssertSteady(audio.ToArray());
        }

        [Fact]
        public void MultiPayloadsHoldLengthPrefixedRecordsWithinTheMaximumSize()
        {
            var phone = new ClientConfig
            {
                SampleRate = 48000, Bits = 16, Channels = 2,
                Features = new Features
                {
                    MultiPayload = new MultiPayLoadFeature { Activated = true, MaxPayloadSize = 1400, MaxElapsedTimeBetweenPayloads = 1000 }
                }
            };

            var audio = Stream(phone, 20).SelectMany(datagram =>
            {
                Assert.InRange(datagram.Length, 1, 1400);
                var records = new List<byte>();
                // Each record is a 4-byte length in the host's byte order followed by that many
                // bytes, so the next record starts 4 + length further on. For example, one
                // 1396-byte record ends exactly at 1400.
                for (var offset = 0; offset < datagram.Length; offset += 4 + BitConverter.ToInt32(datagram, offset))
                {
                    var length = BitConverter.ToInt32(datagram, offset);
                    Assert.InRange(length, FrameBytes, 1396);
                    Assert.Equal(0, length % FrameBytes);
                    records.AddRange(datagram.Skip(offset + 4).Take(length));
                }

                return records;
            });

            AssertSteady(audio.ToArray());
        }

        private static void AssertSteady(byte[] audio)
        {
            // Reads every 16-bit sample after the first 3840 bytes. If fewer bytes than that
            // arrived, the count is negative and Enumerable.Range throws.
            var samples = Enumerable.Range(0, (audio.Length - StartBytes) / 2)
                .Select(i => BitConverter.ToInt16(audio, StartBytes + 2 * i));
            // Allows 1% either side of 8191, roughly 8109 to 8274.
            Assert.All(samples, t => Assert.InRange(t, ExpectedSample * 0.99, ExpectedSample * 1.01));
        }

        /// <summary>
        /// Joins the capture to the phone as AudioStreamer does, with a stand-in capture source in
        /// place of the Windows device.
        /// </summary>
        private static byte[][] Stream(ClientConfig phone, int count)
        {
            // Port 0 lets the system pick a free loopback port. The 5 s timeout makes Receive
            // throw a SocketException rather than wait forever if audio stops.
            using (var receiver = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)) { Client = { ReceiveTimeout = 5000 } })
            {
                var writer = new UdpAudioPacketWriter(new UdpClient { DontFragment = true }, (IPEndPoint) receiver.Client.LocalEndPoint);
                var capture = new NetworkCapture(writer, new PayloadFormatterFactory().Create(phone), new ThreadPrioritizer());
                var source = new SteadyCapture(WaveFormat.CreateIeeeFloatWaveFormat(44100, 2), 0.25f, TimeSpan.FromMilliseconds(50));

                capture.Start(phone, source);
                var from = new IPEndPoint(IPAddress.Any, 0);
                var datagrams = Enumerable.Range(0, count).Select(_ => receiver.Receive(ref from)).ToArray();
                // Disposed only after the last receive, so capture keeps sending while the test
                // reads.
                capture.Dispose();
                return datagrams;
            }
        }
    }

    public class MultiPayloadFormatterTests
    {
        private static readonly byte[] Input = Enumerable.Repeat((byte) 7, 40).ToArray();

        [Fact]
        public void RecordsAreBufferedUntilTheNextOneWouldNotFit()
        {
            // Each 40-byte input takes 44 bytes with its prefix. Two fit in 100 (88 bytes); a
            // third would make 132, so the third call returns the 88 buffered bytes and keeps its
            // own input.
            var formatter = new MultiPayloadFormatter(100, int.MaxValue);
            formatter.Initialize();

            formatter.Format(Input, 40, out var first);
            formatter.Format(Input, 40, out var second);
            var payload = formatter.Format(Input, 40, out var third);

            // The out value is the length of the payload sent, 0 while records are only buffered.
            Assert.Equal(new[] { 0, 0, 88 }, new[] { first, second, third });
            Assert.Equal(40, BitConverter.ToInt32(payload, 0));
            Assert.Equal(40, BitConverter.ToInt32(payload, 44));
            Assert.All(payload.Skip(4).Take(40).Concat(payload.Skip(48).Take(40)), t => Assert.Equal(7, t));

            // The third input, stashed, opens the next payload.
            formatter.Format(Input, 40, out var fourth);
            // The stashed third record plus the fourth make 88 bytes, so the fifth call flushes
            // them as the third did.
            formatter.Format(Input, 40, out var fifth);
            Assert.Equal(new[] { 0, 88 }, new[] { fourth, fifth });
        }

        [Fact]
        public void AnInputThatCannotFitAnEmptyBufferIsRefused()
        {
            var formatter = new MultiPayloadFormatter(100, int.MaxValue);

            // 96 + 4 = 100 fills the limit exactly and is accepted. 97 + 4 = 101 could not fit
            // even an empty buffer, so the call throws instead of stashing it.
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
            // Past the 50 ms limit, this call returns one 44-byte record rather than both.
            formatter.Format(Input, 40, out var second);

            Assert.Equal(new[] { 0, 44 }, new[] { first, second });
        }
    }
}
