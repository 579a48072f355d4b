/*
 * Listens for heartbeat datagrams on the configured main UDP port and publishes each one as a
 * HeartBeatValue on a subject. Listen returns the subject at once; on the IO scheduler it then
 * opens the socket and runs a blocking receive loop until Stop clears the running flag and closes
 * the socket. Each datagram is parsed, timed against a stopwatch to estimate ping, and mapped by
 * its type to Alive, StopRequested or Reconnecting. A receive timeout or a parse failure becomes
 * TimedOut. Stop completes the subject, and the subject is recreated on each Listen.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using TalriZo.Config;
using TalriZo.Rx;
using TalriZo.Utils;

namespace TalriZo.Network.HeartBeat
{
    public class HeartBeatListener : IHeartBeatListener
    {
        /// <summary>
        /// Receive timeout in milliseconds. A silent peer therefore produces a TimedOut value about
        /// every 30 seconds.
        /// </summary>
        private const int Timeout = 30 * 1000;

        private readonly IAppConfig _appConfig;
        private readonly ISchedulers _schedulers;
        /// <summary>
        /// Stopwatch used to estimate ping queue time (Windows hasn't a nanosecond accurate Datetime)
        /// </summary>
        private readonly Stopwatch _stopWatch = new Stopwatch();
        
        private bool _isRunning;
        private UdpClient _udpClient;
        private IDisposable _subscription;
        private Subject<HeartBeatValue> _subject;

        public HeartBeatListener(IAppConfig appConfig, ISchedulers schedulers)
        {
            _appConfig = appConfig;
            _schedulers = schedulers;
        }

        public IObservable<HeartBeatValue> Listen(IPEndPoint endPoint)
        {
            _isRunning = true;
            _subject = new Subject<HeartBeatValue>();

            // The socket is created inside Defer so that it opens on the IO scheduler, and a bind
            // failure reaches subscribers as OnError. ReceiveHeartBeat runs inside Do, so this
            // subscription holds a scheduler thread for as long as the loop runs.
            _subscription = Observable.Defer(() => Observable.Return(CreateClient()))
                                      .Do(client => _udpClient = client)
                                      .Do(_ => ReceiveHeartBeat(endPoint))
                                      .DoOnError(ex => _subject.OnError(ex))
                                      .SubscribeOn(_schedulers.Io())
                                      .Subscribe();
            
            return _subject;
        }

        private UdpClient CreateClient() => new UdpClient(_appConfig.MainPort) { Client = { ReceiveTimeout = Timeout } };

        private void ReceiveHeartBeat(IPEndPoint endPoint)
        {
            while (_isRunning)
            {
                try
                {
                    // Blocks for up to Timeout. endPoint is passed by reference and is overwritten
                    // with the sender's address.
                    byte[] receivedBytes = _udpClient.Receive(ref endPoint);
                    OnHeartBeat(receivedBytes);
                }
                catch (Exception ex)
                {
                    // Any failure, including a packet that fails to parse, is emitted as TimedOut.
                    // Failures are reported and emitted only while running, so the exception caused
                    // by Stop closing the socket is neither sent nor emitted.
                    if (_isRunning)
                    {
                        Analytics.SendException(ex, null, false);
                        OnTimedOut();
                    }
                }
            }
        }

        private void OnTimedOut()
        {
            _subject.OnNext(HeartBeatValue.TimedOut());
        }

        private void OnHeartBeat(byte[] bytes)
        {
            HeartBeatData data = HeartBeatData.Parser.ParseFrom(bytes);
            int estimatedPing = EstimatePing(data);

            // Any other type, including Pulse and undefined values, counts as Alive.
            switch (data.Type)
            {
                case HeartBeatData.Types.DataType.StopRequest:
                    _subject.OnNext(HeartBeatValue.StopRequested(estimatedPing));
                    break;
                case HeartBeatData.Types.DataType.ReconnectRequest:
                    _subject.OnNext(HeartBeatValue.Reconnecting(estimatedPing));
                    break;
                default:
                    _subject.OnNext(HeartBeatValue.Alive(estimatedPing));
                    break;
            }
        }

        /// <summary>
        /// The first heartbeat after Listen or Stop returns -1, meaning no estimate, because the
        /// stopwatch is not running yet. After that the local milliseconds since the previous
        /// heartbeat are compared with ElapsedTime: 1000 local against 970 received gives 30.
        /// Restarting the watch after every packet makes each estimate cover a single interval.
        /// </summary>
        private int EstimatePing(HeartBeatData data)
        {
            int estimatedPing = -1;

            if (_stopWatch.IsRunning)
            {
                estimatedPing = (int) (_stopWatch.ElapsedMilliseconds - data.ElapsedTime);
                estimatedPing = Math.Abs(estimatedPing); // If a pulse comes before the beginning of watch, ping is negative value
            }

            _stopWatch.Restart();

            return estimatedPing;
        }

        /// <summary>
        /// Stopping the stopwatch makes the next Listen report -1 for its first heartbeat again.
        /// </summary>
        public void Stop()
        {
            _isRunning = false;

            _udpClient?.Close();
            _subject?.OnCompleted();
            _subscription?.Dispose();

            _stopWatch.Stop();
        }
    }
}
