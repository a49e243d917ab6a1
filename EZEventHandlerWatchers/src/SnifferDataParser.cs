/*
 * Reads one sniffer configuration node and subscribes to either TCP or UDP packet events from the
 * EventAggregator. Payloads are appended to a byte buffer kept per event Address, which Sniffer
 * sets to the local address it captures on. Complete messages are cut from the front of that
 * buffer: the whole buffer when immediate handling is set, otherwise everything up to and
 * including the earliest configured end marker, or _maxLength bytes once the buffer has reached
 * that size. Each message is wrapped in SnifferData and added to the shared LockedQueue, and the
 * shared AutoResetEvent is set to wake a consumer. SetUp must run before any data arrives, and
 * SetDown ends the subscription.
 */
using DalroLia;
using PrisaZa.EventBasedCommunication;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml;

namespace EZEventHandler.Watchers
{
    public class SnifferDataParser : ISnifferDataParser
    {
        public static readonly Logger LOGGER = Logger.Instance;
        public static readonly string RootName = "EZEventHandler\\SocketSniffer";

        /// <summary>
        /// One growing byte list per address, created on that address's first event and never
        /// removed.
        /// </summary>
        private IDictionary<IPAddress, List<byte>> Buffers { get; set; }
        /// <summary>
        /// Points at the list of the address being parsed; it is reassigned at the start of each
        /// ParseData(string, IPAddress) call.
        /// </summary>
        private List<byte> Buffer { get; set; }

        private EventAggregator EventAggregator = EventAggregator.Instance;
        private Subscription<SnifferTCPData> snifferTCPDataToken;
        private Subscription<SnifferUDPData> snifferUDPDataToken;

        /// <summary>
        /// Shared with the consumer of bufferedActionData and set once after each enqueue.
        /// </summary>
        private readonly AutoResetEvent processActionDataAutoEvent;
        private readonly LockedQueue<SnifferData> bufferedActionData;
        private readonly XmlNode xmlSnifferNode;

        private SnifferType _snifferType;
        private string[] _eofStrings;
        /// <summary>
        /// Stays -1 until LoadFromXml runs.
        /// </summary>
        private int _maxLength = -1;
        private bool _handleImmediately;
        private bool _loopbackAddressEnabled;
        private string _port;
        private string _name;

        public SnifferDataParser(XmlNode xmlNode, AutoResetEvent processActionDataAutoEvent, LockedQueue<SnifferData> bufferedActionData, SnifferType snifferType)
        {
            Buffers = new Dictionary<IPAddress, List<byte>>();
            xmlSnifferNode = xmlNode;
            this.processActionDataAutoEvent = processActionDataAutoEvent;
            this.bufferedActionData = bufferedActionData;
            _snifferType = snifferType;
        }


