namespace BriviNex.BaseLib.LiveMapping
{

#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

#endregion

/// <summary>
/// Custom type of the <see cref="EventArgs"/> class that can hold some user data.
/// This <c>Generic</c> version of <see cref="DataEventArgs"/> also exposes the data and the target object via typed public properties.
/// </summary>
[ComVisible(false)]
public class DataEventArgs<TData, TTarget> : DataEventArgs<TData>
    where TTarget : class
{

/// <summary>
/// Initializes a new instance of the <see cref="DataEventArgs&lt;TData, TTarget&gt;" /> class.
/// </summary>
/// <param name="data">The value of the new <see cref="DataEventArgs.Data"/> property.</param>
/// <param name="targetObject">The value of the new <see cref="DataEventArgs.TargetObject"/> property.</param>
public DataEventArgs([CanBeNull] TData data, [CanBeNull] TTarget targetObject)
    : base(data, targetObject)
{
}

/// <summary>
/// Gets the object to which the event is sent.
/// </summary>
[CanBeNull]
[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
public new TTarget TargetObject
{
    // TTarget is a reference type, so a null target casts to null without throwing; a target of
    // another type throws InvalidCastException.
    get { return (TTarget)base.TargetObject; }
}
}

}
