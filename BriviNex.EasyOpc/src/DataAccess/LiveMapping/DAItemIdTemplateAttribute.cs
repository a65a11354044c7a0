namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

#endregion

/// <summary>
/// Specifies the templates from which the node paths and item IDs of the members of a type are produced,
/// except for members that specify their own. The templates may use the macros ParentNodePath, ParentItemId
/// and BrowseName.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
[ComVisible(false)]
public sealed class DAItemIdTemplateAttribute : Attribute
{
    /// <summary>
    /// Template of the item IDs; <b>null</b> for none.
    /// </summary>
    [CanBeNull]
    public string ItemIdTemplateString { get; set; }

    /// <summary>
    /// Template of the node paths; <b>null</b> for none.
    /// </summary>
    [CanBeNull]
    public string NodePathTemplateString { get; set; }
}
}
