/*
 * Lists, as strings, the IPv4 addresses of interfaces that are up and have at least one gateway;
 * GetLocalIpAddress returns the first of them, or an empty string when none match. The LINQ query
 * is lazy and runs again on each enumeration.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;

namespace TalriZo.Network {
    public class NetworkInfoProvider
    {
        public IEnumerable<string> GetLocalIpAddresses()
        {
            return System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()
                .Where(t=>t.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up)
                .Where(t=>t.GetIPProperties().GatewayAddresses.Count > 0)
                .SelectMany(t => t.GetIPProperties().UnicastAddresses)
                .Where(t => t.Address.AddressFamily == AddressFamily.InterNetwork)
                .Select(t => t.Address.ToString());
        }

        public string GetLocalIpAddress()
        {
            return GetLocalIpAddresses().FirstOrDefault() ?? string.Empty;
        }
    }
}
