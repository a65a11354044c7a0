using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Composition
{
    /// <summary>
    /// Composes several implementations of an interface into one object that implements the same interface.
    /// </summary>
    [ComVisible(false)]
    public interface IInterfaceCompositor
    {
        /// <summary>
        /// Gets a value indicating whether the compositor holds no implementations.
        /// </summary>
        bool IsEmpty { get; }

        /// <summary>
        /// Adds an implementation of the interface.
        /// </summary>
        void Add([NotNull] object @interface);

        /// <summary>
        /// Removes an implementation of the interface.
        /// </summary>
        /// <returns>True if the implementation was there and has been removed.</returns>
        bool Remove([NotNull] object @interface);
    }
}
