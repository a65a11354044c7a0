using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Composition
{
    /// <summary>
    /// Creates interface compositors.
    /// </summary>
    [ComVisible(false)]
    public interface IInterfaceCompositorFactory
    {
        /// <summary>
        /// Creates a compositor for the given interface type.
        /// </summary>
        /// <returns>The compositor, or null if the interface cannot be composed.</returns>
        [CanBeNull]
        IInterfaceCompositor Create([NotNull] Type interfaceType);
    }
}
