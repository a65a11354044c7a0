using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ObjectSpace
{
    /// <summary>
    /// Implements a back-end of a node (a base unit of the tree in an object space).
    /// </summary>
    [CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface INodeBackEnd : IDisposable
    {
        /// <summary>
        /// Gets the name of the node. (Read-only.)
        /// </summary>
        /// <remarks>
        /// <para>
        /// Nodes are identified within their parent node by the name.
        /// </para>
        /// </remarks>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        string Name { get; }
    }
}
