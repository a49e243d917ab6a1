namespace EZEventHandler.Handlers
{
    /// <summary>
    /// Contract for handlers of raw frames from sockets, sniffers and serial ports; callers start
    /// it and do not wait for an end event.
    /// </summary>
    public interface ISEHAction
    {
        void Process(byte[] bytes, string endPointIp, string listeningPort);
    }
}
