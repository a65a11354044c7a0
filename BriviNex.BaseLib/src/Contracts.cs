using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Precondition checks, as those of <see cref="Contract"/>.
    /// </summary>
    [ComVisible(false)]
    public static class Contracts
    {
        /// <summary>
        /// Throws a new <typeparamref name="TException"/> with the given message when the condition is false.
        /// </summary>
        [ContractAnnotation("condition: false => halt")]
        public static void Requires<TException>(bool condition, [CanBeNull] string userMessage) where TException : Exception
        {
            Contract.Requires<TException>(condition, userMessage);
        }

        /// <summary>
        /// States a precondition that is checked only where contracts are fully checked, as <see cref="Contract.Requires(bool)"/>.
        /// </summary>
        public static void Requires(bool condition)
        {
            Contract.Requires(condition);
        }
    }
}
