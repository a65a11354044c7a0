/*
 * Serves a fixed pair of node sequences, given at construction, as the children of every parent
 * node. The browse methods hand back the same sequences whatever the parent or filter, membership
 * tests search them, and node creation and addable types are not supported. Nothing is cached and
 * nothing changes after construction, so InvalidateCache has no work, and each query enumerates
 * the stored sequences again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Globalization;
using JetBrains.Annotations;
#region Using directives

using System.Diagnostics.CodeAnalysis;

#endregion // Using directives
using System.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Browsing
{
/// <summary>
/// <see cref="IBrowseable"/> based on enumerated set of nodes.
/// </summary>
[ComVisible(false)]
public class EnumeratedBrowseable : IBrowseable
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="branches">Branches.</param>
    /// <param name="leaves">Leaves.</param>
    public EnumeratedBrowseable([NotNull] IEnumerable<object> branches, [NotNull]  IEnumerable<object> leaves)
    {
        if (branches == null) throw new ArgumentNullException("branches");
        if (leaves == null) throw new ArgumentNullException("leaves");
        Contract.EndContractBlock();

        // The sequences are kept as given, not materialized, so a lazy sequence is re-run by each
        // call that enumerates it, and any later change in a backing collection shows through.
        Branches = branches;
        Leaves = leaves;
    }

    #endregion // Construction

    #region Properties

    /// <summary>
    /// Branches of the object.
    /// </summary>
    [NotNull]
    public IEnumerable<object> Branches { get; private set; } // not null (contract)

    /// <summary>
    /// Leaves of the object.
    /// </summary>
    [NotNull]
    public IEnumerable<object> Leaves { get; private set; } // not null (contract)

    #endregion // Properties

    #region Interface IBrowseable

    public void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches,
        out IEnumerable<Exception> exceptions)
    {
        if (parentNode == null) throw new ArgumentNullException("parentNode");
        Contract.EndContractBlock();

        // The parent node and nodeFilter are ignored: every parent gets the same branches, and no
        // exceptions are ever reported.
        branches = Branches;
        exceptions = Enumerable.Empty<Exception>();
    }

    public void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves,
        out IEnumerable<Exception> exceptions)
    {
        if (parentNode == null) throw new ArgumentNullException("parentNode");
        Contract.EndContractBlock();

        leaves = Leaves;
        exceptions = Enumerable.Empty<Exception>();
    }

    public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
    {
        if (parentNode == null) throw new ArgumentNullException("parentNode");
        if (type == null) throw new ArgumentNullException("type");
        if (name == null) throw new ArgumentNullException("name");
        Contract.EndContractBlock();

        // Creation is never supported here, so after the argument checks every call ends in this
        // exception and the out parameters are never assigned; this matches the empty addable-type
        // lists below.
        throw new ArgumentException(String.Format(CultureInfo.CurrentCulture,
            "Node of type '{0}' cannot be created by this enumerated browseable.", type), "type");
    }

    public IEnumerable<Type> GetAddableBranchTypes(object parentNode)
    {
        if (parentNode == null) throw new ArgumentNullException("parentNode");
        Contract.EndContractBlock();

        IEnumerable<Type> returnValue = Enumerable.Empty<Type>();
        return returnValue;
    }

    public IEnumerable<Type> GetAddableLeafTypes(object parentNode)
    {
        if (parentNode == null) throw new ArgumentNullException("parentNode");
        Contract.EndContractBlock();

        IEnumerable<Type> returnValue = Enumerable.Empty<Type>();
        return returnValue;
    }

    public void HasChildren(object parentNode, out bool parentHasChildren, out IEnumerable<Exception> exceptions)
    {
        if (parentNode == null) throw new ArgumentNullException("parentNode");
        Contract.EndContractBlock();

        // Any stops at the first element, so with leaves [x] the branch sequence is never
        // enumerated; when both are empty the result is false.
        parentHasChildren = Leaves.Any() || Branches.Any();
        exceptions = Enumerable.Empty<Exception>();
    }

    public void InvalidateCache(object parentNode)
    {
        if (parentNode == null) throw new ArgumentNullException("parentNode");
        Contract.EndContractBlock();
    }

    public bool IsBranch(object parentNode, object node)
    {
        if (node == null) throw new ArgumentNullException("node");
        Contract.EndContractBlock();

        // Membership uses Contains with default equality, so a node counts as a branch only if it
        // equals an element of Branches; parentNode is not consulted and may be null.
        bool returnValue = Branches.Contains(node);
        return returnValue;
    }

    public bool IsLeaf(object parentNode, object node)
    {
        if (node == null) throw new ArgumentNullException("node");
        Contract.EndContractBlock();

        bool returnValue = Leaves.Contains(node);
        return returnValue;
    }

    public bool IsSelectable(object parentNode, object node)
    {
        if (node == null) throw new ArgumentNullException("node");
        Contract.EndContractBlock();

        // No node of this browseable is ever selectable.
        bool returnValue = false;
        return returnValue;
    }

    public bool MatchNode(object parentNode, object nodeA, object nodeB)
    {
        if (nodeA == null) throw new ArgumentNullException("nodeA");
        if (nodeB == null) throw new ArgumentNullException("nodeB");
        Contract.EndContractBlock();

        // Only the very same instance matches, so two equal but distinct node objects give false,
        // unlike IsBranch and IsLeaf, which use equality.
        bool returnValue = ReferenceEquals(nodeA, nodeB);
        return returnValue;
    }

    #endregion // Interface IBrowseable
}
}
