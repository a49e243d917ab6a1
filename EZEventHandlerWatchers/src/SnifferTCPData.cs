/*
 * Event that Sniffer publishes for each TCP packet to a watched port, holding the trimmed payload,
 * the local address captured on, and the destination port as text.
 */
using PrisaZa.EventBasedCommunication;
using System.Net;

namespace EZEventHandler.Watchers
{
    public class SnifferTCPData : IEventAggregatorItem
    {
        public byte[] Data { get; private set; }
        public IPAddress Address { get; private set; }
        public string Port { get; private set; }

        public SnifferTCPData(byte[] data, IPAddress address, string port)
        {
            Data = data;
            Address = address;
            Port = port;
        }
    }
}
