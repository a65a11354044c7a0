using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Diagnostics
{
    /// <summary>
    /// A moment given as a period, in milliseconds, after a tick count of <see cref="Environment.TickCount"/>.
    /// </summary>
    /// <remarks>
    /// Moments compare by the time they fall due; the tick count wraps around, so moments are
    /// comparable while they are less than about 24.8 days apart.
    /// </remarks>
    [ComVisible(false)]
    public class TickCountWithPeriod : IComparable<TickCountWithPeriod>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TickCountWithPeriod"/> class.
        /// </summary>
        public TickCountWithPeriod(int tickCount, int period)
        {
            TickCount = tickCount;
            Period = period;
        }

        /// <summary>
        /// Gets the milliseconds from <see cref="TickCount"/> until the moment.
        /// </summary>
        public int Period { get; private set; }

        /// <summary>
        /// Gets the tick count that the period is measured from.
        /// </summary>
        public int TickCount { get; private set; }

        /// <summary>
        /// Compares the moments by the time they fall due.
        /// </summary>
        public int CompareTo(TickCountWithPeriod other)
        {
            if (other == null)
                return 1;
            return Math.Sign(unchecked((TickCount + Period) - (other.TickCount + other.Period)));
        }

        /// <summary>
        /// Gives the milliseconds from the given tick count until the moment; zero or less when it is due.
        /// </summary>
        public int GetRecalculatedPeriod(int tickCount)
        {
            return unchecked(Period - (tickCount - TickCount));
        }

        /// <summary>
        /// Measures the period from the given tick count from now on; the moment stays the same.
        /// </summary>
        public void Recalculate(int tickCount)
        {
            Period = GetRecalculatedPeriod(tickCount);
            TickCount = tickCount;
        }
    }
}