        /// <summary>
        /// Returns false only when IPPort is missing. A missing Length attribute means 8000, as in
        /// ConfigBuilder; an invalid one makes int.Parse throw here instead.
        /// </summary>
        private bool LoadFromXml()
        {
            // Used only in log sources, where it is appended to RootName.
            _name = xmlSnifferNode.Attributes["Name"]?.Value;

            bool handleImmediately;
            // The attribute name is matched exactly as written. An absent or unparsable value
            // leaves immediate handling off; LoopbackAddressEnabled below works the same way.
            if (bool.TryParse(xmlSnifferNode.Attributes["HandleImmidiately"]?.Value, out handleImmediately))
            {
                _handleImmediately = handleImmediately;
            }

            try
            {
                // A missing attribute (Split on null throws) or a malformed one falls back to CRLF
                // as the only marker.
                _eofStrings = ParseEOFChars(xmlSnifferNode.Attributes["EOFCharacter"]?.Value);
            }
            catch
            {
                _eofStrings = new string[]{ "\r\n" };
            }

            // Parsed before IPPort is read, so an invalid Length throws out of SetUp and no
            // subscription is made.
            _maxLength = int.Parse(xmlSnifferNode.Attributes["Length"]?.Value ?? "8000");

            bool loopbackAddressEnabled;
            if (bool.TryParse(xmlSnifferNode.Attributes["LoopbackAddressEnabled"]?.Value, out loopbackAddressEnabled))
            {
                _loopbackAddressEnabled = loopbackAddressEnabled;
            }
            _port = xmlSnifferNode.Attributes["IPPort"]?.Value;
            if (_port == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Markers are separated by '|'. Inside a marker, text between '&lt;' and '&gt;' is CR, LF,
        /// or a decimal byte value turned into a char; any other text is taken literally. For
        /// example, "&lt;CR&gt;&lt;LF&gt;|END" gives {"\r\n", "END"}, and "&lt;3&gt;" gives the
        /// char with code 3. A nested '&lt;', a stray '&gt;', or a value byte.Parse rejects (such
        /// as 300) throws.
        /// </summary>
        private string[] ParseEOFChars(string xmlEOFChar)
        {
            ArrayList eofList = new ArrayList();

            bool numberMode = false;

            string number = string.Empty;
            string strEOFChar = string.Empty;

            foreach (var marker in xmlEOFChar.Split('|'))
            {
                for (int i = 0; i < marker.Length; i++)
                {
                    char eofChar = marker[i];

                    switch (eofChar)
                    {
                        case '<':
                            if (numberMode)
                            {
                                LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName + _name, "Configuration EOFCharacter format error.");
                                throw new Exception("Parsing error");
                            }
                            numberMode = true;
                            continue;
                        case '>':
                            if (!numberMode)
                            {
                                LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName + _name, "Configuration EOFCharacter format error.");
                                throw new Exception("Parsing error");
                            }
                            numberMode = false;
                            switch (number)
                            {
                                case "CR":
                                    strEOFChar += "\r";
                                    break;
                                case "LF":
                                    strEOFChar += "\n";
                                    break;
                                default:
                                    byte nb = byte.Parse(number);
                                    strEOFChar += ((char)nb).ToString();
                                    break;
                            }
                            number = string.Empty;
                            continue;
                        default:
                            break;
                    }


                    if (numberMode)
                    {
                        number += eofChar.ToString();
                    }
                    else
                    {
                        strEOFChar += eofChar.ToString();
                    }

                }
                // An empty marker, such as one produced by a trailing '|', is added as an empty
                // string; IndexOf later treats its empty byte pattern as no match.
                eofList.Add(strEOFChar);
                strEOFChar = string.Empty;
            }

            // Passing the String type makes ArrayList.ToArray return a string[], so the cast
            // holds.
            return (string[])eofList.ToArray(System.Type.GetType("System.String"));
        }

        /// <summary>
        /// Each parser subscribes to one event type, chosen by its sniffer type; any other
        /// SnifferType value subscribes to nothing.
        /// </summary>
        private void SubscribeForData()
        {
            switch (_snifferType)
            {
                case SnifferType.TCP:
                    snifferTCPDataToken = EventAggregator.Subscribe<SnifferTCPData>((e) => VerifyData(e));
                    break;
                case SnifferType.UDP:
                    snifferUDPDataToken = EventAggregator.Subscribe<SnifferUDPData>((e) => VerifyData(e));
                    break;
            
            }
        }

        private void UnsubscribeFromData()
        {
            snifferTCPDataToken?.Dispose();
            snifferUDPDataToken?.Dispose();
        }

        /// <summary>
        /// When IPPort is missing, the parser logs the problem and stays unsubscribed, so it never
        /// receives data.
        /// </summary>
        public void SetUp()
        {
            bool isSuccesful = LoadFromXml();
            if (isSuccesful)
            {
                SubscribeForData();
            }
            else
            {
                LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName + _name, "Configuration Port not defined.");
            } 
        }

        /// <summary>
        /// Both tokens are null-checked because at most one of them was set, and neither is set if
        /// SetUp failed.
        /// </summary>
        public void SetDown()
        {
            UnsubscribeFromData();
        }

        private void VerifyData(SnifferTCPData snifferTCPData)
        {
            if(snifferTCPData.Address.ToString() != IPAddress.Loopback.ToString() || _loopbackAddressEnabled)
            {
                // The packet's destination port text must equal the IPPort attribute exactly;
                // "502" and "0502" do not match.
                if(snifferTCPData.Port == _port)
                {
                    ParseData(snifferTCPData);
                }
            }
        }

        private void VerifyData(SnifferUDPData snifferUDPData)
        {
            if (snifferUDPData.Address.ToString() != IPAddress.Loopback.ToString() || _loopbackAddressEnabled)
            {
                if (snifferUDPData.Port == _port)
                {
                    ParseData(snifferUDPData);
                }
            }
        }

