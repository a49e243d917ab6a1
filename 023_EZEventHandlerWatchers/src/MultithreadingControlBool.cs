namespace EZEventHandler.Watchers
{
    /// <summary>
    /// Holds a flag that the sniffer callback checks on another thread; each read and write takes
    /// the lock.
    /// </summary>
    internal class MultithreadingControlBool
    {
        private readonly object ValueLocker = new object();

        internal void SetValue(bool value)
        {
            Value = value;
        }

        internal bool GetValue()
        {
            return Value;
        }

        private bool _value;

        private bool Value
        {
            get
            {
                lock (ValueLocker)
                {
                    return _value;
                }
            }
            set
            {
                lock (ValueLocker)
                {
                    _value = value;
                }
            }
        }
    }
}
