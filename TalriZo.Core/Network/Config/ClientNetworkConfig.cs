/*
 * Immutable pair of a client configuration and the endpoint that AudioStreamer sends audio
 * datagrams to.
 */
using System.Net;

namespace TalriZo.Network.Config {
    public class ClientNetworkConfig {
        public ClientNetworkConfig(ClientConfig config, IPEndPoint clientEndPoint) {
            this.Config = config;
            this.ClientEndPoint = clientEndPoint;
        }

        public ClientConfig Config { get; }
        public IPEndPoint ClientEndPoint { get; }
    }
}
