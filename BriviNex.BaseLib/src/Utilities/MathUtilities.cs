using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Utilities
{
    /// <summary>
    /// Sign functions for the types that <see cref="Math.Sign(long)"/> does not take.
    /// </summary>
    [ComVisible(false)]
    public static class MathUtilities
    {
        /// <summary>
        /// Gives 0 for zero and 1 for a positive value.
        /// </summary>
        public static int Sign(ulong value)
        {
            return (value == 0) ? 0 : 1;
        }

        /// <summary>
        /// Gives 0 for zero and 1 for a positive value.
        /// </summary>
        public static int Sign(UIntPtr value)
        {
            return Sign(value.ToUInt64());
        }

        /// <summary>
        /// Gives -1 for a negative value, 0 for zero and 1 for a positive value.
        /// </summary>
        public static int Sign(IntPtr value)
        {
            return Math.Sign(value.ToInt64());
        }
    }
}
