using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Interval arithmetic on tick counts of <see cref="Environment.TickCount"/>, which wraps
    /// around about every 49.7 days; intervals are measured across the wrap.
    /// </summary>
    /// <remarks>
    /// An interval or timeout of <see cref="Timeout.Infinite"/> never elapses.
    /// </remarks>
    [ComVisible(false)]
    public static class TimePlus
    {
        /// <summary>
        /// Determines whether the interval that started at the given tick count is over now.
        /// </summary>
        public static bool IsIntervalOver(int startTickCount, int interval)
        {
            return IsIntervalOver(startTickCount, interval, Environment.TickCount);
        }

        /// <summary>
        /// Determines whether the interval that started at the given tick count is over at the
        /// given current tick count.
        /// </summary>
        public static bool IsIntervalOver(int startTickCount, int interval, int tickCount)
        {
            if (interval == Timeout.Infinite)
                return false;
            return Elapsed(startTickCount, tickCount) >= (uint)Math.Max(interval, 0);
        }

        /// <summary>
        /// Gives the milliseconds left of a timeout that started at the given tick count, at the
        /// given current tick count: 0 when it has elapsed, <see cref="Timeout.Infinite"/> for an
        /// infinite timeout.
        /// </summary>
        public static int TimeoutSince(int startTickCount, int timeout, int tickCount)
        {
            if (timeout == Timeout.Infinite)
                return Timeout.Infinite;
            uint elapsed = Elapsed(startTickCount, tickCount);
            return (elapsed >= (uint)Math.Max(timeout, 0)) ? 0 : timeout - (int)elapsed;
        }

        private static uint Elapsed(int startTickCount, int tickCount)
        {
            return unchecked((uint)(tickCount - startTickCount));
        }
    }
}
