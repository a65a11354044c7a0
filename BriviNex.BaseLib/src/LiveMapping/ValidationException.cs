using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.LiveMapping
{
    /// <summary>
    ///    The exception that is thrown when a mapping validation exception occurs.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    public class ValidationException : Exception
    {
        /// <summary>
        ///    Initializes a new instance of the <see cref="ValidationException"/> class.
        /// </summary>
        public ValidationException([NotNull, LocalizationRequired(true)] string message, [NotNull] AbstractMapping mapping)
            : this(message, null, mapping)
        {
            // The chained constructor already rejects both nulls and sets Mapping, so these checks
            // repeat its rules.
            if (message == null) throw new ArgumentNullException(nameof(message));
            if (mapping == null) throw new ArgumentNullException(nameof(mapping));
        }

        /// <summary>
        ///    Initializes a new instance of the <see cref="ValidationException"/> class.
        /// </summary>
        /// <param name="message">
        ///    The exception message.
        /// </param>
        /// <param name="innerException">
        ///    The inner exception.
        /// </param>
        /// <param name="mapping">
        ///    The mapping that caused the exception.
        /// </param>
        public ValidationException([NotNull, LocalizationRequired(true)] string message, [CanBeNull] Exception innerException, [NotNull] AbstractMapping mapping)
            : base(message, innerException)
        {
            // The message is required even though Exception itself allows null.
            if (message == null) throw new ArgumentNullException(nameof(message));
            if (mapping == null) throw new ArgumentNullException(nameof(mapping));
            // Set only after validation, so Mapping is never null on a constructed instance.
            Mapping = mapping;
        }

        /// <summary>
        ///    Initializes a new instance of the <see cref="ValidationException"/> class.
        /// </summary>
        /// <param name="info">
        ///    The serialization information.
        /// </param>
        /// <param name="context">
        ///    The streaming context.
        /// </param>
        protected ValidationException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Must precede reading the Mapping entry from info.
            if (info == null) throw new ArgumentNullException(nameof(info));
            
            // Key must match the one written in GetObjectData; GetObjectNotNull keeps the property
            // non-null after deserialization.
            Mapping = info.GetObjectNotNull<AbstractMapping>("Mapping");
        }
        
        /// <summary>
        ///    The mapping that caused the exception.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public AbstractMapping Mapping { get; private set; }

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
            // The base data is written first, then the extra field.
            base.GetObjectData(info, context);
            // The mapping is serialized with the exception, so its type must be serializable for
            // the exception to round-trip.
            info.AddValue("Mapping", Mapping);
        }
    }
}
