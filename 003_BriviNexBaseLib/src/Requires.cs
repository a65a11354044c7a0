using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Argument checks that throw <see cref="ArgumentNullException"/>.
    /// </summary>
    [ComVisible(false)]
    public static class Requires
    {
        /// <summary>
        /// Throws when the argument is null.
        /// </summary>
        [ContractAnnotation("value: null => halt")]
        public static void ArgumentNotNull([CanBeNull] object value, [NotNull][InvokerParameterName] string parameterName)
        {
            if (value == null)
                throw new ArgumentNullException(parameterName);
        }

        /// <summary>
        /// Throws when the argument is null.
        /// </summary>
        [ContractAnnotation("value: null => halt")]
        public static void NotNull([CanBeNull] object value)
        {
            if (value == null)
                throw new ArgumentNullException();
        }

        /// <summary>
        /// Throws when the argument is null.
        /// </summary>
        [ContractAnnotation("value: null => halt")]
        public static void NotNull([CanBeNull] object value, [NotNull][InvokerParameterName] string parameterName)
        {
            ArgumentNotNull(value, parameterName);
        }
    }
}
