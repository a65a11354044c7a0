using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Collections.Generic
{
    /// <summary>
    /// Compares objects by reference, ignoring any overridden equality.
    /// </summary>
    [ComVisible(false)]
    public sealed class ReferenceEqualityComparer<T> : IEqualityComparer<T> where T : class
    {
        private ReferenceEqualityComparer()
        {
        }

        /// <summary>
        /// Gets the single instance of the comparer.
        /// </summary>
        [NotNull]
        public static ReferenceEqualityComparer<T> Instance { get; } = new ReferenceEqualityComparer<T>();

        /// <summary>
        /// Determines whether both arguments are the same object.
        /// </summary>
        public bool Equals(T x, T y)
        {
            return ReferenceEquals(x, y);
        }

        /// <summary>
        /// Gives the hash code that the runtime assigns to the object itself.
        /// </summary>
        public int GetHashCode(T obj)
        {
            return RuntimeHelpers.GetHashCode(obj);
        }
    }
}
