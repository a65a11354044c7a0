using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Data;
// ReSharper disable UnusedTypeParameter

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// Represents a wrapper over an existing <see cref="IBrowseable"/> object
    /// that transforms or wraps nodes provided by the base using an instance of <see cref="IObjectTransformer"/>.
    /// </summary>
    [ComVisible(false)]
    public class ObjectTransformerBrowseable : DelegatingBrowseable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectTransformerBrowseable"/> class.
        /// </summary>
        /// <param name="baseBrowseable">The base browseable.</param>
        /// <param name="objectTransformer">The object transformer.</param>
        public ObjectTransformerBrowseable([NotNull] IBrowseable baseBrowseable, [NotNull] IObjectTransformer objectTransformer)
            : base(baseBrowseable)
        {
            Contract.Requires<ArgumentNullException>(baseBrowseable != null, "baseBrowseable");
            Contract.Requires<ArgumentNullException>(objectTransformer != null, "objectTransformer");

            ObjectTransformer = objectTransformer;
        }

        /// <summary>
        /// Gets the object transformer.
        /// </summary>
        [NotNull]
        public IObjectTransformer ObjectTransformer
        {
            get;
            private set;
        }

        /// <summary>
        /// Browses the branch (non-leaf) nodes beneath the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node whose children to browse.</param>
        /// <param name="nodeFilter">The node filter.</param>
        /// <param name="branches">The browsed branch (non-leaf) nodes.</param>
        /// <param name="exceptions">The collection that receives potential exceptions thrown during browsing,
        /// or <c>null</c>.</param>
        public override void BrowseBranches(object parentNode, object nodeFilter,
            out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            IEnumerable<object> branchesFromBase;
            // Each parent is transformed into the base's representation before it is passed on,
            // and each result is transformed back. Both directions of the transformer must be
            // inverses for nodes to round-trip.
            base.BrowseBranches(ObjectTransformer.TransformObject(parentNode), nodeFilter, out branchesFromBase, out exceptions);
            // The Select is lazy, so TransformBackObject runs only when the caller enumerates the
            // result, and it runs again on every enumeration.
            branches = branchesFromBase.Select(ObjectTransformer.TransformBackObject);
        }

        /// <summary>
        /// Browses the leaf (non-branch) nodes beneath the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node whose children to browse.</param>
        /// <param name="nodeFilter">The node filter.</param>
        /// <param name="leaves">The browsed leaf (non-branch) nodes.</param>
        /// <param name="exceptions">The collection that receives potential exceptions thrown during browsing,
        /// or <c>null</c>.</param>
        public override void BrowseLeaves(object parentNode, object nodeFilter,
            out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            IEnumerable<object> leavesFromBase;
            // Leaves are mapped the same way as branches, and they are also transformed back
            // lazily.
            base.BrowseLeaves(ObjectTransformer.TransformObject(parentNode), nodeFilter, out leavesFromBase, out exceptions);
            leaves = leavesFromBase.Select(ObjectTransformer.TransformBackObject);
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

            object nodeFromBase;
            // The type is transformed toward the base as well, since the addable types handed to
            // callers were transformed back.
            base.CreateNode(ObjectTransformer.TransformObject(parentNode), ObjectTransformer.TransformType(type), name, out nodeFromBase, out exception);
            // A null node from the base means creation failed, so it is passed through as null
            // instead of being given to the transformer.
            if (nodeFromBase == null)
                node = null;
            else
                node = ObjectTransformer.TransformBackObject(nodeFromBase);
        }

        /// <summary>
        /// Gets the addable branch types - the types that can be added as branches to this node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <returns>The enumerable sequence of addable branch types.</returns>
        [NotNull]
        public override IEnumerable<Type> GetAddableBranchTypes(object parentNode)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            // Addable types are mapped back into the caller's representation so they can be passed
            // to CreateNode again.
            IEnumerable<Type> addableBranchTypes = base.GetAddableBranchTypes(ObjectTransformer.TransformObject(parentNode)).Select(ObjectTransformer.TransformBackType);
            return addableBranchTypes;
        }

        /// <summary>
        /// Gets the addable leaf types - the types that can be added as leaves to this node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <returns>The enumerable sequence of addable leaf types.</returns>
        [NotNull]
        public override IEnumerable<Type> GetAddableLeafTypes(object parentNode)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            IEnumerable<Type> addableLeafTypes = base.GetAddableLeafTypes(ObjectTransformer.TransformObject(parentNode)).Select(ObjectTransformer.TransformBackType);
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
        public override void HasChildren(object parentNode, out bool parentHasChildren,
            out IEnumerable<Exception> exceptions)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            // HasChildren returns no nodes, so only the parent needs to be transformed.
            base.HasChildren(ObjectTransformer.TransformObject(parentNode), out parentHasChildren, out exceptions);
        }

        /// <summary>
        /// Invalidates the cache of children of the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node whose children to invalidate.</param>
        public override void InvalidateCache(object parentNode)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            base.InvalidateCache(ObjectTransformer.TransformObject(parentNode));
        }

        /// <summary>
        /// Determines whether the specified node is a branch node.
        /// </summary>
        /// <param name="parentNode">The parent node. Can be <c>null</c> if this is not known.</param>
        /// <param name="node">The node to test.</param>
        /// <returns><c>true</c> if the specified node is a branch node, <c>false</c> if it is a leaf node.</returns>
        public override bool IsBranch(object parentNode, object node)
        {
            Contract.Requires<ArgumentNullException>(node != null, "node");

            // A null parent means "unknown" and is passed through unchanged rather than given to
            // the transformer.
            var isBranch = base.IsBranch(parentNode != null ? ObjectTransformer.TransformObject(parentNode) : null, ObjectTransformer.TransformObject(node));
            return isBranch;
        }

        /// <summary>
        /// Determines whether the specified node is a leaf node.
        /// </summary>
        /// <param name="parentNode">The parent node. Can be <c>null</c> if this is not known.</param>
        /// <param name="node">The node to test.</param>
        /// <returns><c>true</c> if the specified node is a leaf node, <c>false</c> if it is a branch node.</returns>
        public override bool IsLeaf(object parentNode, object node)
        {
            Contract.Requires<ArgumentNullException>(node != null, "node");

            var isLeaf = base.IsLeaf(parentNode != null ? ObjectTransformer.TransformObject(parentNode) : null, ObjectTransformer.TransformObject(node));
            return isLeaf;
        }

        /// <summary>
        /// Tests if the specified node should be selectable (accepted).
        /// </summary>
        /// <param name="parentNode">The parent node the given node is child of. Can be <c>null</c> if this is not known.</param>
        /// <param name="node">The node in question.</param>
        /// <returns><c>true</c> if the specified node is considered selectable (e.g. may be double-clicked); <c>false</c> otherwise.</returns>
        public override bool IsSelectable(object parentNode, object node)
        {
            Contract.Requires<ArgumentNullException>(node != null, "node");

            var isSelectable = base.IsSelectable(parentNode != null ? ObjectTransformer.TransformObject(parentNode) : null, ObjectTransformer.TransformObject(node));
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
        public override bool MatchNode(object parentNode, object nodeA, object nodeB)
        {
            Contract.Requires<ArgumentNullException>(nodeA != null, "nodeA");
            Contract.Requires<ArgumentNullException>(nodeB != null, "nodeB");

            // The parent and both nodes are transformed, so matching happens in the base's
            // representation.
            var result = base.MatchNode(parentNode != null ? ObjectTransformer.TransformObject(parentNode) : null, ObjectTransformer.TransformObject(nodeA), ObjectTransformer.TransformObject(nodeB));
            return result;
        }
    }
}
