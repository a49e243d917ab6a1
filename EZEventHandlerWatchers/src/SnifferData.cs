/*
 * One complete message queued by SnifferDataParser, with its "address:port" text, configured port
 * and configuration node.
 */
using System.Xml;

namespace EZEventHandler.Watchers
{
    public class SnifferData
    {
        public byte[] Data { get; set; }
        public string EndPointIp { get; set; }
        public string Port { get; set; }
        public XmlNode XmlNode { get; set; }
    }
}
