using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Collections.Generic.Utilities
{
    /// <summary>
    /// Utilities that create enumerables.
    /// </summary>
    [ComVisible(false)]
    public static class EnumerableUtilities
    {
        /// <summary>
        /// Gives a sequence of the one element.
        /// </summary>
        [NotNull]
        public static IEnumerable<T> One<T>(T element)
        {
            return new[] { element };
        }
    }
}
