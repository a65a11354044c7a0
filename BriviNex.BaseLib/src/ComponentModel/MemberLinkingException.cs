using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Security;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComponentModel
{

#region Public Exception Classes

// ====================================================================
// Library-specific exception

/// -------------------------------------------------------------------------------------------------------------------
/// <summary>
/// Exception resulting from problems during linking members while mapping objects.
/// </summary>
/// -------------------------------------------------------------------------------------------------------------------
[Serializable]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[Designable]
[ComVisible(false)]
[CLSCompliant(true)]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.34.205.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class MemberLinkingException : Exception
{
    // ----------------------------------------------------------------
    /// <summary>
    /// Constructor.
    /// </summary>
    /// ----------------------------------------------------------------
    public MemberLinkingException()
        : this(Resource1.MemberLinkingException_DefaultMessage)
    {
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="message">
    /// Message describing the error.
    /// </param>
    /// ----------------------------------------------------------------
    public MemberLinkingException([NotNull] [LocalizationRequired] string message)
        : base(message)
    {
        // The default constructor routes through this overload, so the resource message must not
        // be null.
        Contract.Requires<ArgumentNullException>(message != null);
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="message">
    /// Message describing the error.
    /// </param>
    /// <param name="innerException">
    /// Exception that is the root cause of this exception.
    /// </param>
    /// ----------------------------------------------------------------
    public MemberLinkingException([NotNull] [LocalizationRequired] string message, [CanBeNull] Exception innerException)
        : base(message,
        innerException)
    {
        Contract.Requires<ArgumentNullException>(message != null);
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Constructor used by the run-time serialization mechanisms.
    /// </summary>
    /// <param name="info">
    /// Serialization info.
    /// </param>
    /// <param name="context">
    /// Streaming context.
    /// </param>
    /// ----------------------------------------------------------------
    protected MemberLinkingException([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        Contract.Requires<ArgumentNullException>(info != null);
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Sets the <see cref="SerializationInfo"/> with information about the exception.
    /// </summary>
    /// <param name="info">
    /// The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.
    /// </param>
    /// <param name="context">
    /// The <see cref="StreamingContext"/> that contains contextual information about the source or destination.
    /// </param>
    /// ----------------------------------------------------------------
    [SecurityCritical] // for safety
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        Contract.Requires<ArgumentNullException>(info != null);
        Contract.Requires(info != null);

        // No extra fields are held, so the base state is all that is serialized; the
        // deserialization constructor restores it through the base constructor.
        base.GetObjectData(info, context);
    }
}

#endregion

}
