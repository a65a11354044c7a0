/*
 * Exposes every member of the enum type TEnum as a flat list of selectable leaves under any parent
 * node. Each BrowseLeaves call builds these leaves fresh as EnumMemberBrowseNode instances. There
 * are never branches, so BrowseBranches, GetAddableBranchTypes and IsBranch report none, and
 * CreateNode always throws instead of creating a node. IsLeaf, IsSelectable and MatchNode accept
 * only nodes of the kind that BrowseLeaves produces. Nothing is cached, so InvalidateCache does
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CodeContract = System.Diagnostics.Contracts.Contract;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Browsing
{

/// <summary>
/// Provides browsing of an enumerator elements of a single enum type. The flat mode only is provided.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[System.Runtime.InteropServices.ComVisibleAttribute(false)]
public class EnumMemberBrowseable<TEnum>: IBrowseable where TEnum: struct
{

#region Implementation of IBrowseable

public void BrowseBranches(object parentNode, object nodeFilter,
    out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
{
    CodeContract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

    // The code
    branches = Enumerable.Empty<object>();
    exceptions = Enumerable.Empty<Exception>();
}

public void BrowseLeaves(object parentNode, object nodeFilter,
    out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
{
    CodeContract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

    // The code
    var type = typeof(TEnum);
    // Enum.GetValues throws ArgumentException when TEnum is a struct that is not an enum, because
    // the constraint only requires a value type. Values come back ordered by unsigned magnitude,
    // so for enum { B = 2, A = 1 } the leaves are A, then B.
    var enumValues = Enum.GetValues(type);
    var enumMemberBrowseNodes = new List<EnumMemberBrowseNode<TEnum>>();
    for (int i = 0; i < enumValues.GetLength(0); i++)
    {
        object enumValue = enumValues.GetValue(i);
        var enumMemberValue = (TEnum)enumValue;
        // Each node gets the member name for its value, and ToString later shows that name.
        enumMemberBrowseNodes.Add(new EnumMemberBrowseNode<TEnum>(enumMemberValue, Enum.GetName(type, enumValue)));
    }

    leaves = enumMemberBrowseNodes;
    exceptions = Enumerable.Empty<Exception>();
}

public void CreateNode(object parentNode, Type type, string name,
    out object node, out Exception exception)
{
    // Creation is unsupported for any type: once the argument checks pass, the method always
    // throws an ArgumentException that names the requested type.
    CodeContract.Requires<ArgumentNullException>(parentNode != null, "parentNode");
    CodeContract.Requires<ArgumentNullException>(type != null, "type");
    CodeContract.Requires<ArgumentNullException>(name != null, "name");

    // The code
    throw new ArgumentException(
        String.Format(System.Globalization.CultureInfo.CurrentCulture,
        "Node of type '{0}' cannot be created by this enum member browseable.", type), "type");
}

public IEnumerable<Type> GetAddableBranchTypes(object parentNode)
{
    CodeContract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

    // Smallest possible code
    return Enumerable.Empty<Type>();
}

public IEnumerable<Type> GetAddableLeafTypes(object parentNode)
{
    CodeContract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

    // Smallest possible code
    return Enumerable.Empty<Type>();
}

/// <summary>
/// Reports children whenever the enum has members, matching what BrowseLeaves returns.
/// </summary>
public void HasChildren(object parentNode, out bool parentHasChildren, out IEnumerable<Exception> exceptions)
{
    // Agrees with BrowseLeaves: the result is true exactly when the enum declares at least one
    // member, so an empty enum reports no children.
    CodeContract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

    // The code
    parentHasChildren = Enum.GetValues(typeof(TEnum)).Length > 0;
    exceptions = Enumerable.Empty<Exception>();
}

public void InvalidateCache(object parentNode)
{
    CodeContract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

    // Smallest possible code (nothing can be invalidated)
}

public bool IsBranch(object parentNode, object node)
{
    CodeContract.Requires<ArgumentNullException>(node != null, "node");

    // Smallest possible code
    bool isBranch = false;
    return isBranch;
}

public bool IsLeaf(object parentNode, object node)
{
    // Any EnumMemberBrowseNode of this TEnum counts as a leaf, whatever parentNode is; nodes built
    // for a different enum type do not.
    CodeContract.Requires<ArgumentNullException>(node != null, "node");

    // The code
    bool isLeaf = node is EnumMemberBrowseNode<TEnum>;
    return isLeaf;
}

public bool IsSelectable(object parentNode, object node)
{
    CodeContract.Requires<ArgumentNullException>(node != null, "node");

    // The code
    bool isSelectable = node is EnumMemberBrowseNode<TEnum>;
    return isSelectable;
}

/// <summary>
/// Matches on Value alone, unlike Equals, which also compares Name. Both arguments must be nodes of
/// this TEnum; otherwise the result is false, even for equal objects of another type.
/// </summary>
public bool MatchNode(object parentNode, object nodeA, object nodeB)
{
    CodeContract.Requires<ArgumentNullException>(nodeA != null, "nodeA");
    CodeContract.Requires<ArgumentNullException>(nodeB != null, "nodeB");

    // The code
    var enumMemberBrowseNodeA = nodeA as EnumMemberBrowseNode<TEnum>;
    var enumMemberBrowseNodeB = nodeB as EnumMemberBrowseNode<TEnum>;
    var same = (enumMemberBrowseNodeA != null) && (enumMemberBrowseNodeB != null) &&
        enumMemberBrowseNodeA.Value.Equals(enumMemberBrowseNodeB.Value);
    return same;
}

#endregion

}

}
