using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
// ReSharper disable UnusedTypeParameter

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// Represents a wrapper over an existing <see cref="IBrowseable"/> object
    /// that restricts its functionality to selected branch nodes.
    /// </summary>
    [ComVisible(false)]
    public partial class RootedBrowseable : RestrictedParentNodeBrowseable
    {
        // For serialization in this class
        [NotNull]
        private readonly object serialize;

        // Backing field for KnownNodes
        [NotNull]
        private readonly HashSet<object> knownNodes;

        /// <summary>
        /// Determines whether the specified node is a known node.
        /// </summary>
        /// <param name="node">The node in question</param>
        /// <returns>true if node is known; false otherwise</returns>
        public bool IsKnownNode([NotNull] object node)
        {
            Contract.Requires<ArgumentNullException>(node != null, "node");

            // The lock guards knownNodes, because a HashSet is not safe for concurrent reads and
            // writes.
            lock (this.serialize)
            {
                var isKnownNode = this.knownNodes.Contains(node);
                return isKnownNode;
            }
        }

        /// <summary>
        /// Browses the branch nodes beneath the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node whose children to browse.</param>
        /// <param name="nodeFilter">The node filter.</param>
        /// <param name="branches">The browsed branch (non-leaf) nodes.</param>
        /// <param name="exceptions">The collection that receives potential exceptions thrown during browsing</param>
        public override void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches,
            out IEnumerable<Exception> exceptions)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");
            
            IEnumerable<object> branchesFromBase;
            // Browsing goes through the base first, so the parent predicate still applies and a
            // rejected parent adds no known nodes.
            base.BrowseBranches(parentNode, nodeFilter, out branchesFromBase, out exceptions);
            // The result is materialized once, so the nodes recorded as known are the same objects
            // the caller receives and the base sequence is not enumerated twice.
            branches = branchesFromBase.ToList();
            lock (this.serialize)
            {
                this.knownNodes.AddRange(branches);
            }
        }

        /// <summary>
        /// Browses the non-branch nodes beneath the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node whose children to browse.</param>
        /// <param name="nodeFilter">The node filter.</param>
        /// <param name="leaves">The browsed leaf (non-branch) nodes.</param>
        /// <param name="exceptions">The collection that receives potential exceptions thrown during browsing</param>
        public override void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves,
            out IEnumerable<Exception> exceptions)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            IEnumerable<object> leavesFromBase;
            base.BrowseLeaves(parentNode, nodeFilter, out leavesFromBase, out exceptions);
            // The leaves are materialized for the same reason as the branches above: the recorded
            // set and the returned set must match.
            leaves = leavesFromBase.ToList();
            lock (this.serialize)
            {
                this.knownNodes.AddRange(leaves);
            }
        }

        /// <summary>
        /// Creates a new node beneath the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="type">The node type, derived from GetAddableBranchTypes.</param>
        /// <param name="name">The node name.</param>
        /// <param name="node">The newly created node object, or <c>null</c> if an error occurred.</param>
        /// <param name="exception">The exception that occurred, or <c>null</c> if no exception occurred.</param>
        public override void CreateNode(object parentNode, Type type, string name, out object node,
            out Exception exception)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");
            Contract.Requires<ArgumentNullException>(type != null, "type");
            Contract.Requires<ArgumentNullException>(name != null, "name");

            // Call the base, e.g. to also check if parentNode passes the predicate.
            base.CreateNode(parentNode, type, name, out node, out exception);
            // A failed creation returns a null node, which must not be added to the known set.
            if (node != null)
            {
                lock (this.serialize)
                {
                    this.knownNodes.Add(node);
                }
            }
        }

        /// <summary>
        /// Gets the addable branch types - the types that can be added as branches to this node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <returns>The enumerable sequence of addable branch types.</returns>
        public override IEnumerable<Type> GetAddableBranchTypes(object parentNode)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            // The parent is recorded before the base call runs, so it stays known even if the base
            // rejects it or throws.
            lock (this.serialize)
            {
                this.knownNodes.Add(parentNode);
            }
            // Call the base, e.g. to also check if parentNode passes the predicate.
            var addableBranchTypes = base.GetAddableBranchTypes(parentNode);
            return addableBranchTypes;
        }

        /// <summary>
        /// Gets the addable leaf types - the types that can be added as leaves to this node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <returns>The enumerable sequence of addable leaf types.</returns>
        public override IEnumerable<Type> GetAddableLeafTypes(object parentNode)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            lock (this.serialize)
            {
                this.knownNodes.Add(parentNode);
            }
            // Call the base, e.g. to also check if parentNode passes the predicate.
            var addableLeafTypes = base.GetAddableLeafTypes(parentNode);
            return addableLeafTypes;
        }

        /// <summary>
        /// Determines whether the specified node is a branch node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="node">The node to test.</param>
        /// <returns><c>true</c> if the specified node is a branch node, <c>false</c> if it is a leaf node.</returns>
        public override bool IsBranch(object parentNode, object node)
        {
            Contract.Requires<ArgumentNullException>(node != null, "node");

            lock (this.serialize)
            {
                // parentNode is not checked here and may be null; when it is, null itself is added
                // to the known set.
                this.knownNodes.Add(parentNode);
                this.knownNodes.Add(node);
            }
            var isBranch = base.IsBranch(parentNode, node);
            return isBranch;
        }

        /// <summary>
        /// Determines whether the specified node is a leaf node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="node">The node to test.</param>
        /// <returns><c>true</c> if the specified node is a leaf node, <c>false</c> if it is a branch node.</returns>
        public override bool IsLeaf(object parentNode, object node)
        {
            Contract.Requires<ArgumentNullException>(node != null, "node");

            lock (this.serialize)
            {
                // The same recording happens as in IsBranch, including a possible null parent.
                this.knownNodes.Add(parentNode);
                this.knownNodes.Add(node);
            }
            var isLeaf = base.IsLeaf(parentNode, node);
            return isLeaf;
        }
    }
}
