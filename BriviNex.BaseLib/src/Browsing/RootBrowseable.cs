using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Browsing
{
#region Public types

// ----------------------------------------------------------------
/// <summary>
/// Represents a browseable that is contained at the root level of a hierarchy.
/// </summary>
/// <seealso cref="IBrowseable"/>
// ----------------------------------------------------------------
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
[ComVisible(false)]
public class RootBrowseable : IBrowseable
{
    /// -------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="baseBrowseable">
    /// Base <see cref="IBrowseable"/>.
    /// </param>
    /// <param name="rootTypes">
    /// Types of nodes to be treated as root nodes of the browseable.
    /// </param>
    /// ----------------------------------------------------------------
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    public RootBrowseable([NotNull] IBrowseable baseBrowseable, [NotNull] ISet<Type> rootTypes)
    {
        Contract.Requires<ArgumentNullException>(baseBrowseable != null);
        Contract.Requires<ArgumentNullException>(rootTypes != null);
        // The base browseable and root type set are kept by reference and never copied, so later
        // changes to the set are seen by this instance.
        BaseBrowseable = baseBrowseable;
        RootTypes = rootTypes;
    }

    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [NotNull]
    public IBrowseable BaseBrowseable { get; private set; }

    /// <summary>
    /// Types of nodes to be treated as root nodes of the browseable.
    /// </summary>
    [NotNull]
    public ISet<Type> RootTypes { get; private set; }

    /// <summary>
    /// Implements <see cref="IBrowseable.BrowseBranches"/>.
    /// </summary>
    public void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches,
        out IEnumerable<Exception> exceptions)
    {
        Contract.Requires<ArgumentNullException>(parentNode != null);
        // Every browse call forwards unchanged; RootTypes is only stored here and does not filter
        // any result.
        BaseBrowseable.BrowseBranches(parentNode, nodeFilter, out branches, out exceptions);
    }

    /// <summary>
    /// Implements <see cref="IBrowseable.BrowseLeaves"/>.
    /// </summary>
    public void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves,
        out IEnumerable<Exception> exceptions)
    {
        Contract.Requires<ArgumentNullException>(parentNode != null);
        BaseBrowseable.BrowseLeaves(parentNode, nodeFilter, out leaves, out exceptions);
    }

    /// <summary>
    /// Implements <see cref="IBrowseable.CreateNode"/>.
    /// </summary>
    public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
    {
        Contract.Requires<ArgumentNullException>(parentNode != null);
        Contract.Requires<ArgumentNullException>(type != null);
        Contract.Requires<ArgumentNullException>(name != null);
        BaseBrowseable.CreateNode(parentNode, type, name, out node, out exception);
    }

    /// <summary>
    /// Implements <see cref="IBrowseable.GetAddableBranchTypes"/>.
    /// </summary>
    public IEnumerable<Type> GetAddableBranchTypes(object parentNode)
    {
        Contract.Requires<ArgumentNullException>(parentNode != null);

        IEnumerable<Type> result = BaseBrowseable.GetAddableBranchTypes(parentNode);
        return result;
    }

    /// <summary>
    /// Implements <see cref="IBrowseable.GetAddableLeafTypes"/>.
    /// </summary>
    public IEnumerable<Type> GetAddableLeafTypes(object parentNode)
    {
        Contract.Requires<ArgumentNullException>(parentNode != null);

        IEnumerable<Type> result = BaseBrowseable.GetAddableLeafTypes(parentNode);
        return result;
    }

    /// <summary>
    /// Implements <see cref="IBrowseable.HasChildren"/>.
    /// </summary>
    public void HasChildren(object parentNode, out bool parentHasChildren, out IEnumerable<Exception> exceptions)
    {
        Contract.Requires<ArgumentNullException>(parentNode != null);
        BaseBrowseable.HasChildren(parentNode, out parentHasChildren, out exceptions);
    }

    /// <summary>
    /// Implements <see cref="IBrowseable.InvalidateCache"/>.
    /// </summary>
    public void InvalidateCache(object parentNode)
    {
        Contract.Requires<ArgumentNullException>(parentNode != null);
        BaseBrowseable.InvalidateCache(parentNode);
    }

    /// <summary>
    /// Implements <see cref="IBrowseable.IsBranch"/>.
    /// </summary>
    public bool IsBranch(object parentNode, object node)
    {
        // Unlike the other members, these node checks allow a null parent, which lets root-level
        // nodes be tested.
        Contract.Requires<ArgumentNullException>(node != null);

        bool result = BaseBrowseable.IsBranch(parentNode, node);
        return result;
    }

    /// <summary>
    /// Implements <see cref="IBrowseable.IsLeaf"/>.
    /// </summary>
    public bool IsLeaf(object parentNode, object node)
    {
        Contract.Requires<ArgumentNullException>(node != null);

        bool result = BaseBrowseable.IsLeaf(parentNode, node);
        return result;
    }

    /// <summary>
    /// Implements <see cref="IBrowseable.IsSelectable"/>.
    /// </summary>
    public bool IsSelectable(object parentNode, object node)
    {
        Contract.Requires<ArgumentNullException>(node != null);

        bool result = BaseBrowseable.IsSelectable(parentNode, node);
        return result;
    }

    public bool MatchNode(object parentNode, object nodeA, object nodeB)
    {
        bool result = BaseBrowseable.MatchNode(parentNode, nodeA, nodeB);
        return result;
    }
}

#endregion

}
