using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Linking
{
    /// <summary>
    /// <b>MemberLinkingException</b> is an exception that is thrown by member linking logic.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Note that this class should have been defined as abstract, but there is a conflict with Mono here, and it apparently
    /// does not like the <see cref="SerializableAttribute"/> on an abstract class. It could be removed,
    /// but it is better to keep it in all places possible, in case someone tries to recompile/build something in their
    /// serialization path.
    /// </para>
    /// </remarks>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class MemberLinkingException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MemberLinkingException"/> class with the
        /// default exception message.
        /// </summary>
        public MemberLinkingException()
            : this(Resource1.MemberLinkingException_DefaultMessage)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MemberLinkingException"/>
        /// class with a specified error message.
        /// </summary>
        /// <param name="message">
        /// The message that describes the error.
        /// </param>
        public MemberLinkingException([LocalizationRequired, NotNull] string message)
            : base(message)
        {
            // Debug.Assert breaks into the debugger in debug builds, while Contract.Requires
            // throws ArgumentNullException only where the contract rewriter keeps preconditions.
            Debug.Assert(message != null);
            // The null check runs after the base constructor has already stored the message,
            // because the constructor chaining runs first.
            Contract.Requires<ArgumentNullException>(message != null, nameof(message));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MemberLinkingException"/>
        /// class with a specified error message and a reference to the inner exception that is the
        /// cause of this exception.
        /// </summary>
        /// <param name="message">
        /// The message that describes the error.
        /// </param>
        /// <param name="innerException">
        /// The exception that is the cause of the current exception. If the <paramref name="innerException"/>
        /// parameter is not a null reference, the current exception is raised in a
        /// <see langword="catch"/> block that handles the inner exception.
        /// </param>
        public MemberLinkingException([LocalizationRequired, NotNull] string message, [CanBeNull] Exception innerException)
            : base(message, innerException)
        {
            Debug.Assert(message != null);
            Contract.Requires<ArgumentNullException>(message != null, nameof(message));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MemberLinkingException"/> class with
        /// serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext" /> that contains contextual information about the source or destination.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="info"/> parameter is a <see langword="null" /> reference.</para>
        /// </exception>
        protected MemberLinkingException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // In a serialization constructor the base constructor would already have failed on a
            // null info, so these checks mainly document the precondition.
            Debug.Assert(info != null);
            Contract.Requires<ArgumentNullException>(info != null, nameof(info));
        }

        /// <summary>
        /// When overridden in a derived class, sets the <see cref="SerializationInfo" />
        /// with information about the exception.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext" /> that contains contextual information about the source or destination.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="info"/> parameter is a <see langword="null" /> reference.</para>
        /// </exception>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // A public override keeps the base precondition so that callers get the same
            // ArgumentNullException contract.
            Contract.Requires<ArgumentNullException>(info != null, nameof(info));
            Debug.Assert(info != null);

            // No extra state is added, so the base data alone makes the round trip through
            // serialization complete.
            base.GetObjectData(info, context);
        }
    }
}
