using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// A tree containing branches and leaves that can be browsed.
    /// </summary>
    /// <remarks>
    /// <para>Thread safety: None.</para>
    /// </remarks>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "OPC is an acronym.")]
    [CLSCompliant(true)]
    public interface IBrowseable
    {
        // Node methods ~~

        /// <summary>
        /// Gets the address space branches.
        /// </summary>
        /// <param name="parentNode">Parent node. Must not be null.</param>
        /// <param name="nodeFilter">Filter to select branch nodes.</param>
        /// <param name="branches">Branches returned.</param>
        /// <param name="exceptions">Exceptions thrown internally but not propagated to the caller.</param>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        void BrowseBranches([NotNull] object parentNode, [CanBeNull] object nodeFilter,
                            [NotNull] out IEnumerable<object> branches,
            [NotNull] out IEnumerable<Exception> exceptions);

        /// <summary>
        /// Gets the address space leaves.
        /// </summary>
        /// <param name="parentNode">Parent node. Must not be null.</param>
        /// <param name="nodeFilter">Filter to select leaf nodes.</param>
        /// <param name="leaves">Leaves returned.</param>
        /// <param name="exceptions">Exceptions thrown internally but not propagated to the caller.</param>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        void BrowseLeaves([NotNull] object parentNode, [CanBeNull] object nodeFilter,
                          [NotNull] out IEnumerable<object> leaves,
            [NotNull] out IEnumerable<Exception> exceptions);

        /// <summary>
        /// Creates a new node.
        /// </summary>
        /// <param name="parentNode">Parent node object. Must not be null.</param>
        /// <param name="type">Node type. Must not be null.</param>
        /// <param name="name">Node name. Must not be null.</param>
        /// <param name="node">Created node returned.</param>
        /// <param name="exception">Exception when creating the node.</param>
        /// <remarks>
        /// Because the node names are not associated with any node name syntax in this interface, the
        /// caller is responsible of passing proper node names.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        void CreateNode([NotNull] object parentNode,
                        [NotNull] Type type, [NotNull] string name,
                        [CanBeNull] out object node, [CanBeNull] out Exception exception);

        /// <summary>
        /// Returns the address space branch types that can be added as child branches in the specified
        /// node.
        /// </summary>
        /// <param name="parentNode">Parent node. Must not be null.</param>
        /// <returns>Addable branch types.</returns>
        [NotNull]
        IEnumerable<Type> GetAddableBranchTypes([NotNull] object parentNode);

        /// <summary>
        /// Returns the address space leaf types that can be added as child leaves in the specified node.
        /// </summary>
        /// <param name="parentNode">Parent node. Must not be null.</param>
        /// <returns>Addable leaf types.</returns>
        [NotNull]
        IEnumerable<Type> GetAddableLeafTypes([NotNull] object parentNode);

        /// <summary>
        /// Tests whether the specified node has child nodes.
        /// </summary>
        /// <param name="parentNode">Parent node to test. Must not be null.</param>
        /// <param name="parentHasChildren">True if the parent node has any child nodes.</param>
        /// <param name="exceptions">Exceptions returned.</param>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        void HasChildren([NotNull] object parentNode, out bool parentHasChildren,
            [NotNull] out IEnumerable<Exception> exceptions);

        /// <summary>
        /// Invalidate metadata about the children of the specified node.
        /// </summary>
        /// <param name="parentNode">Parent node to invalidate. Must not be null.</param>
        void InvalidateCache([NotNull] object parentNode);

        /// <summary>
        /// Tests whether the specified node is compatible with the node type represented by branches in
        /// this namespace in general.
        /// </summary>
        /// <param name="parentNode">Parent node. May be null.</param>
        /// <param name="node">Node to test. Must not be null.</param>
        /// <returns>True, if the specified node is compatible with the node type represented by branches
        ///  in this namespace in general.</returns>
        bool IsBranch([CanBeNull] object parentNode, [NotNull] object node);

        /// <summary>
        /// Tests whether the specified node is compatible with the node type represented by leaves in this namespace
        /// in general.
        /// </summary>
        /// <param name="parentNode">Parent node. May be null.</param>
        /// <param name="node">Node to test. Must not be null.</param>
        /// <returns>True if the node is compatible with the node type represented by leaves in this namespace.</returns>
        bool IsLeaf([CanBeNull] object parentNode, [NotNull] object node);

        /// <summary>
        /// Tests whether the specified node is selectable in its parent node.
        /// </summary>
        /// <param name="parentNode">Parent node. May be null.</param>
        /// <param name="node">Node to test. Must not be null.</param>
        /// <returns>True, if the node is selectable.</returns>
        bool IsSelectable([CanBeNull] object parentNode, [NotNull] object node);

        /// <summary>
        /// Tests whether two specified nodes represent the same address space node.
        /// </summary>
        /// <param name="parentNode">Parent node of both nodes. May be null.</param>
        /// <param name="nodeA">First node to compare. Must not be null.</param>
        /// <param name="nodeB">Second node to compare. Must not be null.</param>
        /// <returns>True, if the two nodes represent the same address space node.</returns>
        /// <remarks>
        /// Note that when node identities are used (compare <see cref="INodeIdentification"/> interface), this could be determined
        /// by their equality, but generally that is not always the desired behavior, e.g. when the node name
        /// syntax itself allows to specify more different node identifiers but mean the same object in
        /// the address space.
        /// </remarks>
        bool MatchNode([CanBeNull] object parentNode, [NotNull] object nodeA, [NotNull] object nodeB);
    }
}
