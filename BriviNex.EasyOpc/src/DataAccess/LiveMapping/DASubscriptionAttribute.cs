namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

#endregion

/// <summary>
/// Specifies the subscription parameters (update rate, percent deadband and locale) for a type or a member and
/// the nodes below it.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct |
    AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Event)]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
[ComVisible(false)]
public sealed class DASubscriptionAttribute : Attribute
{
    /// <summary>
    /// Initializes a new instance with the default subscription parameters.
    /// </summary>
    public DASubscriptionAttribute()
    {
        Locale = DAGroupParameters.DefaultLocale;
        PercentDeadband = DAGroupParameters.DefaultPercentDeadband;
        RequestedUpdateRate = DAGroupParameters.DefaultRequestedUpdateRate;
    }

    /// <summary>
    /// The language (LCID) to be used by the server when returning values; 0 for the server's default.
    /// </summary>
    public int Locale { get; set; }

    /// <summary>
    /// The percent change in an item value that will cause an update.
    /// </summary>
    public float PercentDeadband { get; set; }

    /// <summary>
    /// The requested update rate, in milliseconds.
    /// </summary>
    public int RequestedUpdateRate { get; set; }
}
}
