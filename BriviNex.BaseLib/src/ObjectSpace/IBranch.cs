using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ObjectSpace
{
    /// <summary>
    /// Represents a branch, a node that can contain child nodes.
    /// </summary>
    [CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IBranch
    {
        /// <summary>
        /// Gets the collection of nodes that this branch contains.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Use this collection to enumerate or otherwise access the child nodes of this node, if any.
        /// </para>
        /// </remarks>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        NodeCollection Nodes { get; }
    }
}
