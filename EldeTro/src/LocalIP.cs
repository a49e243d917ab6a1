/*
 * Returns the first address a DNS lookup of the host name gives, which may be IPv6.
 */
using System.Net;

namespace EldeTro
{
    public static class LocalIP
    {        
        public static string Get()
        {
            return Dns.GetHostEntry(Dns.GetHostName()).AddressList[0].ToString();
        }
    }
}
