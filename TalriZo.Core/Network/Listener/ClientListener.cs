/*
 * Waits for one TCP client on the app's main port, runs the config handshake over that
 * connection's stream and emits a ClientNetworkConfig that pairs the client's reply with an
 * address for reaching it. Listen returns a deferred observable, so nothing binds until it is
 * subscribed, and the accept then blocks the subscribing thread until a client connects.
 */
using TalriZo.Config;
using TalriZo.Network.Config;
using System;
using System.Net;
using System.Net.Sockets;
using System.Reactive.Linq;

namespace TalriZo.Network.Listener {
    public class ClientListener : IClientListener
    {
        private readonly IAppConfig _appConfig;
        private TcpListener _listener;
        private TcpClient _client;

        public ClientListener(IAppConfig appConfig)
        {
            _appConfig = appConfig;
        }

        /// <summary>
        /// Each subscription stops the listener before it, then replaces _listener and _client, so
        /// Stop only affects the latest one.
        /// </summary>
        public IObservable<ClientNetworkConfig> Listen(ServerConfig serverConfig)
        {
            if(serverConfig == null)
                throw new ArgumentNullException(nameof(serverConfig));

            return Observable.Defer(() =>
            {
                _listener?.Stop();
                _listener = new TcpListener(IPAddress.Any, _appConfig.MainPort);
                _listener.Server.SetSocketOption(SocketOptionLevel.Socket,
                    SocketOptionName.ReuseAddress, 1);
                _listener.Start();
                _client = _listener.AcceptTcpClient();
                // The one client is accepted, so the port is let go until the next subscription.
                _listener.Stop();
                _client.NoDelay = true;
                // The placeholder 0 only triggers SelectMany, which reads _client after the accept
                // above has set it.
                return Observable.Return(0);
            }).SelectMany(_ =>
            {
                var endPoint = GetClientEndPoint(_client);
                var configurator = new NetworkConfigurator(serverConfig);
                return configurator.GetClientConfig(_client.GetStream()).Select(
                    clientConfig => new ClientNetworkConfig(clientConfig, endPoint)
                );
            });
        }

        private IPEndPoint GetClientEndPoint(TcpClient client)
        {
            // Keeps the client's address but uses MainPort in place of the client's own source
            // port.
            return new IPEndPoint(((IPEndPoint) client.Client.RemoteEndPoint).Address, _appConfig.MainPort);
        }

        public void Stop()
        {
            _listener?.Stop();
            _client?.Close();
        }
    }
}
