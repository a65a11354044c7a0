using System.Runtime.InteropServices;
using System.Threading;

namespace BriviNex.BaseLib.Threading.Utilities
{
    /// <summary>
    /// Checks of timeout values in milliseconds.
    /// </summary>
    [ComVisible(false)]
    public static class TimeoutUtilities
    {
        /// <summary>
        /// Determines whether the value is <see cref="Timeout.Infinite"/> or a positive number of milliseconds.
        /// </summary>
        public static bool IsNonzeroTimeout(int millisecondsTimeout)
        {
            return (millisecondsTimeout == Timeout.Infinite) || (millisecondsTimeout > 0);
        }

        /// <summary>
        /// Determines whether the value is <see cref="Timeout.Infinite"/> or a non-negative number of milliseconds.
        /// </summary>
        public static bool IsValidTimeout(int millisecondsTimeout)
        {
            return (millisecondsTimeout == Timeout.Infinite) || (millisecondsTimeout >= 0);
        }
    }
}
