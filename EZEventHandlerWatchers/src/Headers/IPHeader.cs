using System;

namespace EZEventHandler.Watchers.Headers
{
    /// <summary>
    /// IPv4 header of a captured packet: version and header length (byte 0, low 4 bits in 32-bit
    /// words), total length (bytes 2-3, network order), protocol (byte 9); the payload follows the header.
    /// </summary>
    public class IPHeader
    {
        public IPHeader(byte[] buffer, int received)
        {
            int headerLength = (buffer[0] & 0x0F) * 4;
            int totalLength = Math.Min((buffer[2] << 8) | buffer[3], received);
            MessageLength = (ushort)Math.Max(totalLength - headerLength, 0);
            ProtocolType = Enum.IsDefined(typeof(Protocol), (int)buffer[9]) ? (Protocol)buffer[9] : Protocol.Unknown;
            Data = new byte[MessageLength];
            Array.Copy(buffer, headerLength, Data, 0, MessageLength);
        }

        public Protocol ProtocolType { get; private set; }

        /// <summary>
        /// Bytes after the IP header: total length less header length.
        /// </summary>
        public ushort MessageLength { get; private set; }

        public byte[] Data { get; private set; }
    }
}
