namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

#endregion

/// <summary>
/// Specifies a member that is mapped to an OPC Data Access folder (a branch of the address space).
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Event)]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[ComVisible(false)]
[MeansImplicitUse]
public sealed class DAFolderAttribute : Attribute
{
}
}