        private void ParseData(SnifferTCPData snifferTCPData)
        {
            // Appends to the address's existing buffer, or starts a new one holding a copy of the
            // payload.
            if (Buffers.ContainsKey(snifferTCPData.Address))
            {
                Buffers[snifferTCPData.Address].AddRange(snifferTCPData.Data);
            }
            else
            {
                Buffers.Add(new KeyValuePair<IPAddress, List<byte>>(snifferTCPData.Address, snifferTCPData.Data.ToList()));
            }
            // Built from the event's address and destination port; it is used in log lines and as
            // SnifferData.EndPointIp.
            string remoteEndPoint = snifferTCPData.Address.ToString() + ":" + snifferTCPData.Port;

            ParseData(remoteEndPoint, snifferTCPData.Address);
        }

        private void ParseData(SnifferUDPData snifferUDPData)
        {
            if (Buffers.ContainsKey(snifferUDPData.Address))
            {
                Buffers[snifferUDPData.Address].AddRange(snifferUDPData.Data);
            }
            else
            {
                Buffers.Add(new KeyValuePair<IPAddress, List<byte>>(snifferUDPData.Address, snifferUDPData.Data.ToList()));
            }
            string remoteEndPoint = snifferUDPData.Address.ToString() + ":" + snifferUDPData.Port;

            ParseData(remoteEndPoint, snifferUDPData.Address);
        }

        /// <summary>
        /// Extracts every complete message in the buffer; bytes left after the last one wait for
        /// the next packet from the same sender.
        /// </summary>
        private void ParseData(string remoteEndPoint, IPAddress ipAddress)
        {
            Buffer = Buffers[ipAddress];

            long eofIndex = -1;
            byte[] eofBytes = null;
            // Marker search is skipped when the whole buffer is taken at once.
            if (!_handleImmediately && (_eofStrings != null && _eofStrings.Length > 0))
            {
                eofIndex = IndexOf(Buffer, _eofStrings, 0, ref eofBytes);
            }

            if (_handleImmediately || Buffer.Count >= _maxLength || eofIndex >= 0)
            {
                int lenght;
                if (_handleImmediately)
                {
                    lenght = Buffer.Count;
                }
                else if ((eofIndex >= 0) && (eofBytes != null))
                {
                    // The marker is included in the message. For the buffer "AB\r\nC" with the
                    // marker "\r\n", eofIndex is 2 and the length is 4, so "AB\r\n" is queued and
                    // "C" stays.
                    lenght = (int)eofIndex + eofBytes.Length;
                }
                else
                {
                    // Reached only when the buffer has reached _maxLength and holds no marker.
                    // Exactly _maxLength bytes are cut: with 8000 and a buffer of 8500 bytes, 500
                    // bytes stay.
                    string msg = string.Format("Data buffer was overloaded: {0} bytes (client address: {1}).", Buffer.Count, remoteEndPoint);
                    LOGGER.Log(Logger.CODE_DEFAULT_WARNING, msg);
                    lenght = _maxLength;
                }

                byte[] actionData = Buffer.GetRange(0, lenght).ToArray();
                Buffer.RemoveRange(0, lenght);

                // Logs the message both as text decoded with the configured encoding and as hex.
                if (LOGGER.IsDebugLogToFile)
                {
                    string strData = ClassFactoryNamespace.AppConfiguration.Encoding?.GetString(actionData);
                    LOGGER.LogToFile(Logger.CODE_DEFAULT_DEBUG, string.Format("Preparing action data {0} from {1}", strData, remoteEndPoint));
                    LOGGER.LogToFile(Logger.CODE_DEFAULT_DEBUG, string.Format("Preparing action data {0} from {1}", BitConverter.ToString(actionData), remoteEndPoint));
                }

                SnifferData data = new SnifferData()
                {
                    Data = actionData,
                    EndPointIp = remoteEndPoint,
                    Port = _port,
                    XmlNode = xmlSnifferNode
                };
                // Enqueueing before Set ensures a woken consumer finds the item. An AutoResetEvent
                // does not count repeated signals, so one wake-up may find several items queued.
                bufferedActionData.Enqueue(data);
                processActionDataAutoEvent.Set();
                // A further message already in the buffer is cut now, not left for the next packet.
                if (Buffer.Count > 0)
                {
                    ParseData(remoteEndPoint, ipAddress);
                }
            }
        }

