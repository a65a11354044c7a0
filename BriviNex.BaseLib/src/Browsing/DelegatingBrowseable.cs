using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
#region Using directives

using System.Diagnostics.CodeAnalysis;

#endregion // Using directives
using System.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Browsing
{
///<summary>
/// Adapter between <see cref="IBrowseable"/> and &#8220;implementation&#8221; <see cref="IBrowseable"/> classes.
///</summary>
///<remarks>
/// Adapts between <see cref="IBrowseable"/> interface and &#8220;implementation&#8221; <see cref="IBrowseable"/> classes.
/// Inherit from this class and override just the methods you need; all other calls from the Adapter
/// will be delegated as they are.
///</remarks>
[ComVisible(false)]
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
public class DelegatingBrowseable : IBrowseable
{
    #region Construction

    ///<summary>
    /// Constructor.
    ///</summary>
    ///<param name="baseBrowseable">Base browseable. Calls issued at this Browseable instance are delegated
    /// to the base browseable unless overridden in a derived class.</param> 
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    public DelegatingBrowseable([NotNull] IBrowseable baseBrowseable)
    {
        // Checked here, before any call, so a derived class can rely on BaseBrowseable never being
        // null; every non-overridden member forwards to it without a further check.
        if (baseBrowseable == null) throw new ArgumentNullException("baseBrowseable");
        // Code Contracts treats the preceding if-throw lines as the legacy precondition block; any
        // statement placed above this marker becomes part of the contract.
        Contract.EndContractBlock();

        // Assigned only here; the private setter keeps the base fixed for the lifetime of the
        // adapter.
        BaseBrowseable = baseBrowseable;
    }

    #endregion // Construction

    #region Properties

    ///<summary>
    /// Base browseable.
    ///</summary>
    ///<value>
    /// Base browseable. A non-null reference is guaranteed.
    ///</value>
    [NotNull]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    public IBrowseable BaseBrowseable { get; private set; } // not null (contract)

    #endregion // Properties

    #region Interface IBrowseable

    ///<summary>
    /// Browse the branches in the given parent node.
    ///</summary>
    ///<remarks>
    /// This method is called by client code to browse branches.
    /// In this class, obtains the results from the <see cref="BaseBrowseable"/>; override to change the behavior.
    ///</remarks>    
    ///<param name="parentNode">Node relative to which the browse is to be performed. Must not be <b>null</b>.</param>
    ///<param name="nodeFilter">
    /// Filter (of unspecified type) for controlling (partly or wholly) which items are returned
    /// as a result of the call; or <b>null</b> if there should not be any filtering.
    /// Implementation-specific semantics.
    ///</param>
    ///<param name="branches">Variable that holds the collection of branches.
    /// A null value is <i>not</i> returned.</param>
    ///<param name="exceptions">Variable that holds the collection of exceptions.
    /// A null value is <i>not</i> returned.</param>
    public virtual void BrowseBranches([NotNull] object parentNode, object nodeFilter, out IEnumerable<object> branches,
        out IEnumerable<Exception> exceptions)
    {
        // The null check is repeated in this layer so that an override calling base still gets an
        // ArgumentNullException for a null parent node, whatever the base browseable itself does.
        if (parentNode == null) throw new ArgumentNullException("parentNode");
        Contract.EndContractBlock();

        // Both out values come straight from the base browseable, so the promise that they are not
        // null holds only as far as the base keeps it.
        BaseBrowseable.BrowseBranches(parentNode, nodeFilter, out branches, out exceptions);
    }

    ///<summary>
    /// Browse the leaves in the given parent node.
    ///</summary>
    ///<remarks>
    /// This method is called by client code to browse leaves.
    /// In this class, obtains the results from the <see cref="BaseBrowseable"/>; override to change the behavior.
    ///</remarks>
    ///<param name="parentNode">Node relative to which the browse is to be performed. Must not be <b>null</b>.</param>
    ///<param name="nodeFilter">
    /// Filter (of unspecified type) for controlling (partly or wholly) which items are returned
    /// as a result of the call; or <b>null</b> if there should not be any filtering.
    /// Implementation-specific semantics.
    ///</param>
    ///<param name="leaves">Variable that holds the collection of leaves.
    /// A null value is <i>not</i> returned.</param>
    ///<param name="exceptions">Variable that holds the collection of exceptions.
    /// A null value is <i>not</i> returned.</param>
    public virtual void BrowseLeaves([NotNull] object parentNode, object nodeFilter,
        out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
    {
        // Same precondition as BrowseBranches; the filter is passed on unchecked because null
        // means no filtering.
        if (parentNode == null) throw new ArgumentNullException("parentNode");
        Contract.EndContractBlock();

        // The filter object is passed through as it is; its meaning belongs to the base
        // browseable.
        BaseBrowseable.BrowseLeaves(parentNode, nodeFilter, out leaves, out exceptions);
    }

    ///<summary>
    /// Creates a new node of a certain type within the given parent node.
    ///</summary>
    ///<remarks>
    /// This method is called by client code to create a children node within the parent node.
    /// In this class, obtains the results from the <see cref="BaseBrowseable"/>; override to change the behavior.
    ///</remarks>
    ///<param name="parentNode">Node relative to which an action is to be performed.
    ///</param>
    ///<param name="type">Type of the object to be created.
    ///</param>
    ///<param name="name">Name of the node to be created. Non-null string.</param>
    ///<param name="node">Outputs the newly created node.</param>
    ///<param name="exception">Outputs the exception object, if any.</param>
    public virtual void CreateNode([NotNull] object parentNode, [NotNull] Type type, [NotNull] string name,
        out object node, out Exception exception)
    {
        // All three arguments are checked before forwarding, so a null name or type fails here
        // rather than inside the base.
        if (parentNode == null) throw new ArgumentNullException("parentNode");
        if (type == null) throw new ArgumentNullException("type");
        if (name == null) throw new ArgumentNullException("name");
        Contract.EndContractBlock();

        // Node and exception come back from the base browseable unchanged; this layer adds no
        // handling for a failed creation.
        BaseBrowseable.CreateNode(parentNode, type, name, out node, out exception);
    }

    ///<summary>
    /// Returns types of objects that can be added as branches relative to the given node.
    ///</summary>
    ///<remarks>
    /// This method is called by client code to obtain list of types that can be added as branch children
    /// for the parent node.
    /// In this class, obtains the results from the <see cref="BaseBrowseable"/>; override to change the behavior.
    ///</remarks>
    ///<param name="parentNode">Node relative to which a query is to be performed. Must not be <b>null</b>.
    ///</param>
    ///<returns>Types of objects that can be added as branches.</returns>
    public virtual IEnumerable<Type> GetAddableBranchTypes([NotNull] object parentNode)
    {
        if (parentNode == null) throw new ArgumentNullException("parentNode");
        Contract.EndContractBlock();

        // The sequence is returned as given, so any deferred evaluation in the base happens when
        // the caller enumerates it.
        IEnumerable<Type> returnValue = BaseBrowseable.GetAddableBranchTypes(parentNode);
        return returnValue;
    }

    ///<summary>
    /// Returns types of objects that can be added as leaves relative to the given node.
    ///</summary>
    ///<remarks>
    /// This method is called by client code to obtain list of types that can be added as leaf children
    /// for the parent node.
    /// In this class, obtains the results from the <see cref="BaseBrowseable"/>; override to change the behavior.
    ///</remarks>
    ///<param name="parentNode">Node relative to which a query is to be performed. Must not be <b>null</b>.
    ///</param>
    ///<returns>Types of objects that can be added as leaves.</returns>
    public virtual IEnumerable<Type> GetAddableLeafTypes([NotNull] object parentNode)
    {
        if (parentNode == null) throw new ArgumentNullException("parentNode");
        Contract.EndContractBlock();

        // As with branch types, the returned sequence is not copied or materialised here.
        IEnumerable<Type> returnValue = BaseBrowseable.GetAddableLeafTypes(parentNode);
        return returnValue;
    }

    ///<summary>
    /// Return flag whether the parent node has any children.
    ///</summary>
    ///<remarks>
    /// This method is called by client code to determine whether the given parent node has any children.
    /// In this class, obtains the results from the <see cref="BaseBrowseable"/>; override to change the behavior.
    ///</remarks>
    ///<param name="parentNode">Node relative to which a query is to be performed. Must not be <b>null</b>.</param>
    ///<param name="parentHasChildren">Flag, whether the given parent node has any children</param>
    ///<param name="exceptions">Variable that holds the collection of exceptions.
    /// A null value is <i>not</i> returned.</param>
    public virtual void HasChildren([NotNull] object parentNode, out bool parentHasChildren,
        out IEnumerable<Exception> exceptions)
    {
        if (parentNode == null) throw new ArgumentNullException("parentNode");
        Contract.EndContractBlock();

        // The flag and the exception list are both produced by the base browseable.
        BaseBrowseable.HasChildren(parentNode, out parentHasChildren, out exceptions);
    }

    /// <summary>
    /// Invalidates the cache of specific browse tree node(s).
    /// </summary>
    /// <param name="parentNode">Node relative to which the cache is to be invalidated. Must not be <b>null</b>.</param>
    public virtual void InvalidateCache([NotNull] object parentNode)
    {
        // Cache invalidation is forwarded so that an adapter layered on a caching browseable still
        // clears that cache.
        if (parentNode == null) throw new ArgumentNullException("parentNode");
        Contract.EndContractBlock();

        BaseBrowseable.InvalidateCache(parentNode);
    }

    ///<summary>
    /// Returns <b>true</b> if the given node is a branch; <b>false</b> otherwise.
    ///</summary>
    ///<remarks>
    /// This method is called by client code to determine whether an object returned by some of the browse methods
    /// is a branch.
    /// In this class, obtains the results from the <see cref="BaseBrowseable"/>; override to change the behavior.
    ///</remarks>
    ///<param name="parentNode">Node relative to which a query is to be performed.
    /// This value is semantically the same as what was used to obtain the given node.
    /// </param>
    /// <param name="node">A node to analyze. A non-null reference is required.</param>
    ///<returns><b>true</b> if the given node is a browse branch; <b>false</b> otherwise.</returns>
    public virtual bool IsBranch(object parentNode, [NotNull] object node) // parentNode may be null
    {
        // Only the node is checked; a null parent node is passed through to the base, which must
        // accept it.
        if (node == null) throw new ArgumentNullException("node");
        Contract.EndContractBlock();

        bool returnValue = BaseBrowseable.IsBranch(parentNode, node);
        return returnValue;
    }

    ///<summary>
    /// Returns <b>true</b> if the given node is a leaf; <b>false</b> otherwise.
    ///</summary>
    ///<remarks>
    /// This method is called by client code to determine whether an object returned by some of the browse methods
    /// is a leaf.
    /// In this class, obtains the results from the <see cref="BaseBrowseable"/>; override to change the behavior.
    ///</remarks>
    ///<param name="parentNode">Node relative to which a query is to be performed.
    /// This value is semantically the same as what was used to obtain the given node.
    /// </param>
    /// <param name="node">A node to analyze. A non-null reference is required.</param>
    ///<returns><b>true</b> if the given node is a browse leaf; <b>false</b> otherwise.</returns>
    public virtual bool IsLeaf(object parentNode, [NotNull] object node)
    {
        // As in IsBranch, the parent node may be null and is forwarded unchecked.
        if (node == null) throw new ArgumentNullException("node");
        Contract.EndContractBlock();

        bool returnValue = BaseBrowseable.IsLeaf(parentNode, node);
        return returnValue;
    }

    ///<summary>
    /// Returns <b>true</b> if the given node is selectable; <b>false</b> otherwise.
    ///</summary>
    ///<param name="parentNode">Node relative to which a query is to be performed.
    /// This value is semantically the same as what was used to obtain the given node.
    /// </param>
    /// <param name="node">A node to analyze. A non-null reference is required.</param>
    ///<returns><b>true</b> if the given node is selectable; <b>false</b> otherwise.</returns>
    public virtual bool IsSelectable(object parentNode, [NotNull] object node)
    {
        // Only the node is required; the parent node may be null.
        if (node == null) throw new ArgumentNullException("node");
        Contract.EndContractBlock();

        bool returnValue = BaseBrowseable.IsSelectable(parentNode, node);
        return returnValue;
    }

    ///<summary>
    /// Determines whether two nodes are given the same semantics.
    ///</summary>
    ///<param name="parentNode">Parent node. A node relative to which both
    /// nodes <i>nodeA</i>, <i>nodeB</i> are given.
    /// </param>
    ///<param name="nodeA">
    /// The first node to be compared. A non-null object is required.
    ///</param>
    ///<param name="nodeB">
    /// The second node to be compared. A non-null object is required.
    ///</param>
    ///<remarks>
    /// This method is called by client code to determine whether, regardless of their given identities,
    /// the two node semantically refer to the same node.
    /// In this class, obtains the results from the <see cref="BaseBrowseable"/>; override to change the behavior.
    ///</remarks>
    public virtual bool MatchNode(object parentNode, [NotNull] object nodeA, [NotNull] object nodeB)
    // parentNode may be null
    {
        // Both nodes must be non-null; the parent node may be null and is forwarded as it is.
        if (nodeA == null) throw new ArgumentNullException("nodeA");
        if (nodeB == null) throw new ArgumentNullException("nodeB");
        Contract.EndContractBlock();

        bool returnValue = BaseBrowseable.MatchNode(parentNode, nodeA, nodeB);
        return returnValue;
    }

    #endregion // Interface IBrowseable
}
}
