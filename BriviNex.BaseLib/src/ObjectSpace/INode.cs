using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ObjectSpace
{
    /// <summary>
    /// Represents a node (a base unit of the tree).
    /// </summary>
    [CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface INode
    {
        /// <summary>
        /// Gets a string that can be used in a declaration of a programming language variable bound to this node.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        string DeclarationString { get; }

        /// <summary>
        /// Gets a Boolean value that determines whether this object represents a branch node.
        /// </summary>
        bool IsBranch { get; }

        /// <summary>
        /// Gets a Boolean value that determines whether this object represents a leaf node.
        /// </summary>
        bool IsLeaf { get; }

        /// <summary>
        /// Gets a Boolean value that determines whether this object represents a root node.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Root node is a node with empty <see cref="Name" /> that behaves in every way as branch.
        /// </para>
        /// </remarks>
        bool IsRoot { get; }

        /// <summary>
        /// Gets the name of this node. (Read-only.)
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        string Name { get; }
    }
}
