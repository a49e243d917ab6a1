/*
 * One captured frame of bytes and the address:port string it was tagged with.
 */
namespace EZEventHandler.Watchers
{
    public class ActionData
    {
        public byte[] Data { get; set; }
        public string EndPointIp { get; set; }
    }
}
