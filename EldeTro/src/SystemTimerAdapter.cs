/*
 * Lets a System.Timers.Timer be used through the ITimer interface. The class inherits the timer
 * and implements each ITimer member explicitly by forwarding to the inherited member of the same
 * name, so code written against ITimer drives a real timer.
 */
using System.ComponentModel;
using System.Timers;

namespace EldeTro
{
    public class SystemTimerAdapter : Timer, ITimer
    {
        /// <summary>
        /// Timer name.
        /// </summary>
        public string Name { get; set; }

        public SystemTimerAdapter()
        {

        }

        /// <summary>
        /// The interval is in milliseconds, and the base constructor throws ArgumentException when
        /// it is zero or less.
        /// </summary>
        public SystemTimerAdapter(double interval)
            : base(interval)
        {

        }

        /// <summary>
        /// Handlers added through ITimer go onto the timer's own Elapsed event, so they fire
        /// together with handlers added directly.
        /// </summary>
        event ElapsedEventHandler ITimer.Elapsed
        {
            add
            {
                Elapsed += value;
            }
            remove
            {
                Elapsed -= value;
            }
        }

        bool ITimer.AutoReset
        {
            get
            {
                return AutoReset;
            }
            set
            {
                AutoReset = value;
            }
        }

        bool ITimer.Enabled
        {
            get
            {
                return Enabled;
            }
            set
            {
                Enabled = value;
            }
        }

        double ITimer.Interval
        {
            get
            {
                return Interval;
            }
            set
            {
                Interval = value;
            }
        }

        ISynchronizeInvoke ITimer.SynchronizingObject
        {
            get
            {
                return SynchronizingObject;
            }
            set
            {
                SynchronizingObject = value;
            }
        }

        void ITimer.Close()
        {
            Close();
        }

        /// <summary>
        /// Start and Stop match setting Enabled to true and false.
        /// </summary>
        void ITimer.Start()
        {
            Start();
        }

        void ITimer.Stop()
        {
            Stop();
        }
    }
}
