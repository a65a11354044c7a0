namespace BriviNex.BaseLib.LiveMapping
{

#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

#endregion

/// <summary>
/// Custom type of the <see cref="EventArgs"/> class that can hold some user data.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Designable]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class DataEventArgs : EventArgs
{

/// <summary>
/// Initializes a new instance of <see cref="DataEventArgs"/> class.
/// </summary>
/// <param name="data">The value of the new shared <see cref="Data"/> property.</param>
/// <param name="targetObject">The value of the new shared <see cref="TargetObject"/> property.</param>
[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
public DataEventArgs([CanBeNull] object data, [CanBeNull] object targetObject)
{
    // Both values are stored as given; null is allowed for each and is never replaced.
    this.Data = data;
    // TargetObject lets a handler reach the object the mapping wrote to without relying on the
    // event sender.
    this.TargetObject = targetObject;
}

/// <summary>
/// Gets the data.
/// </summary>
/// <value>
/// The data.
/// </value>
[Description("The data of the event.")]
[CanBeNull]
[DefaultValue(null)]
public object Data { get; private set; }

/// <summary>
/// Gets the target object of the mapping.
/// </summary>
/// <value>
/// The target object of the mapping.
/// </value>
[Description("The target object of the mapping.")]
[CanBeNull]
[DefaultValue(null)]
public object TargetObject { get; private set; }

}

}
