using System;

namespace EZEventHandler.Watchers.Headers
{
    /// <summary>
    /// TCP header: source port (bytes 0-1), destination port (bytes 2-3), data offset (byte 12,
    /// high 4 bits in 32-bit words); the payload follows the header.
    /// </summary>
    public class TCPHeader
    {
        public TCPHeader(byte[] data, int length)
        {
            SourcePort = ((data[0] << 8) | data[1]).ToString();
            DestinationPort = ((data[2] << 8) | data[3]).ToString();
            int headerLength = Math.Min((data[12] >> 4) * 4, length);
            Data = new byte[length - headerLength];
            Array.Copy(data, headerLength, Data, 0, Data.Length);
        }

        public string SourcePort { get; private set; }
        public string DestinationPort { get; private set; }
        public byte[] Data { get; private set; }
    }
}
