/*
 * Polling helpers that block the calling thread until a ref variable, changed elsewhere, reaches a
 * target state or the time budget runs out.
 */
using System.Threading;

namespace EldeTro.Utils
{
    public class WaitFor
    {
        public static void ConcreteIntValue(ref int value, int expectedValue, int maxWaitInMiliseconds)
        {
            // Checks every 50 ms and returns silently on timeout, so callers must recheck the
            // value; a budget of 120 gives three sleeps (120, 70, 20), about 150 ms, and zero
            // returns at once.
            while (value != expectedValue && maxWaitInMiliseconds > 0)
            {
                Thread.Sleep(50);
                maxWaitInMiliseconds -= 50;
            }
        }

        public static void False(ref bool value, int maxWaitInMiliseconds)
        {
            while (value && maxWaitInMiliseconds > 0)
            {
                Thread.Sleep(50);
                maxWaitInMiliseconds -= 50;
            }
        }

        public static void NotNull(ref object value, int maxWaitInMiliseconds)
        {
            while (value == null && maxWaitInMiliseconds > 0)
            {
                Thread.Sleep(50);
                maxWaitInMiliseconds -= 50;
            }
        }

        public static void True(ref bool value, int maxWaitInMiliseconds)
        {
            while (!value && maxWaitInMiliseconds > 0)
            {
                Thread.Sleep(50);
                maxWaitInMiliseconds -= 50;
            }
        }
    }
}
