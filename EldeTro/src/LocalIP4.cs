/*
 * Returns the host's first IPv4 address, or an empty string when there is none.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace EldeTro
{
    public static class LocalIP4
    {
        public static string Get()
        {
            string localIp = string.Empty;

            // Families are compared by enum name; both are named InterNetwork, so only IPv4
            // addresses pass.
            foreach (IPAddress hostAddress in Dns.GetHostAddresses(Dns.GetHostName())
                                                 .Where(hostAddress => hostAddress.AddressFamily.ToString() ==
                                                                       ProtocolFamily.InterNetwork.ToString()))
            {
                localIp = hostAddress.ToString();
                break;
            }
            return localIp;
        }

    }
}
