/*
 * Mirrors System.Timers.Timer, where Elapsed is raised each Interval milliseconds while Enabled,
 * only once when AutoReset is false, and on SynchronizingObject's thread when one is set.
 */
using System.ComponentModel;
using System.Timers;

namespace EldeTro
{
    /// <summary>
    /// The members of System.Timers.Timer that SystemTimerAdapter exposes.
    /// </summary>
    public interface ITimer
    {
        event ElapsedEventHandler Elapsed;

        bool AutoReset { get; set; }
        bool Enabled { get; set; }
        double Interval { get; set; }
        ISynchronizeInvoke SynchronizingObject { get; set; }

        void Close();
        void Start();
        void Stop();
    }
}
