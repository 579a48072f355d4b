using System;
using System.IO;
using System.Reactive.Linq;
using Google.Protobuf;

namespace TalriZo.Network {
    public class NetworkConfigurator
    {
        private readonly ServerConfig _config;

        public NetworkConfigurator(ServerConfig config)
        {
            _config = config ?? throw new ArgumentNullException(nameof(config));
        }

        /// Performs the network handshake. Must be called once a client SHOULD establish
        /// a network connection.
        /// It will write the current server _configuration, then wait for the client to
        /// respond with its own _configuration.
        /// <param name="stream">Open stream this connection goes through</param>
        public IObservable<ClientConfig> GetClientConfig(Stream stream)
        {
            // Deferred so the exchange happens on each subscription, not when this method is
            // called. Both the write and the read block the subscribing thread.
            return Observable.Defer(() =>
            {
                // The server writes first. ParseDelimitedFrom then waits for the client's
                // length-prefixed reply.
                _config.WriteDelimitedTo(stream);

                return Observable.Return(ClientConfig.Parser.ParseDelimitedFrom(stream));
            });
        }
    }
}
