namespace EZEventHandler.Watchers
{
    /// <summary>
    /// A watcher made from one configuration entry: SetUp starts watching, SetDown stops it.
    /// </summary>
    public interface IEventWatcher
    {
        string Name { get; }

        /// <summary>
        /// Seconds between alive notices in the log.
        /// </summary>
        int AliveInterval { get; set; }

        void SetUp();
        void SetDown();
    }
}
