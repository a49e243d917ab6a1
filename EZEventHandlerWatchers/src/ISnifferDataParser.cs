namespace EZEventHandler.Watchers
{
    /// <summary>
    /// Cuts the sniffed data of one configured port into frames: SetUp subscribes, SetDown unsubscribes.
    /// </summary>
    public interface ISnifferDataParser
    {
        void SetUp();
        void SetDown();
    }
}
