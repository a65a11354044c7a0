using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Annotations;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.LiveMapping
{

#region Public types

/// -------------------------------------------------------------------------------------------------------------------
/// <summary>
/// Abstract data connection.
/// </summary>
/// <remarks>
/// Instances of classes derived from this class are used as the argument of
/// the <see cref="DataEventArgs.Connection"/> property.
/// </remarks>
/// -------------------------------------------------------------------------------------------------------------------
/// <threadsafety static="true" instance="false"/>
/// -------------------------------------------------------------------------------------------------------------------
[ComVisible(false)]
[CLSCompliant(true)]
[Designable]
public abstract class AbstractMappingTarget
{
    /// <summary>
    /// Returns the value of the actual binding.
    /// </summary>
    [CanBeNull]
    public abstract object GetValue([NotNull] Type dataType);

    /// <summary>
    /// Sets the value of the actual binding.
    /// </summary>
    public abstract void SetValue([NotNull] Type dataType, [CanBeNull] object value);
}

#endregion

}
