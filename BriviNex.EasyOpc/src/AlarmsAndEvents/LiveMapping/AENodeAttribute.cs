namespace BriviNex.EasyOpc.AlarmsAndEvents.LiveMapping
{
#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

#endregion

/// <summary>
/// Specifies an Alarms &amp; Events Condition Class member that represents an Event Category node. A browse path or qualified name of the node may be defined.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Event)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
[ComVisible(false)]
[MeansImplicitUse]
public sealed class AENodeAttribute : Attribute
{
    /// <summary>
    /// Relative browse path that locates the Event Category node.
    /// </summary>
    [CanBeNull]
    public string BrowsePath { get; set; }

    /// <summary>
    /// Qualified name of the Event Category node.
    /// </summary>
    [CanBeNull]
    public string QualifiedName { get; set; }
}
}
