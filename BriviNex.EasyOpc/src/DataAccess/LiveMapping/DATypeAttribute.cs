namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

#endregion

/// <summary>
/// Specifies a type whose members are mapped to OPC Data Access nodes.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[ComVisible(false)]
[MeansImplicitUse]
public sealed class DATypeAttribute : Attribute
{
}
}
