/*
 * Holds one bool whose reads and writes go through a lock, so the thread that starts a Sniffer and
 * its receive callbacks can share it as a stop flag.
 */
namespace EZEventHandler.Watchers
{
    internal class MultithreadingControlBool
    {
        private readonly object ValueLocker = new object();

        /// <summary>
        /// Defaults to false, which Sniffer treats as keep capturing.
        /// </summary>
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

        internal void SetValue(bool value)
        {
            Value = value;
        }

        internal bool GetValue()
        {
            return Value;
        }
    }
}
