using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// Base class for all the exceptions related to live binding.
    /// </summary>
    [Serializable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [CLSCompliant(true)]
    public class BindingException : Exception
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public BindingException()
            : this(Resource1.BindingException_DefaultMessage)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">The message for the error condition.</param>
        public BindingException([NotNull, LocalizationRequired] string message)
            : base(message)
        {
            // The base constructor has already run when this check executes, so a null message
            // ends in ArgumentNullException rather than the default message that the parameterless
            // constructor supplies.
            Contract.Requires<ArgumentNullException>(message != null, nameof(message));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">The message for the error condition.</param>
        /// <param name="innerException">The nested inner exception.</param>
        public BindingException([NotNull, LocalizationRequired] string message, [CanBeNull] Exception innerException)
            : base(message, innerException)
        {
            // A null inner exception is allowed and simply means there is no underlying cause;
            // only the message must be non-null.
            Contract.Requires<ArgumentNullException>(message != null, nameof(message));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info">The serialization info object.</param>
        /// <param name="context">The streaming context.</param>
        protected BindingException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The formatter calls this constructor to rebuild the exception on the receiving side,
            // so derived types must chain to it to restore the message and inner exception.
            Contract.Requires<ArgumentNullException>(info != null, nameof(info));
        }
        #endregion // Constructors

        #region ISerializable Members

        /// <summary>
        /// Sets the serialization info with the data that are necessary to serialize this exception.
        /// </summary>
        /// <param name="info">The serializing info.</param>
        /// <param name="context">The streaming context.</param>
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Contract.Requires<ArgumentNullException>(info != null, nameof(info));
            // This class adds no fields, so the base call writes everything needed. A derived type
            // that adds state must override this method, store that state and still call the base.
            base.GetObjectData(info, context);
        }

        #endregion // ISerializable Members
    }
}
