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
/// Specifies an Alarms &amp; Events Condition Class that represents an Alarms &amp; Events ObjectType's TypeDefinition.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[ComVisible(false)]
[MeansImplicitUse]
public sealed class AETypeAttribute : Attribute
{
}
}
