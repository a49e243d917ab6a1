using System;

namespace EZEventHandler.Watchers.Headers
{
    /// <summary>
    /// UDP header: source port (bytes 0-1), destination port (bytes 2-3), length and checksum; the
    /// payload follows its 8 bytes.
    /// </summary>
    public class UDPHeader
    {
        private const int HeaderLength = 8;

        public UDPHeader(byte[] data, int length)
        {
            SourcePort = ((data[0] << 8) | data[1]).ToString();
            DestinationPort = ((data[2] << 8) | data[3]).ToString();
            Data = new byte[Math.Max(length - HeaderLength, 0)];
            Array.Copy(data, HeaderLength, Data, 0, Data.Length);
        }

        public string SourcePort { get; private set; }
        public string DestinationPort { get; private set; }
        public byte[] Data { get; private set; }
    }
}
