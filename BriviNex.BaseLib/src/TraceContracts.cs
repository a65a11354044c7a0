using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Contract checks that write a failed check to the trace listeners and throw.
    /// </summary>
    [ComVisible(false)]
    public static class TraceContracts
    {
        /// <summary>
        /// Checks a condition on the arguments; throws <see cref="ArgumentException"/> when it does not hold.
        /// </summary>
        [ContractAnnotation("condition: false => halt")]
        public static void AssertValid(bool condition, [NotNull] string message)
        {
            if (!condition)
                throw Traced(new ArgumentException(message));
        }

        /// <summary>
        /// Checks that a condition on the arguments does not hold; throws <see cref="ArgumentException"/> when it does.
        /// </summary>
        [ContractAnnotation("condition: true => halt")]
        public static void False(bool condition)
        {
            if (condition)
                throw Traced(new ArgumentException("A precondition of the call is violated."));
        }

        /// <summary>
        /// Checks a condition on the state of the object; throws <see cref="InvalidOperationException"/> when it does not hold.
        /// </summary>
        [ContractAnnotation("condition: false => halt")]
        public static void IsValid(bool condition, [NotNull] string message)
        {
            if (!condition)
                throw Traced(new InvalidOperationException(message));
        }

        /// <summary>
        /// Throws <see cref="ArgumentNullException"/> when the argument is null.
        /// </summary>
        [ContractAnnotation("value: null => halt")]
        public static void NotNull([CanBeNull] object value, [NotNull][InvokerParameterName] string parameterName)
        {
            if (value == null)
                throw Traced(new ArgumentNullException(parameterName));
        }

        /// <summary>
        /// Throws <see cref="ArgumentNullException"/> when the string is null, <see cref="ArgumentException"/> when it is empty.
        /// </summary>
        [ContractAnnotation("value: null => halt")]
        public static void NotNullOrEmpty([CanBeNull] string value, [NotNull] string message)
        {
            if (value == null)
                throw Traced(new ArgumentNullException(null, message));
            if (value.Length == 0)
                throw Traced(new ArgumentException(message));
        }

        [NotNull]
        private static Exception Traced([NotNull] Exception exception)
        {
            Trace.TraceError("Contract failed: {0}", exception.Message);
            return exception;
        }
    }
}
