using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.LiveMapping
{
    /// <summary>
    ///    The exception that is thrown when a mapping exception occurs.
    /// </summary>
    [Serializable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    public class MappingException : Exception
    {
        /// <summary>
        ///    Initializes a new instance of the <see cref="MappingException"/> class.
        /// </summary>
        public MappingException()
            : this(Resource1.MappingException_DefaultMessage)
        {
        }

        /// <summary>
        ///    Initializes a new instance of the <see cref="MappingException"/> class.
        /// </summary>
        /// <param name="message">
        ///    The exception message.
        /// </param>
        public MappingException([NotNull, LocalizationRequired(true)] string message)
            : base(message)
        {
            // The base constructor accepts null, so this check is what enforces a non-null
            // message.
            if (message == null) throw new ArgumentNullException(nameof(message));
        }

        /// <summary>
        ///    Initializes a new instance of the <see cref="MappingException"/> class.
        /// </summary>
        /// <param name="message">
        ///    The exception message.
        /// </param>
        /// <param name="innerException">
        ///    The inner exception.
        /// </param>
        public MappingException([NotNull, LocalizationRequired(true)] string message, [CanBeNull] Exception innerException)
            : base(message, innerException)
        {
            // Same rule as the single-argument constructor; the inner exception may be null.
            if (message == null) throw new ArgumentNullException(nameof(message));
        }

        /// <summary>
        ///    Initializes a new instance of the <see cref="MappingException"/> class.
        /// </summary>
        /// <param name="info">
        ///    The serialization information.
        /// </param>
        /// <param name="context">
        ///    The streaming context.
        /// </param>
        protected MappingException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Runs after the base deserialization constructor, which reads info first.
            if (info == null) throw new ArgumentNullException(nameof(info));
        }
        
        /// <summary>
        ///    When overridden in a derived class, sets the <see cref="SerializationInfo"/> with information about the exception.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Checked before the base call so a null info gives an argument error naming info.
            if (info == null) throw new ArgumentNullException(nameof(info));
            // No extra fields are stored; the base data suffices for round-tripping.
            base.GetObjectData(info, context);
        }
    }
}
