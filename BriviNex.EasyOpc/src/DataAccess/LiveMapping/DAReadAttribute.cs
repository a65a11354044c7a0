namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

#endregion

/// <summary>
/// Specifies the read parameters (data source and value age) for a type or a member and the nodes below it.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct |
    AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Event)]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
[ComVisible(false)]
public sealed class DAReadAttribute : Attribute
{
    /// <summary>
    /// Initializes a new instance with the default read parameters.
    /// </summary>
    public DAReadAttribute()
    {
        DataSource = DAReadParameters.DefaultDataSource;
        ValueAge = DAReadParameters.DefaultValueAge;
    }

    /// <summary>
    /// The data source (memory, cache or device) of the read.
    /// </summary>
    public DADataSource DataSource { get; set; }

    /// <summary>
    /// The maximum age of the value read from the cache, in milliseconds.
    /// </summary>
    public int ValueAge { get; set; }
}
}
