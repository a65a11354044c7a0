namespace BriviNex.EasyOpc.AlarmsAndEvents.LiveMapping
{
#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

#endregion

/// <summary>
/// Specifies the qualified name template used as an optional base for qualified names of all its members,
/// except those that specify their own qualified names.
/// Can only be used on an Alarms &amp; Events Condition Class.
/// </summary>
[AttributeUsage(AttributeTargets.Struct | AttributeTargets.Class)]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
[ComVisible(false)]
public sealed class AEQualifiedNameTemplateAttribute : Attribute
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="templateString">String defining how the optional qualified name base should be produced.</param>
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")] 
    public AEQualifiedNameTemplateAttribute([CanBeNull] string templateString)
    {
        // Stored as given: null or an empty string is kept, not checked or replaced. This gives a
        // class no qualified name base of its own, while members that set their own qualified
        // names are not affected.
        TemplateString = templateString;
    }

    /// <summary>
    /// Returns the template string.
    /// </summary>
    [CanBeNull]
    public string TemplateString { get; private set; }
}
}
