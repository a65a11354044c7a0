using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>Browseable that takes one or more leaf types and converts them to branch types.</summary>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    public partial class LeavesToBranchesBrowseable : DelegatingBrowseable
    {
        /// <summary>The types to be transformed to branches.</summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly HashSet<Type> _types;

        /// <summary>Constructor.</summary>
        /// <param name="baseBrowseable">Browseable whose nodes will be changed.</param>
        /// <param name="types">The types to be transformed to branches.</param>
        /// <param name="keepOriginalLeaves">Whether also keep the original leaf nodes.</param>
        /// <param name="cacheBase">Whether to use caching for the base browseable.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="baseBrowseable" /> or <paramref name="types" /> is null reference (Nothing in Visual Basic).</exception>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public LeavesToBranchesBrowseable([NotNull] IBrowseable baseBrowseable, [NotNull] IEnumerable<Type> types,
            bool keepOriginalLeaves, bool cacheBase)
            : this(baseBrowseable, keepOriginalLeaves, cacheBase)
        {
            // The chained constructor runs before these checks, and the types are added after it
            // has set up the set.
            Contract.Requires<ArgumentNullException>(baseBrowseable != null, "baseBrowseable");
            Contract.Requires<ArgumentNullException>(types != null, "types");
            // The null-tolerant form stops the element check from failing on a null sequence; the
            // Requires just above reports that case.
            Contract.Requires<ArgumentException>((types == null) || Contract.ForAll(types, type => type != null));

            // Add specified types
            this.Types.AddRange(types);
        }

        /// <summary>Whether to keep also the original leaves, regardless if they are transformed to branches.</summary>
        public bool KeepOriginalLeaves { get; private set; }

        /// <summary>
        /// Retrieves a list of all child branch nodes under a given parent node.
        /// </summary>
        /// <param name="parentNode">Parent node to browse children for.</param>
        /// <param name="nodeFilter">Filter to apply to retrieved nodes.</param>
        /// <param name="branches">Sequence of child branch nodes under <paramref name="parentNode" />, if successful.
        /// A blank (never null) sequence that <see cref="Enumerable.Empty{TResult}" /> returns if unsuccessful.
        /// This parameter is passed uninitialized.</param>
        /// <param name="exceptions">Sequence of exceptions describing any errors that occurred, or an empty sequence if successful.</param>
        /// <exception cref="ArgumentNullException">nodes is null reference (Nothing in Visual Basic).</exception>
        public override void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            IEnumerable<object> baseBranches;
            IEnumerable<Exception> baseBranchExceptions;
            // Both base branches and base leaves are needed, because leaves of the chosen types
            // become extra branches.
            base.BrowseBranches(parentNode, nodeFilter, out baseBranches, out baseBranchExceptions);

            IEnumerable<object> baseLeaves;
            IEnumerable<Exception> baseLeafExceptions;
            base.BrowseLeaves(parentNode, nodeFilter, out baseLeaves, out baseLeafExceptions);

            // The test uses the runtime type, so leaves whose type derives from or implements a
            // listed type are promoted too.
            var addedLeaves = baseLeaves.Where(baseLeaf => ShouldTransformType(baseLeaf.GetType()));
            branches = baseBranches.Concat(addedLeaves);

            // Errors from both base calls are passed on, so a failure to list leaves still shows
            // up when only branches are requested.
            exceptions = baseBranchExceptions.Concat(baseLeafExceptions);
        }

        /// <summary>
        /// Retrieves a list of all child leaf nodes under a given parent node.
        /// </summary>
        /// <param name="parentNode">Parent node to browse children for.</param>
        /// <param name="nodeFilter">Filter to apply to retrieved nodes.</param>
        /// <param name="leaves">Sequence of child leaf nodes under <paramref name="parentNode" />, if successful.
        /// A blank (never null) sequence that <see cref="Enumerable.Empty{TResult}" /> returns if unsuccessful.
        /// This parameter is passed uninitialized.</param>
        /// <param name="exceptions">Sequence of exceptions describing any errors that occurred, or an empty sequence if successful.</param>
        /// <exception cref="ArgumentNullException">nodes is null reference (Nothing in Visual Basic).</exception>
        public override void BrowseLeaves(object parentNode, object nodeFilter,
            out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            IEnumerable<object> baseLeaves;
            base.BrowseLeaves(parentNode, nodeFilter, out baseLeaves, out exceptions);

            // With KeepOriginalLeaves set, a promoted node shows up both as a branch and as a
            // leaf.
            leaves = this.KeepOriginalLeaves ? baseLeaves :
                baseLeaves.Where(baseLeaf => !ShouldTransformType(baseLeaf.GetType()));
        }

        /// <summary>
        /// Returns an enumerable containing all types of branches that can be created under a given parent node.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <returns>Enumerable containing all types of branches that can be created under the <paramref name="parentNode" />.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="parentNode" /> is null reference (Nothing in Visual Basic).</exception>
        public override IEnumerable<Type> GetAddableBranchTypes(object parentNode)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            var baseBranches = base.GetAddableBranchTypes(parentNode);
            var baseLeaves = base.GetAddableLeafTypes(parentNode);
            var addedLeaves = baseLeaves.Where(ShouldTransformType); // New branches
            // Union drops duplicates, so a type that is both a base branch type and a promoted
            // leaf type is listed once.
            var result = baseBranches.Union(addedLeaves);
            return result;
        }

        /// <summary>Returns an enumerable containing all types of leaves that can be created under a given parent node.</summary>
        /// <param name="parentNode">Parent node.</param>
        /// <returns>Enumerable containing all types of leaves that can be created under the <paramref name="parentNode" />.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="parentNode" /> is null reference (Nothing in Visual Basic).</exception>
        public override IEnumerable<Type> GetAddableLeafTypes(object parentNode)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            var baseLeaves = base.GetAddableLeafTypes(parentNode);
            // The same filtering as BrowseLeaves, so the types that can be created stay consistent
            // with the listed leaves.
            return this.KeepOriginalLeaves ? baseLeaves : baseLeaves.Where(baseLeafType => !ShouldTransformType(baseLeafType));
        }

        /// <summary>
        /// Test whether a node has any children.
        /// </summary>
        /// <param name="parentNode">Parent node being tested.</param>
        /// <param name="parentHasChildren">Returns true if parent node has any children.</param>
        /// <param name="exceptions">Sequence of exceptions describing any errors that occurred, or an empty sequence if successful.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="parentNode" /> is null reference (Nothing in Visual Basic).</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override void HasChildren(object parentNode, out bool parentHasChildren, out IEnumerable<Exception> exceptions)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            // Promoted nodes are always reported as having children, without asking the base.
            if (ShouldTransformType(parentNode.GetType()))
            {
                parentHasChildren = true;
                exceptions = Enumerable.Empty<Exception>();
            }
            else
            {
                base.HasChildren(parentNode, out parentHasChildren, out exceptions);
            }
        }

        /// <summary>
        /// Determines whether a node is a branch.
        /// </summary>
        /// <param name="parentNode">Parent node. We are asking if the node is a child of this parent.</param>
        /// <param name="node">Node to test.</param>
        /// <returns>True if node is a branch; false if it is a leaf.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="node" /> is null reference (Nothing in Visual Basic).</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public override bool IsBranch(object parentNode, object node)
        {
            Contract.Requires<ArgumentNullException>(node != null, "node");

            if (base.IsBranch(parentNode, node)) // It is either a branch in our own right...
                return true;

            // ... or it may be a modified branch, too
            return ShouldTransformType(node.GetType());
        }

        /// <summary>
        /// Determines whether a node is a leaf.
        /// </summary>
        /// <param name="parentNode">Parent node. We are asking if the node is a child of this parent.</param>
        /// <param name="node">Node to test.</param>
        /// <returns>True if node is a leaf; false if it is a branch.</returns>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="node" /> is null reference (Nothing in Visual Basic).</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public override bool IsLeaf(object parentNode, object node)
        {
            Contract.Requires<ArgumentNullException>(node != null, "node");

            // When originals are kept, every base leaf counts as a leaf, even a promoted one.
            if (!this.KeepOriginalLeaves)
            {
                // It must be a base leaf, which was not transformed to branch
                return base.IsLeaf(parentNode, node) && !ShouldTransformType(node.GetType());
            }

            // It can be either a leaf in base Browseable when not transformed, or a transformed branch
            return base.IsLeaf(parentNode, node);
        }

        /// <summary>The types to be transformed to branches.</summary>
        [NotNull]
        public HashSet<Type> Types
        {
            // The live set is returned, so changes made through it alter which nodes count as
            // branches from then on.
            get { return this._types; }
        }

        /// <summary>Add a type to be transformed from leaf to branch to the list.</summary>
        /// <param name="type">The type to be added.</param>
        public void AddType([NotNull] Type type)
        {
            Contract.Requires<ArgumentNullException>(type != null, "type");

            // A duplicate type is ignored by the set.
            this.Types.Add(type);
        }

        /// <summary>
        /// Determines whether the specified type should be transformed from leaf to branch.
        /// This can happen either for the exact type, or for its descendant, if it is contained in
        /// the types set.
        /// </summary>
        /// <returns>True if the type should be transformed to a branch.</returns>
        private bool ShouldTransformType([NotNull] Type typeToTest)
        {
            // Check the exact type
            if (this.Types.Contains(typeToTest))
                return true;

            // Check all supertypes
            if (this.Types.Any(typeToTest.IsSubclassOf))
                return true;

            // Check special interface
            if (this.Types.Any(type => type.IsAssignableFrom(typeToTest)))
                return true;

            // Contains and IsSubclassOf are both covered by IsAssignableFrom, so that last test
            // alone would give the same result.
            return false;
        }
    }
}
