/*
 * Describes a host to browse: a named computer, the local host, or the AnyHostName wildcard that
 * HostNameMatch treats as matching every name. A node can also carry a HostElement with gathered
 * details. FromComputerBrowseNode converts a ComputerBrowseNode into this form. Equality uses both
 * the name and the HostElement, while hashing uses the name alone.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Networking;
using BriviNex.BaseLib.Network;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Browsing
{
/// <summary>
/// Represents a hosting element; an actual computer or a browsing wildcard; that can be browsed.
/// </summary>
[TypeConverterAttribute(typeof(ExpandableObjectConverter))]
[DesignableAttribute]
[FacetAttribute(@"BriviNex.BaseLib.Forms.Browsing.HostBrowseNodeContent, BriviNex.BaseLibForms, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(IContent), @"{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
[System.Runtime.InteropServices.ComVisibleAttribute(false)]
[CLSCompliant(true)]
public class HostBrowseNode
{
public const string AnyHostName = "";

public HostBrowseNode([NotNull] string hostName)
    : this(hostName, null)
{
    Contract.Requires<ArgumentNullException>(hostName != null, "hostName");
}

/// <summary>
/// Takes its name from the element, so HostName and HostElement start out consistent; the element
/// stays attached and takes part in Equals.
/// </summary>
public HostBrowseNode([NotNull] HostElement hostElement)
    : this(hostElement.HostName, hostElement)
{
}

[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
private HostBrowseNode([NotNull] string hostName, [CanBeNull] HostElement hostElement)
{
    HostName = hostName;
    HostElement = hostElement;
}

[NotNull]
public static HostBrowseNode Any
{
    // Any and Local build a new instance on each read, so callers compare them with Equals or ==,
    // which match by value rather than by reference.
    get { return new HostBrowseNode(AnyHostName); }
}

[NotNull]
public static HostBrowseNode Local
{
    get { return new HostBrowseNode("localhost"); }
}

public static bool operator == ([CanBeNull] HostBrowseNode left, [CanBeNull] HostBrowseNode right)
{
    return Object.Equals(left, right);
}

public static bool operator != ([CanBeNull] HostBrowseNode left, [CanBeNull] HostBrowseNode right)
{
    return !Object.Equals(left, right);
}

[NotNull]
[SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
public static HostBrowseNode FromComputerBrowseNode([CanBeNull] ComputerBrowseNode computerBrowseNode)
{
    // The order of checks matters. A null node maps to the wildcard. An attached ComputerElement
    // takes precedence over the IsAny and IsLocal flags, so its details carry over. Only a plain
    // named computer falls through to its lowercased machine name; for example, a MachineName of
    // SERVER1 yields the HostName server1.
    if (computerBrowseNode == null)
        return new HostBrowseNode(AnyHostName);
    ComputerElement computerElement = computerBrowseNode.ComputerElement;
    if (computerElement != null)
        return new HostBrowseNode(HostElement.FromComputerElement(computerElement));
    if (computerBrowseNode.IsAny)
        return Any;
    if (computerBrowseNode.IsLocal)
        return Local;
    return new HostBrowseNode(computerBrowseNode.MachineName.ToLowerInvariant());
}

[DefaultValue(null)]
[CanBeNull]
[Description("Contains information gathered about a host.")]
public HostElement HostElement { get; set; }

[Description("The name of the host.")]
[NotNull]
[DefaultValue("localhost")]
[InvalidValue(null, typeof(ArgumentNullException))]
public string HostName
{
    get { return _hostName; }
    set
    {
        Contract.Requires(value != null);
        _hostName = value;
    }
}

[Category("Classification")]
[Description("Determines whether the node represents a non-specific host.")]
[DefaultValue(false)]
public bool IsAny
{
    [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
    get { return HostName == AnyHostName; }
}

[Category("Classification")]
[Description("Determines whether the host name is a local host.")]
[DefaultValue(true)]
public bool IsLocal
{
    get { return HostNameUtilities.IsLocal(HostName); }
}

public override bool Equals([CanBeNull] object obj)
{
    if (ReferenceEquals(null, obj))
        return false;
    if (ReferenceEquals(this, obj))
        return true;
    if (obj.GetType() != GetType())
        return false;
    return Equals((HostBrowseNode) obj);
}

/// <summary>
/// The wildcard matches any other name without consulting HostNameUtilities; otherwise the
/// comparison is delegated, with the other name passed first.
/// </summary>
public bool HostNameMatch([NotNull] string otherHostName)
{
    Contract.Requires<ArgumentNullException>(otherHostName != null, "otherHostName");

    // The code
    if (IsAny)
        return true;
    return HostNameUtilities.Match(otherHostName, HostName);
}

public override int GetHashCode()
{
    // Hashes HostName only, which stays consistent with Equals because equal nodes share a name;
    // HostName has a public setter, so renaming a node changes its hash.
    return HostName.GetHashCode();
}

public override string ToString()
{
    return HostName;
}

[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
protected bool Equals([NotNull] HostBrowseNode other)
{
    Contract.Requires<ArgumentNullException>(other != null, "other");

    // The code
    if (ReferenceEquals(this, other))
        return true;
    // Names are compared with ordinal string equality, so Server1 and server1 make different
    // nodes; the HostElement values must also be equal, or both null.
    return Equals(other.HostName, HostName) && Equals(other.HostElement, HostElement);
}

private string _hostName;

}

}
