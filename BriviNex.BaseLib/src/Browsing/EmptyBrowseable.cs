using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;
// ReSharper disable UnusedTypeParameter

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// Represents a browseable object that is empty - does not return any nodes in a browsing operation.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version="
        + "5.35.442.1" + ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class EmptyBrowseable : IBrowseable
    {
        /// <summary>
        /// Browses the branch (non-leaf) nodes beneath the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node whose children to browse.</param>
        /// <param name="nodeFilter">The node filter.</param>
        /// <param name="branches">The browsed branch (non-leaf) nodes.</param>
        /// <param name="exceptions">The collection that receives potential exceptions thrown during browsing,
        /// or <c>null</c>.</param>
        public void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches,
            out IEnumerable<Exception> exceptions)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            // Sequences come back empty, never null, so wrappers that call ToList or Select on
            // them keep working.
            branches = Enumerable.Empty<object>();
            exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>
        /// Browses the leaf (non-branch) nodes beneath the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node whose children to browse.</param>
        /// <param name="nodeFilter">The node filter.</param>
        /// <param name="leaves">The browsed leaf (non-branch) nodes.</param>
        /// <param name="exceptions">The collection that receives potential exceptions thrown during browsing,
        /// or <c>null</c>.</param>
        public void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves,
            out IEnumerable<Exception> exceptions)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            leaves = Enumerable.Empty<object>();
            exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>
        /// Creates a new node beneath the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="type">The node type, derived from GetAddableBranchTypes.</param>
        /// <param name="name">The node name.</param>
        /// <param name="node">The newly created node object, or <c>null</c> if an error occurred.</param>
        /// <param name="exception">The exception that occurred, or <c>null</c> if no exception occurred.</param>
        public void CreateNode(object parentNode, Type type, string name, out object node,
            out Exception exception)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");
            Contract.Requires<ArgumentNullException>(type != null, "type");
            Contract.Requires<ArgumentNullException>(name != null, "name");

            node = null;
            // Creation always fails here: the node is null and the error is reported through the
            // out parameter rather than thrown.
            exception = new NotImplementedException();
        }

        /// <summary>
        /// Gets the addable branch types - the types that can be added as branches to this node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <returns>The enumerable sequence of addable branch types.</returns>
        [NotNull]
        public IEnumerable<Type> GetAddableBranchTypes(object parentNode)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            // An empty sequence offers nothing to add, which is consistent with CreateNode always
            // failing.
            IEnumerable<Type> addableBranchTypes = Enumerable.Empty<Type>();
            return addableBranchTypes;
        }

        /// <summary>
        /// Gets the addable leaf types - the types that can be added as leaves to this node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <returns>The enumerable sequence of addable leaf types.</returns>
        [NotNull]
        public IEnumerable<Type> GetAddableLeafTypes(object parentNode)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            IEnumerable<Type> addableLeafTypes = Enumerable.Empty<Type>();
            return addableLeafTypes;
        }

        /// <summary>
        /// Determines whether the specified node has any children (branches and/or leaves).
        /// It should not fully browse the parent node if it is indeterminate.
        /// </summary>
        /// <param name="parentNode">The parent node whose children to determine.</param>
        /// <param name="parentHasChildren"><c>true</c> if the node has any children, <c>false</c> if it does not have children or if it is indeterminate.</param>
        /// <param name="exceptions">The collection that receives potential exceptions thrown during browsing,
        /// or <c>null</c>.</param>
        public void HasChildren(object parentNode, out bool parentHasChildren, out IEnumerable<Exception> exceptions)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            // false also covers the indeterminate case, so no expand marker is shown.
            parentHasChildren = false;
            exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>
        /// Invalidates the cache of children of the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node whose children to invalidate.</param>
        public void InvalidateCache(object parentNode)
        {
            // This is intentionally empty, since there is no cache to clear.
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");
        }

        /// <summary>
        /// Determines whether the specified node is a branch node.
        /// </summary>
        /// <param name="parentNode">The parent node. Can be <c>null</c> if this is not known.</param>
        /// <param name="node">The node to test.</param>
        /// <returns><c>true</c> if the specified node is a branch node, <c>false</c> if it is a leaf node.</returns>
        public bool IsBranch(object parentNode, object node)
        {
            Contract.Requires<ArgumentNullException>(node != null, "node");

            // IsBranch and IsLeaf both return true for any node, so callers cannot use one as the
            // negation of the other here.
            var isBranch = true;
            return isBranch;
        }

        /// <summary>
        /// Determines whether the specified node is a leaf node.
        /// </summary>
        /// <param name="parentNode">The parent node. Can be <c>null</c> if this is not known.</param>
        /// <param name="node">The node to test.</param>
        /// <returns><c>true</c> if the specified node is a leaf node, <c>false</c> if it is a branch node.</returns>
        public bool IsLeaf(object parentNode, object node)
        {
            Contract.Requires<ArgumentNullException>(node != null, "node");

            var isLeaf = true;
            return isLeaf;
        }

        /// <summary>
        /// Tests if the specified node should be selectable (accepted).
        /// </summary>
        /// <param name="parentNode">The parent node the given node is child of. Can be <c>null</c> if this is not known.</param>
        /// <param name="node">The node in question.</param>
        /// <returns><c>true</c> if the specified node is considered selectable (e.g. may be double-clicked); <c>false</c> otherwise.</returns>
        public bool IsSelectable(object parentNode, object node)
        {
            Contract.Requires<ArgumentNullException>(node != null, "node");

            // Nothing is ever selectable, so an empty source cannot produce a selection.
            var isSelectable = false;
            return isSelectable;
        }

        /// <summary>
        /// Tests if the specified two nodes are considered matched.
        /// </summary>
        /// <param name="parentNode">The parent node the given nodes are child of. Can be <c>null</c> if this is not known.</param>
        /// <param name="nodeA">The first node to match.</param>
        /// <param name="nodeB">The second node to match.</param>
        /// <returns>
        ///   <c>true</c> if the specified two nodes are considered matched; <c>false</c> otherwise.
        /// </returns>
        public bool MatchNode(object parentNode, object nodeA, object nodeB)
        {
            Contract.Requires<ArgumentNullException>(nodeA != null, "nodeA");
            Contract.Requires<ArgumentNullException>(nodeB != null, "nodeB");

            // Matching falls back to plain object equality, which honours any override of Equals
            // on the node types.
            var result = object.Equals(nodeA, nodeB);
            return result;
        }


    }
}
