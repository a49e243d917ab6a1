/*
 * A socket paired with a data buffer that holds one zero byte until it is replaced.
 */
using System.Net.Sockets;

namespace EZEventHandler.Watchers
{
    public class CSocketPacket
    {
        public CSocketPacket()
        {
            DataBuffer = new byte[1];
        }

        public byte[] DataBuffer { get; set; }
        public Socket ThisSocket { get; set; }
    }
}
