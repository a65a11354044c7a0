namespace BriviNex.BaseLib.LiveMapping
{
#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

#endregion

/// <summary>
/// Custom type of the <see cref="EventArgs"/> class that can hold some user data.
/// This <c>Generic</c> version of <see cref="DataEventArgs"/> also exposes the data via a typed public property.
/// </summary>
[ComVisible(false)]
public class DataEventArgs<TData> : DataEventArgs
{

/// <summary>
/// Initializes a new instance of the <see cref="DataEventArgs&lt;TData&gt;" /> class.
/// </summary>
/// <param name="data">The value of the new <see cref="DataEventArgs.Data"/> property.</param>
/// <param name="targetObject">The value of the new <see cref="DataEventArgs.TargetObject"/> property.</param>
[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
public DataEventArgs([CanBeNull] TData data, [CanBeNull] object targetObject)
    : base(data, targetObject)
{
}

/// <summary>
/// Gets the data of the event.
/// </summary>
[CanBeNull]
[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
public new TData Data
{
    get
    {
        // The base Data is read through base so the untyped value stays the single stored copy
        // shared by both properties.
        object value = base.Data;
        // Null maps to default(TData), so for a value type such as int a missing value reads as 0
        // instead of failing the unboxing cast.
        if (value == null)
            return default(TData);
        // A stored value of another type throws InvalidCastException here, not at construction.
        return (TData)value;
    }
}
}

}
