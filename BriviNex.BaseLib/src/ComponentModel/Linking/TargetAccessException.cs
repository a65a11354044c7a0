using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;

namespace BriviNex.BaseLib.ComponentModel.Linking
{
    /// <summary>
    ///    Represents an error during access to a <see cref="ILinkingSource"/> target objects. 
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    public class TargetAccessException : Exception
    {
        /// <summary>
        ///    Initializes a new instance of the <see cref="TargetAccessException"/> class.
        /// </summary>
        public TargetAccessException([NotNull, LocalizationRequired(true)] string message, [NotNull] AbstractLinkingTarget linkingTarget)
            : this(message, null, linkingTarget)
        {
            // The chained constructor already rejects both nulls and sets LinkingTarget, so these
            // checks repeat its rules.
            if (message == null) throw new ArgumentNullException(nameof(message));
            if (linkingTarget == null) throw new ArgumentNullException(nameof(linkingTarget));
        }

        /// <summary>
        ///    Initializes a new instance of the <see cref="TargetAccessException"/> class.
        /// </summary>
        /// <param name="message">
        ///    The exception message.
        /// </param>
        /// <param name="innerException">
        ///    The inner exception.
        /// </param>
        /// <param name="linkingTarget">
        ///    The linking target that caused the error.
        /// </param>
        public TargetAccessException([NotNull, LocalizationRequired(true)] string message, [CanBeNull] Exception innerException, [NotNull] AbstractLinkingTarget linkingTarget)
            : base(message, innerException)
        {
            // The message is required even though Exception itself allows null.
            if (message == null) throw new ArgumentNullException(nameof(message));
            if (linkingTarget == null) throw new ArgumentNullException(nameof(linkingTarget));
            
            // Set only after validation, so LinkingTarget is never null on a constructed instance.
            LinkingTarget = linkingTarget;
        }

        /// <summary>
        ///    Initializes a new instance of the <see cref="TargetAccessException"/> class.
        /// </summary>
        /// <param name="info">
        ///    The serialization information.
        /// </param>
        /// <param name="context">
        ///    The streaming context.
        /// </param>
        protected TargetAccessException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Must precede reading the LinkingTarget entry from info.
            if (info == null) throw new ArgumentNullException(nameof(info));
            
            // The key must match the one written in GetObjectData; a missing or null entry is
            // refused by GetObjectNotNull, keeping the property non-null.
            LinkingTarget = info.GetObjectNotNull<AbstractLinkingTarget>("LinkingTarget");
        }
        
        /// <summary>
        ///    The linking target that caused the error.
        /// </summary>
        [NotNull]
        public AbstractLinkingTarget LinkingTarget { get; private set; }
        
        /// <summary>
        ///    When overridden in a derived class, sets the <see cref="SerializationInfo"/> with information about the exception.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Checked before the base call so a null info gives an argument error naming info.
            if (info == null) throw new ArgumentNullException(nameof(info));
            // The base data is written first, then the extra field; the deserialization
            // constructor reads the same key.
            base.GetObjectData(info, context);
            // The linking target is serialized with the exception, so its type must be
            // serializable for the exception to cross a serialization boundary.
            info.AddValue("LinkingTarget", LinkingTarget);
        }
    }
}