        /// <summary>
        /// Search inside buffer for any of the eofStrings given
        /// </summary>
        /// <param name="buffer">Buffer to lookup for eofStrings</param>
        /// <param name="eofList">EOF strings to search for</param>
        /// <param name="startIndex">Starting index inside buffer</param>
        /// <param name="eofBytes">EOF string which exists inside buffer</param>
        private static long IndexOf(List<byte> buffer, IEnumerable<string> eofList, long startIndex, ref byte[] eofBytes)
        {
            // Each marker is encoded with the application's configured encoding. The earliest
            // position wins, and on a tie the marker listed first is kept. With the markers "\n"
            // and "\r\n" on "AB\r\n", "\n" is found at 3 and "\r\n" at 2, so the result is 2 with
            // the bytes of "\r\n".
            long firstMatch = -1;

            foreach (string eof in eofList)
            {
                byte[] eofArray = ClassFactoryNamespace.AppConfiguration.Encoding?.GetBytes(eof);
                var eofIndex = IndexOf(buffer, eofArray, startIndex);
                if (eofIndex >= 0)
                {
                    // Equivalent to taking this match when there is no earlier one or when it
                    // starts sooner.
                    if ((firstMatch != -1 && firstMatch > eofIndex) || firstMatch == -1)
                    {
                        firstMatch = eofIndex;
                        eofBytes = eofArray;
                    }
                }
            }

            return firstMatch;
        }
        
        /// <summary>
        /// Search inside buffer for pattern represented in byte array "bytes"
        /// </summary>
        /// <param name="buffer">Buffer to lookup for pattern</param>
        /// <param name="bytes">Pattern to search</param>
        /// <param name="startIndex">Starting index inside buffer</param>
        /// <returns>Returns first occurance of pattern</returns>
        private static long IndexOf(List<byte> buffer, byte[] bytes, long startIndex)
        {
            if (LOGGER.IsDebugLogToFile)
            {
                LOGGER.LogToFile(Logger.CODE_DEFAULT_DEBUG, string.Format("Matching the following character pattern {0} in {1}", BitConverter.ToString(bytes), BitConverter.ToString(buffer.ToArray())));
            }
            try
            {
                if (bytes == null || bytes.Length == 0)
                {
                    return -1;
                }
                // With startIndex 0, a buffer of zero or one byte returns -1, so a lone one-byte
                // marker waits until more bytes arrive.
                if (startIndex >= buffer.Count - 1)
                {
                    return -1;
                }

                if (buffer.Count >= bytes.Length)
                {
                    int idx;
                    // Finds each occurrence of the pattern's first byte, then compares the full
                    // window that starts there.
                    while ((idx = buffer.IndexOf(bytes[0], (int)startIndex)) >= 0)
                    {
                        // The window would run past the end, and any later candidate would too, so
                        // the search stops.
                        if ((idx + bytes.Length) > buffer.Count)
                        {
                            break;
                        }
                        byte[] data = buffer.GetRange(idx, bytes.Length).ToArray();
                        if (Compare(bytes, data))
                        {
                            return idx;
                        }
                        // Resumes just after this candidate so overlapping occurrences are still
                        // found.
                        startIndex = idx + 1;
                    }
                }
                return -1;
            }
            catch (Exception exception)
            {
                // Any exception is logged and treated as no match.
                LOGGER.Log(Logger.CODE_DEFAULT_ERROR, "Exception:", exception);
            }
            return -1;
        }

        /// <summary>
        /// Compare content of two byte array
        /// </summary>
        /// <param name="bytes1">Array one</param>
        /// <param name="bytes2">Array two</param>
        /// <returns>True if both arrays hold the same bytes</returns>
        private static bool Compare(byte[] bytes1, byte[] bytes2)
        {
            // Counts the matching leading bytes; the arrays are equal only when they have the same
            // length and every byte matched.
            bool eq = false;
            if (bytes1.Length == (bytes2.Length))
            {
                int i = 0;
                while ((i < bytes1.Length) && (bytes1[i] == bytes2[i]))
                {
                    i += 1;
                }
                if (i == bytes2.Length)
                {
                    eq = true;
                }
            }
            return eq;
        }

    }
}
