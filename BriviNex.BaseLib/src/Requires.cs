using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Argument checks that throw <see cref="ArgumentNullException"/>; the checks that name the
    /// parameter are those of <see cref="ContractUtils"/>.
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
            ContractUtils.RequiresNotNull(value, parameterName);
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
