using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
// ReSharper disable UnusedTypeParameter

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// Represents a wrapper over an existing <see cref="IBrowseable"/> object
    /// that restricts its functionality to selected branch nodes.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    public class RestrictedParentNodeBrowseable : DelegatingBrowseable
    {
        // Backing field for ParentNodePredicate
        // ReSharper disable once InconsistentNaming
        private Func<object, bool> parentNodePredicate;

        /// <summary>
        /// Initializes a new instance of the <see cref="RestrictedParentNodeBrowseable"/> class.
        /// </summary>
        /// <param name="baseBrowseable">The base browseable.</param>
        /// <param name="parentNodePredicate">The predicate that tests if a specific node is accepted as a parent node
        /// from which restricted browsing is enabled.</param>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public RestrictedParentNodeBrowseable([NotNull] IBrowseable baseBrowseable,
            [NotNull] Func<object, bool> parentNodePredicate)
            : base(baseBrowseable)
        {
            Contract.Requires<ArgumentNullException>(baseBrowseable != null, "baseBrowseable");
            Contract.Requires<ArgumentNullException>(parentNodePredicate != null, "parentNodePredicate");

            // The setter rejects null, so every browse, invalidate and selectable check below can
            // call the predicate without a null test.
            this.ParentNodePredicate = parentNodePredicate;
        }

        /// <summary>
        /// Gets or sets a predicate that determines if a specific node is a parent node that needs to be restricted.
        /// </summary>
        [NotNull]
        public Func<object, bool> ParentNodePredicate
        {
            get { return this.parentNodePredicate; }
            protected set
            {
                Contract.Requires(value != null);
                this.parentNodePredicate = value;
            }
        }

        /// <summary>
        /// Browses the branch (non-leaf) nodes beneath the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node whose children to browse.</param>
        /// <param name="nodeFilter">The node filter.</param>
        /// <param name="branches">The browsed branch (non-leaf) nodes.</param>
        /// <param name="exceptions">The collection that receives potential exceptions thrown during browsing,
        /// or <c>null</c>.</param>
        public override void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches,
            out IEnumerable<Exception> exceptions)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            // A rejected parent yields empty, non-null sequences rather than reaching the base, so
            // callers can enumerate the results without a null check.
            if (!this.ParentNodePredicate(parentNode))
            {
                // No sub-branches beneath the given node
                branches = Enumerable.Empty<object>();
                exceptions = Enumerable.Empty<Exception>();
                return;
            }
            base.BrowseBranches(parentNode, nodeFilter, out branches, out exceptions);
        }

        /// <summary>
        /// Browses the leaf (non-branch) nodes beneath the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node whose children to browse.</param>
        /// <param name="nodeFilter">The node filter.</param>
        /// <param name="leaves">The browsed leaf (non-branch) nodes.</param>
        /// <param name="exceptions">The collection that receives potential exceptions thrown during browsing,
        /// or <c>null</c>.</param>
        public override void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves,
            out IEnumerable<Exception> exceptions)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            // This is the same gate as for branches, so a parent the predicate rejects never shows
            // leaves, even when the base has some.
            if (!this.ParentNodePredicate(parentNode))
            {
                // No sub-leaves beneath the given node
                leaves = Enumerable.Empty<object>();
                exceptions = Enumerable.Empty<Exception>();
                return;
            }
            base.BrowseLeaves(parentNode, nodeFilter, out leaves, out exceptions);
        }

        /// <summary>
        /// Invalidates the cache of children of the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node whose children to invalidate.</param>
        public override void InvalidateCache(object parentNode)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            // Invalidation is skipped for rejected parents, which matches browsing never reaching
            // the base for them.
            if (!this.ParentNodePredicate(parentNode))
            {
                // Nothing to invalidate beneath the given node
                return;
            }
            base.InvalidateCache(parentNode);
        }

        /// <summary>
        /// When overridden in a derived class, does a test if the specified node may be selected.
        /// </summary>
        /// <param name="parentNode">The parent node whose child is to be examined.</param>
        /// <param name="node">The node in question.</param>
        /// <returns><c>true</c> if the specified node may be selected (e.g. by clicking or pressing Enter); <c>false</c> otherwise.</returns>
        public override bool IsSelectable(object parentNode, object node)
        {
            Contract.Requires<ArgumentNullException>(node != null, "node");

            bool isSelectable;
            // The predicate runs on parentNode even though only node is required to be non-null,
            // so a predicate used here must accept a null parent.
            if (!this.ParentNodePredicate(parentNode))
            {
                isSelectable = false;
            }
            else
            {
                isSelectable = base.IsSelectable(parentNode, node);
            }
            return isSelectable;
        }

        /// <summary>
        /// When overridden in a derived class, tests if the specified two nodes are considered matched.
        /// </summary>
        /// <param name="parentNode">The parent node the given nodes are child of. Can be <c>null</c> if this is not known.</param>
        /// <param name="nodeA">The first node to match.</param>
        /// <param name="nodeB">The second node to match.</param>
        /// <returns>
        ///   <c>true</c> if the specified two nodes are considered matched; <c>false</c> otherwise.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public override bool MatchNode(object parentNode, object nodeA, object nodeB)
        {
            Contract.Requires<ArgumentNullException>(nodeA != null, "nodeA");
            Contract.Requires<ArgumentNullException>(nodeB != null, "nodeB");

            // Matching is not restricted by the predicate, so nodes under a rejected parent can
            // still be compared.
            var result = base.MatchNode(parentNode, nodeA, nodeB);
            return result;
        }
    }
}
