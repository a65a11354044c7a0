using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib
{
    /// <summary>
    ///    The exception that is thrown when a method (typically a callback) returns a result that breaks its contract.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    [SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable")]
    public class ResultException : Exception
    {
        /// <summary>
        ///    Initializes a new instance of the <see cref="ResultException"/> class.
        /// </summary>
        /// <param name="method">The method that has returned the result.</param>
        /// <param name="resultPath">The part of the result that is wrong; empty for the result itself.</param>
        /// <param name="message">The exception message.</param>
        public ResultException([NotNull] MethodInfo method, [NotNull] string resultPath,
            [NotNull, LocalizationRequired(true)] string message)
            : base(message)
        {
            if (method == null) throw new ArgumentNullException(nameof(method));
            if (resultPath == null) throw new ArgumentNullException(nameof(resultPath));
            if (message == null) throw new ArgumentNullException(nameof(message));

            Method = method;
            ResultPath = resultPath;
        }

        /// <summary>
        ///    The method that has returned the result.
        /// </summary>
        [NotNull]
        public MethodInfo Method { get; }

        /// <summary>
        ///    The part of the result that is wrong; empty for the result itself.
        /// </summary>
        [NotNull]
        public string ResultPath { get; }
    }
}
