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
    ///    The exception that is thrown when a runtime execution fails.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [CLSCompliant(true)]
    public class ExecutionException : Exception
    {
        /// <summary>
        ///    Initializes a new instance of the <see cref="ExecutionException"/> class.
        /// </summary>
        public ExecutionException()
            : this(Resource1.ExecutionException_DefaultMessage)
        {
        }

        /// <summary>
        ///    Initializes a new instance of the <see cref="ExecutionException"/> class.
        /// </summary>
        /// <param name="message">
        ///    The exception message.
        /// </param>
        public ExecutionException([NotNull, LocalizationRequired(true)] string message)
            : this(message, null)
        {
            // Runs after the chained constructor, which already rejects null, so this check never
            // fires for a null message.
            if (message == null) throw new ArgumentNullException(nameof(message));
        }

        /// <summary>
        ///    Initializes a new instance of the <see cref="ExecutionException"/> class.
        /// </summary>
        /// <param name="message">
        ///    The exception message.
        /// </param>
        /// <param name="innerException">
        ///    The inner exception.
        /// </param>
        public ExecutionException([NotNull, LocalizationRequired(true)] string message, [CanBeNull] Exception innerException)
            : base(message, innerException)
        {
            // The base constructor has already run with the message; this only guarantees a null
            // message is refused with an argument error.
            if (message == null) throw new ArgumentNullException(nameof(message));
        }

        /// <summary>
        ///    Initializes a new instance of the <see cref="ExecutionException"/> class.
        /// </summary>
        /// <param name="info">
        ///    The serialization information.
        /// </param>
        /// <param name="context">
        ///    The streaming context.
        /// </param>
        protected ExecutionException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base deserialization constructor runs first, so this check matters only if the
            // base does not reject null itself.
            if (info == null) throw new ArgumentNullException(nameof(info));
        }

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
            // No extra fields are stored, so the base data is all that deserialization needs.
            base.GetObjectData(info, context);
        }
    }
}
