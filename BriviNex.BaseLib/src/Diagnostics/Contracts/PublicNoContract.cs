using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Diagnostics.Contracts
{
    /// <summary>
    /// Argument checks for public members whose callers cannot be held to a contract (such as a designer).
    /// </summary>
    [ComVisible(false)]
    public static class PublicNoContract
    {
        /// <summary>
        /// Throws <see cref="ArgumentNullException"/> when the argument is null.
        /// </summary>
        [ContractAnnotation("value: null => halt")]
        public static void RequiresNotNull([CanBeNull] object value, [NotNull][InvokerParameterName] string parameterName)
        {
            if (value == null)
                throw new ArgumentNullException(parameterName);
        }
    }
}
