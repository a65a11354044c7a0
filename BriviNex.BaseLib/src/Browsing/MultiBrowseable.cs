/*
 * Merges several IBrowseable sources into one: a derived class chooses which sources apply to each
 * parent node, and each interface call fans out over them. Browse results and exceptions are
 * joined by lazy concatenation, and addable types are joined by union. Yes/no queries stop at the
 * first source that answers true, and creation goes to the first source that offers the requested
 * type. ExtensionBrowseable supplies the sources as one base browseable followed by any extensions
 * registered for that parent node in a dictionary, so registrations made through AddExtension
 * change what later calls for that parent see.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
#region Using directives

using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;

#endregion // Using directives
using System.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Browsing
{
///<summary>
/// Abstract base class that combines multiple <see cref="IBrowseable"/> instances into one.
///</summary>
/// <seealso cref="ExtensionBrowseable"/>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
[ComVisible(false)]
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
public abstract class MultiBrowseable : IBrowseable
{
    #region Abstract interface

    ///<summary>
    /// Gets browseables for a specific parent node.
    ///</summary>
    ///<param name="parentNode">Parent node.</param>
    ///<returns>Browseable object.</returns>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Browseables")]
    [NotNull]
    protected abstract IEnumerable<IBrowseable> GetBrowseablesForParentNode([NotNull] object parentNode);

    #endregion

    #region Interface IBrowseable

    public void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
    {
        if (parentNode == null) throw new ArgumentNullException("parentNode");
        Contract.EndContractBlock();

        // Starting from empty sequences means a parent with no sources yields empty, non-null
        // outputs.
        branches = Enumerable.Empty<object>();
        exceptions = Enumerable.Empty<Exception>();

        foreach (IBrowseable browseable in GetBrowseablesForParentNode(parentNode))
        {
            IEnumerable<object> current;
            IEnumerable<Exception> enumerable;
            // Each source is called eagerly inside the loop, but Concat only chains the sequences,
            // so their elements are not read until the caller enumerates the result.
            browseable.BrowseBranches(parentNode, nodeFilter, out current, out enumerable);
            branches = branches.Concat(current);
            exceptions = exceptions.Concat(enumerable);
        }
    }

    /// <summary>
    /// Same fan-out as BrowseBranches, over leaves.
    /// </summary>
    public void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
    {
        if (parentNode == null) throw new ArgumentNullException("parentNode");
        Contract.EndContractBlock();

        leaves = Enumerable.Empty<object>();
        exceptions = Enumerable.Empty<Exception>();

        foreach (IBrowseable browseable in GetBrowseablesForParentNode(parentNode))
        {
            IEnumerable<object> current;
            IEnumerable<Exception> enumerable;
            browseable.BrowseLeaves(parentNode, nodeFilter, out current, out enumerable);
            leaves = leaves.Concat(current);
            exceptions = exceptions.Concat(enumerable);
        }
    }

    public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
    {
        if (parentNode == null) throw new ArgumentNullException("parentNode");
        if (type == null) throw new ArgumentNullException("type");
        if (name == null) throw new ArgumentNullException("name");
        Contract.EndContractBlock();

        // Sources are tried in the order GetBrowseablesForParentNode yields them, and only the
        // first whose addable branch or leaf types contain the type creates the node; with
        // ExtensionBrowseable, the base browseable wins over extensions that offer the same type.
        foreach (IBrowseable browseable in GetBrowseablesForParentNode(parentNode))
        {
            if
            (
                browseable.GetAddableBranchTypes(parentNode).Contains(type) ||
                browseable.GetAddableLeafTypes(parentNode).Contains(type)
            )
            {
                browseable.CreateNode(parentNode, type, name, out node, out exception);
                return;
            }
        }

        {
            // Reached when no source lists the type, including when there are no sources at all;
            // the out parameters are then never set.
            throw new ArgumentException(String.Format(CultureInfo.CurrentCulture,
                "Node of type {0} cannot be created by this multi-browseable.", type), "type");
        }
    }

    public IEnumerable<Type> GetAddableBranchTypes(object parentNode)
    {
        if (parentNode == null) throw new ArgumentNullException("parentNode");
        Contract.EndContractBlock();

        IEnumerable<IBrowseable> enumerable = GetBrowseablesForParentNode(parentNode);
        // Aggregate asks each source for its types right away, while Union defers the merge and
        // drops duplicates, so a type offered by two sources appears once, in first-seen order.
        IEnumerable<Type> returnValue =
            enumerable.Aggregate(Enumerable.Empty<Type>(),
            (current, browseable)
                => current.Union(browseable.GetAddableBranchTypes(parentNode)));
        return returnValue;
    }

    public IEnumerable<Type> GetAddableLeafTypes(object parentNode)
    {
        if (parentNode == null) throw new ArgumentNullException("parentNode");
        Contract.EndContractBlock();

        IEnumerable<IBrowseable> enumerable = GetBrowseablesForParentNode(parentNode);
        // Same union as GetAddableBranchTypes, over leaf types.
        IEnumerable<Type> returnValue =
            enumerable.Aggregate(Enumerable.Empty<Type>(),
            (current, browseable)
                => current.Union(browseable.GetAddableLeafTypes(parentNode)));
        return returnValue;
    }

    public void HasChildren(object parentNode, out bool parentHasChildren, out IEnumerable<Exception> exceptions)
    {
        if (parentNode == null) throw new ArgumentNullException("parentNode");
        Contract.EndContractBlock();

        exceptions = Enumerable.Empty<Exception>();

        foreach (IBrowseable browseable in GetBrowseablesForParentNode(parentNode))
        {
            bool parentHasChildren1;
            IEnumerable<Exception> enumerable;
            browseable.HasChildren(parentNode, out parentHasChildren1, out enumerable);
            exceptions = exceptions.Concat(enumerable);
            // The first source that reports children ends the search, so later sources are not
            // asked and their exceptions are not included; with sources A (false), B (true) and C,
            // the result is true with the exceptions of A and B, and C is skipped.
            if (parentHasChildren1)
            {
                parentHasChildren = true;
                return;
            }
        }
        // Only reached when every source, possibly none, reported no children.
        parentHasChildren = false;
    }

    public void InvalidateCache(object parentNode)
    {
        if (parentNode == null) throw new ArgumentNullException("parentNode");
        Contract.EndContractBlock();

        foreach (IBrowseable browseable in GetBrowseablesForParentNode(parentNode))
        {
            // Every source for this parent is told to invalidate, not just the first.
            browseable.InvalidateCache(parentNode);
        }
    }

    public bool IsBranch(object parentNode, object node)
    {
        if (node == null) throw new ArgumentNullException("node");
        Contract.EndContractBlock();

        // A null parent short-circuits to true without consulting any source; otherwise Any stops
        // at the first source that calls the node a branch.
        bool returnValue = (parentNode == null) ||
            GetBrowseablesForParentNode(parentNode).Any(browseable => browseable.IsBranch(parentNode, node));
        return returnValue;
    }

    public bool IsLeaf(object parentNode, object node)
    {
        if (node == null) throw new ArgumentNullException("node");
        Contract.EndContractBlock();

        // This is the opposite default from IsBranch: a null parent gives false, so a node under
        // no parent is never treated as a leaf.
        bool returnValue = (parentNode != null) &&
            GetBrowseablesForParentNode(parentNode).Any(browseable => browseable.IsLeaf(parentNode, node));
        return returnValue;
    }

    public bool IsSelectable(object parentNode, object node)
    {
        if (node == null) throw new ArgumentNullException("node");
        Contract.EndContractBlock();

        // A null parent makes every node selectable; otherwise one source saying yes is enough.
        bool returnValue = (parentNode == null) ||
            GetBrowseablesForParentNode(parentNode)
            .Any(browseable => browseable.IsSelectable(parentNode, node));
        return returnValue;
    }

    public bool MatchNode(object parentNode, object nodeA, object nodeB)
    {
        if (nodeA == null) throw new ArgumentNullException("nodeA");
        if (nodeB == null) throw new ArgumentNullException("nodeB");
        Contract.EndContractBlock();

        // A null parent gives false; otherwise the nodes match when any one source says they do,
        // even if other sources disagree.
        bool returnValue =
            (parentNode != null) &&
            GetBrowseablesForParentNode(parentNode)
                .Any(browseable => browseable.MatchNode(parentNode, nodeA, nodeB));
        return returnValue;
    }

    #endregion // Interface IBrowseable
}

///<summary>
/// Extends (potentially immutable) <see cref="IBrowseable"/> with additional browseables.
///</summary>
///<remarks>
/// Combines/extends &#8220;immutable&#8221; <see cref="IBrowseable"/> instances with additional browseables.
/// Initially only the immutable browseable is returned. The method <see cref="AddExtension"/> is called
/// to add an additional <see cref="IBrowseable"/> for a given parent node.
///</remarks>
/// <seealso cref="MultiBrowseable"/>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
[ComVisible(false)]
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
[InheritTesters(false)]
public class ExtensionBrowseable : MultiBrowseable
{
    #region Construction

    ///<summary>
    /// Constructor.
    ///</summary>
    public ExtensionBrowseable() : this(new EmptyBrowseable()) {} // Do not add code here, add it to the overloaded constructor.

    ///<summary>
    /// Constructor.
    ///</summary>
    ///<param name="baseBrowseable">Base (immutable) browseable.</param>
    public ExtensionBrowseable([NotNull] IBrowseable baseBrowseable)
    {
        if (baseBrowseable == null) throw new ArgumentNullException("baseBrowseable");
        Contract.EndContractBlock();

        // The dictionary uses the parent nodes' own equality, so extensions are found for any
        // parent equal to the one passed to AddExtension, not only for the same instance.
        _extensions = new Dictionary<object, ISet<IBrowseable>>();
        BaseBrowseable = baseBrowseable;
    }

    #endregion

    #region Private fields

    /// <summary>
    /// Maps a parent node to the set of extra sources for it; an entry exists only after the first
    /// AddExtension for that parent.
    /// </summary>
    [NotNull]
    private readonly Dictionary<object, ISet<IBrowseable>> _extensions;

    #endregion

    #region Public properties

    ///<summary>
    /// Base (immutable) <see cref="IBrowseable"/> object.
    ///</summary>
    [NotNull]
    public IBrowseable BaseBrowseable { get; private set; }

    ///<summary>
    /// Dictionary of the browseable extensions.
    ///</summary>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
    public Dictionary<object, ISet<IBrowseable>> Extensions
    {
        // Returns the live dictionary itself, so callers can add or remove entries, and each later
        // call sees the change.
        get { return _extensions; }
    }

    #endregion

    #region Public methods

    ///<summary>
    /// Adds a specified <see cref="IBrowseable"/> to the available browseables
    /// at a specified parent node.
    ///</summary>
    ///<param name="parentNode">Parent node.</param>
    ///<param name="browseable">Browseable to add.</param>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    public void AddExtension([NotNull] object parentNode, [NotNull] IBrowseable browseable)
    {
        if (parentNode == null) throw new ArgumentNullException("parentNode");
        if (browseable == null) throw new ArgumentNullException("browseable");
        Contract.EndContractBlock();

        ISet<IBrowseable> browseables;
        // The set is created and registered on first use, so parents with no extensions have no
        // dictionary entry.
        if (!FindExtension(parentNode, out browseables))
        {
            browseables = new HashSet<IBrowseable>();
            Extensions.Add(parentNode, browseables);
        }
        // The HashSet ignores a browseable already registered for this parent (by its equality),
        // so adding the same one twice does not change the sources.
        browseables.Add(browseable);
    }

    ///<summary>
    /// Returns an <see cref="IEnumerable{T}"/> collection of the browseables for a specific parent node.
    ///</summary>
    ///<param name="parentNode">Parent node.</param>
    ///<returns><see cref="IEnumerable{T}"/> collection containing browseable objects for a specific parent node.</returns>
    protected override IEnumerable<IBrowseable> GetBrowseablesForParentNode(object parentNode)
    // Parent node cannot be null; if the call comes from the outside, the interface expectation is that parentNode is not null.
    {
        if (parentNode == null) throw new ArgumentNullException("parentNode");
        Contract.EndContractBlock();

        // The base browseable always comes first, followed by the extensions for this parent in
        // the set's enumeration order; that order decides which source CreateNode uses and where
        // the base's results sit in the browse output.
        IEnumerable<IBrowseable> returnValue = EnumerableUtilities.One(BaseBrowseable).Concat(GetExtensionBrowseables(parentNode));
        return returnValue;
    }

    #endregion

    #region Protected methods

    ///<summary>
    /// Returns extension <see cref="IBrowseable"/> objects for a specified parent node.
    ///</summary>
    ///<param name="parentNode">Parent node.</param>
    ///<returns><see cref="IEnumerable{T}"/> collection containing extension browseable objects for a specific parent node.</returns>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Browseables")]
    [NotNull]
    protected virtual IEnumerable<IBrowseable> GetExtensionBrowseables([NotNull] object parentNode)
    {
        if (parentNode == null) throw new ArgumentNullException("parentNode");
        Contract.EndContractBlock();

        IEnumerable<IBrowseable> returnValue;
        ISet<IBrowseable> browseables;
        if (Extensions.TryGetValue(parentNode, out browseables))
        {
            // The stored set itself is returned, not a copy, so adding an extension for this
            // parent while a multi-browseable call is still enumerating it makes the HashSet
            // enumeration throw InvalidOperationException.
            returnValue = browseables;
        }
        else
        {
            // A parent never passed to AddExtension gets no extensions, which leaves only the base
            // browseable.
            returnValue = Enumerable.Empty<IBrowseable>();
        }
        return returnValue;
    }

    #endregion

    /// <summary>
    /// AddExtension uses this lookup to decide whether a set for this parent already exists; on
    /// false, the out set is not used and a new one is created.
    /// </summary>
    private bool FindExtension([NotNull] object parentNode, [CanBeNull] out ISet<IBrowseable> browseables)
    {
        return Extensions.TryGetValueWithContract(parentNode, out browseables);
    }
}

}
