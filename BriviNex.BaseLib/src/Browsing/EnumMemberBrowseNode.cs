/*
 * Wraps one enum member as a browse node that holds its value and its name, and it is shown in
 * property grids as an expandable object. Equality depends on the exact runtime type, the value
 * and the name. The == and != operators go through that same Equals, so two separately built nodes
 * for the same member compare equal.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using CodeContract = System.Diagnostics.Contracts.Contract;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Browsing
{
/// <summary>
/// Represents an enumerator element of a single enum type, used as a browsing node by <see cref="EnumMemberBrowseable{TEnum}"/>.
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(false)]
[TypeConverterAttribute(typeof(ExpandableObjectConverter))]
[DesignableAttribute]
public class EnumMemberBrowseNode<TEnum> where TEnum: struct
{

/// <summary>
/// Both arguments are stored as given; the name is the text that ToString returns, so it is what a
/// browser displays for the node.
/// </summary>
public EnumMemberBrowseNode(TEnum value, [NotNull] string name)
{
    CodeContract.Requires<ArgumentNullException>((object)value != null, "value");
    CodeContract.Requires<ArgumentNullException>(name != null, "name");

    // The code
    Value = value;
    Name = name;
}

/// <summary>
/// The enumerator value.
/// </summary>
[Description("The enumerator value.")]
[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
public TEnum Value { get; private set; }

/// <summary>
/// The enumerator name.
/// </summary>
[NotNull]
[DefaultValue("")]
[Description("The enumerator name.")]
public string Name { get; private set; }

#region Overrides

public override bool Equals([CanBeNull] object obj)
{
    if (ReferenceEquals(null, obj))
        return false;
    if (ReferenceEquals(this, obj))
        return true;
    // Compares exact types, so a node of a derived type never equals a base node with the same
    // value and name, and Equals stays symmetric.
    if (obj.GetType() != GetType())
        return false;
    return Equals((EnumMemberBrowseNode<TEnum>)obj);
}

public override int GetHashCode()
{
    unchecked
    {
        // XORs the hashes of the two fields that Equals compares, so equal nodes always get equal
        // hashes.
        return (Value.GetHashCode() ^ Name.GetHashCode());
    }
}

public override string ToString()
{
    return Name;
}

#endregion

public static bool operator == ([CanBeNull] EnumMemberBrowseNode<TEnum> left, [CanBeNull] EnumMemberBrowseNode<TEnum> right)
{
    return Object.Equals(left, right);
}

public static bool operator != ([CanBeNull] EnumMemberBrowseNode<TEnum> left, [CanBeNull] EnumMemberBrowseNode<TEnum> right)
{
    return !Object.Equals(left, right);
}

[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
protected bool Equals([NotNull] EnumMemberBrowseNode<TEnum> other)
{
    Contract.Requires<ArgumentNullException>(other != null, "other");

    // Smallest possible code
    if (ReferenceEquals(this, other))
        return true;
    return Equals(other.Value, Value) && Equals(other.Name, Name);
}

/// <summary>
/// Follows the designer serialization convention: Value is persisted only when it differs from
/// default(TEnum), the zero value of the enum.
/// </summary>
protected bool ShouldSerializeValue()
{
    return ! Value.Equals(default(TEnum));
}

}

}
