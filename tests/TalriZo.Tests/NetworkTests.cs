/*
 * Runs the network pieces over real sockets, with the test playing the phone on a free local port.
 * The broadcaster sends the server config, the handshake listener trades configs with the phone
 * over TCP, and the heartbeat listener turns UDP beats into statuses.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using Google.Protobuf;
using TalriZo.Config;
using TalriZo.Network;
using TalriZo.Network.HeartBeat;
using TalriZo.Network.Listener;
using Xunit;
using DataType = TalriZo.Network.HeartBeat.HeartBeatData.Types.DataType;

namespace TalriZo.Tests
{
    public class BroadcastTests
    {
        [Fact]
        public void ServerConfigIsBroadcastEverySecond()
        {
            RequireTestNamespace();
            var port = Helpers.FreePort();
            var config = new ServerConfig { Name = "Desk", Version = "1.2.3", OperatingSystem = "Windows 10" };
            // The free port is the second AppConfig value, the one the phone socket below listens
            // on.
            var broadcaster = new ServerBroadcaster(new AppConfig(59100, port), new NetworkInfoProvider());

            using (var phone = new UdpClient(new IPEndPoint(IPAddress.Any, port)) { Client = { ReceiveTimeout = 5000 } })
            using (broadcaster.StartBroadcast(config).Subscribe())
            {
                var from = new IPEndPoint(IPAddress.Any, 0);
                var first = phone.Receive(ref from);
                var second = phone.Receive(ref from);
                var watch = Stopwatch.StartNew();
                // The first two datagrams are only drained, so the stopwatch times one whole
                // interval between regular sends.
                var third = phone.Receive(ref from);

                // Accepts one second give or take 300 ms below and 500 ms above.
                Assert.InRange(watch.ElapsedMilliseconds, 700, 1500);
                foreach (var datagram in new[] { first, second, third })
                {
                    // Each datagram is a 4-byte length in host byte order, followed by exactly
                    // that many bytes of ServerConfig protobuf.
                    Assert.Equal(datagram.Length - 4, BitConverter.ToInt32(datagram, 0));
                    Assert.Equal(config, ServerConfig.Parser.ParseFrom(datagram, 4, datagram.Length - 4));
                }
            }
        }

        [Fact]
        public void LocalAddressesAreThoseOfRoutedInterfacesThatAreUp()
        {
            RequireTestNamespace();
            Assert.Equal(new[] { "10.77.0.1" }, new NetworkInfoProvider().GetLocalIpAddresses());
        }

        /// <summary>
        /// A broadcast leaves by every routed interface, so it is sent only inside the network
        /// namespace that .ci/test makes for the run.
        /// </summary>
        private static void RequireTestNamespace()
        {
            var expected = Environment.GetEnvironmentVariable("TALRIZO_TEST_NETNS");
            // "ip netns identify" prints the name of the network namespace this process runs in,
            // or nothing outside one.
            var identify = Process.Start(new ProcessStartInfo("ip", "netns identify")
            {
                RedirectStandardOutput = true,
                UseShellExecute = false
            });
            var actual = identify.StandardOutput.ReadToEnd().Trim();
            identify.WaitForExit();
            // An unset variable fails the test too, so no broadcast goes out unless the run is
            // inside the named namespace.
            Assert.True(!string.IsNullOrEmpty(expected) && actual == expected,
                "Refused: this test sends broadcasts only inside the namespace of .ci/test.");
        }
    }

    public class HandshakeTests
    {
        [Fact]
        public void PhoneReadsTheServerConfigAndAnswersWithItsOwn()
        {
            var port = Helpers.FreePort();
            var server = new ServerConfig { Name = "Desk", Version = "1.2.3", OperatingSystem = "Windows 10" };
            var phone = new ClientConfig
            {
                Name = "Pixel", AppVersion = "2.0", SampleRate = 48000, Bits = 16, Channels = 2,
                Features = new Features { MultiPayload = new MultiPayLoadFeature { Activated = true, MaxPayloadSize = 1400 } }
            };
            var listener = new ClientListener(new AppConfig(port, 59200));

            // The second Listen comes without a Stop between: the first let the port go once its
            // phone connected.
            for (var round = 0; round < 2; round++)
            {
                // Listen is subscribed on the task pool, so it can accept while this thread
                // connects. The task completes with the first phone.
                var result = listener.Listen(server).SubscribeOn(TaskPoolScheduler.Default).FirstAsync().ToTask();

                using (var client = Connect(port))
                {
                    var stream = client.GetStream();
                    // The server speaks first with a length-delimited ServerConfig, and the phone
                    // answers with its own delimited ClientConfig.
                    Assert.Equal(server, ServerConfig.Parser.ParseDelimitedFrom(stream));
                    phone.WriteDelimitedTo(stream);

                    Assert.True(result.Wait(5000));
                    Assert.Equal(phone, result.Result.Config);
                    // The reported endpoint is the loopback address with the listening port, not
                    // the client's own port.
                    Assert.Equal(new IPEndPoint(IPAddress.Loopback, port), result.Result.ClientEndPoint);
                }
            }

            listener.Stop();
        }

        private static TcpClient Connect(int port)
        {
            // Retries every 50 ms while the listener is not yet bound. After 100 failed attempts,
            // about 5 s, the filter stops matching and the SocketException reaches the test.
            for (var attempt = 0; ; attempt++)
            {
                try
                {
                    return new TcpClient("127.0.0.1", port) { ReceiveTimeout = 5000 };
                }
                catch (SocketException) when (attempt < 100)
                {
                    Thread.Sleep(50);
                }
            }
        }
    }

    public class HeartBeatTests
    {
        [Fact]
        public void PulsesAndRequestsBecomeStatusesUntilStop()
        {
            var port = Helpers.FreePort();
            var listener = new HeartBeatListener(new AppConfig(port, 59200), new TestSchedulers());
            var values = new BlockingCollection<HeartBeatValue>();
            var completed = new ManualResetEventSlim();
            listener.Listen(new IPEndPoint(IPAddress.Loopback, 0)).Subscribe(values.Add, () => completed.Set());

            using (var phone = new UdpClient())
            {
                void Send(byte[] bytes) => phone.Send(bytes, bytes.Length, new IPEndPoint(IPAddress.Loopback, port));
                byte[] Beat(DataType type) => new HeartBeatData { Type = type, ElapsedTime = 0 }.ToByteArray();
                // Skips Alive values, so only the status that answers a request is returned.
                HeartBeatStatus NextRequest()
                {
                    HeartBeatValue value;
                    do value = values.Next(); while (value.Status == HeartBeatStatus.Alive);
                    return value.Status;
                }

                // The socket is bound on another thread once subscribed: pulse until one lands.
                HeartBeatValue first;
                // TryTake waits up to 100 ms for each pulse's status.
                do Send(Beat(DataType.Pulse)); while (!values.TryTake(out first, 100));
                Assert.Equal(HeartBeatStatus.Alive, first.Status);
                Assert.False(first.HasEstimatedPing);

                Send(Beat(DataType.StopRequest));
                Assert.Equal(HeartBeatStatus.StopRequested, NextRequest());
                Send(Beat(DataType.ReconnectRequest));
                Assert.Equal(HeartBeatStatus.Reconnecting, NextRequest());
                // A lone byte that is not a heartbeat message still yields a TimedOut status, and
                // the stream goes on.
                Send(new byte[] { 0xFF });
                Assert.Equal(HeartBeatStatus.TimedOut, NextRequest());
            }

            listener.Stop();
            // Stop completes the status stream, and the test fails if that takes longer than 5 s.
            Assert.True(completed.Wait(5000));
        }
    }
}
