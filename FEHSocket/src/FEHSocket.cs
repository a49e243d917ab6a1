/*
 * Forwards a byte buffer to a TCP endpoint described by an XML element. The constructor only
 * stores the element. Each Process call re-reads the enabled flags, address and port from it, then
 * connects, writes the whole buffer once and closes. Errors are logged and rethrown to the caller.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using ClassFactoryNamespace;
using EldeTro;
using EZEventHandler.Handlers;
// ReSharper disable CheckNamespace


namespace FEHSocket
{
    [ClassNameAttribute("Socket")]
    public class FEHSocket : ISEHAction
    {
        private XmlNode _baseXmlElement;

        public string IP { get; private set; }
        public string Port { get; private set; }
        private bool enabled = true;

        public FEHSocket(XmlNode baseXmlElement)
        {
            _baseXmlElement = baseXmlElement;
        }

        void LoadFromXml()
        {
            // Either spelling disables forwarding when present with any value other than "true"
            // (case-insensitive). Absence leaves the flag as it was, so once false it stays false
            // for later calls.
            if (_baseXmlElement.Attributes["enabled"] != null && _baseXmlElement.Attributes["enabled"].Value.ToLower() != "true")
            {
                enabled = false;
            }
            if (_baseXmlElement.Attributes["Enabled"] != null && _baseXmlElement.Attributes["Enabled"].Value.ToLower() != "true")
            {
                enabled = false;
            }
            // A missing AddressIP or IPPort attribute throws here, outside Process's try block, so
            // that failure is not logged.
            IP = _baseXmlElement.Attributes["AddressIP"].Value;
            Port = _baseXmlElement.Attributes["IPPort"].Value;
        }

        public void Process(byte[] bytes, string endPointIp, string listeningPort)
        {
            LoadFromXml();
            try
            {
                if (enabled)
                {
                    using (TcpClient tcp = new TcpClient())
                    {
                        // IP must be a literal address; Port text that is not an integer makes
                        // int.Parse throw.
                        tcp.Connect(new IPEndPoint(IPAddress.Parse(IP), int.Parse(Port)));
                        var networkStream = tcp.GetStream();
                        networkStream.Write(bytes, 0, bytes.Length);

                        // If Connect or Write throws, disposing the client closes the stream and socket.
                        networkStream.Close();
                        tcp.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                EldeTro.Logging.LogError(this, ex);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }


        }
    }
}
