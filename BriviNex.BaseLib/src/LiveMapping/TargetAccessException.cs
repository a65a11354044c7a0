namespace BriviNex.BaseLib.LiveMapping
{

#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;

using JetBrains.Annotations;

using BriviNex.BaseLib.Runtime.Serialization.Extensions;

#endregion

/// <summary>
/// Represents errors that occur during access to a mapping target.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[Serializable]
public class TargetAccessException : Exception
{

/// <summary>
/// Initializes a new instance of the <see cref="TargetAccessException" /> class.
/// </summary>
/// <param name="message">The exception message that will be displayed to the user.</param>
/// <param name="mappingTarget">The mapping target being accessed.</param>
public TargetAccessException([LocalizationRequired(true)][NotNull] string message, [NotNull] AbstractMappingTarget mappingTarget)
    : this(message, null, mappingTarget)
{
    // This overload passes a null inner exception to the main constructor, which already enforces
    // these conditions.
    Contract.Requires<ArgumentNullException>(message != null);
    Contract.Requires<ArgumentNullException>(mappingTarget != null);
}

/// <summary>
/// Initializes a new instance of the <see cref="TargetAccessException" /> class.
/// </summary>
/// <param name="message">The exception message that will be displayed to the user.</param>
/// <param name="innerException">The inner exception.</param>
/// <param name="mappingTarget">The mapping target being accessed.</param>
public TargetAccessException([NotNull][LocalizationRequired(true)] string message, [CanBeNull] Exception innerException, [NotNull] AbstractMappingTarget mappingTarget)
    : base(message, innerException)
{
    Contract.Requires<ArgumentNullException>(message != null);
    Contract.Requires<ArgumentNullException>(mappingTarget != null);

    // MappingTarget is set only here and in the serialization constructor, so it is never null
    // after construction.
    this.MappingTarget = mappingTarget;
}

/// <summary>
/// Initializes a new instance of the <see cref="TargetAccessException"/> class.
/// </summary>
/// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
/// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
protected TargetAccessException([NotNull] SerializationInfo info, StreamingContext context)
    : base(info, context)
{
    // The key read here must match the "MappingTarget" key written in GetObjectData, or
    // deserialization fails.
    Contract.Requires<ArgumentNullException>(info != null);

    // GetObjectNotNull rejects a missing or null entry, keeping MappingTarget non-null after a
    // round trip.
    this.MappingTarget = info.GetObjectNotNull<AbstractMappingTarget>("MappingTarget");
}

/// <summary>
/// Gets the mapping target accessed.
/// </summary>
[NotNull]
public AbstractMappingTarget MappingTarget { get; private set; }

/// <summary>
/// When overridden in a derived class, sets the <see cref="SerializationInfo"/> with information about the exception.
/// </summary>
/// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
/// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
[SecurityCritical]
[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
{
    Contract.Requires<ArgumentNullException>(info != null);
    Contract.Requires(info != null);

    // The base data goes in first so message, inner exception and stack trace survive alongside
    // the mapping target.
    base.GetObjectData(info, context);
    // The mapping target is stored whole, so it must itself be serializable for the exception to
    // cross a serialization boundary.
    info.AddValue("MappingTarget", this.MappingTarget);
}
}

}
