namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

#endregion

/// <summary>
/// Specifies a member that represents an OPC Data Access node. A browse path, node path or item ID of the node
/// may be defined; what is not defined is derived from the member name and the templates of the containing type.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Event)]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
[ComVisible(false)]
[MeansImplicitUse]
public sealed class DANodeAttribute : Attribute
{
    /// <summary>
    /// Relative browse path that locates the node; <b>null</b> stands for the escaped member name.
    /// </summary>
    [CanBeNull]
    public string BrowsePath { get; set; }

    /// <summary>
    /// Determines whether the node is mapped only when the deferred mapping function of the mapper is called.
    /// </summary>
    public bool Deferred { get; set; }

    /// <summary>
    /// Item ID of the node.
    /// </summary>
    [CanBeNull]
    public string ItemId { get; set; }

    /// <summary>
    /// Node path of the node.
    /// </summary>
    [CanBeNull]
    public string NodePath { get; set; }
}
}
