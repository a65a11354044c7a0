/*
 * Declares null-check helpers whose bodies are empty, so a call returns without examining its
 * arguments and the effect comes from the attributes. [AssertionMethod] with
 * [AssertionCondition(IS_NOT_NULL)] tells JetBrains analysis that the passed value is non-null
 * once the call returns. [ValidatedNotNull] marks the parameter as checked for analyzers.
 * [ContractAbbreviator] marks each method as a Code Contracts abbreviator. The class also holds a
 * short and a full name for a contract exception type.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Diagnostics.Contracts
{
    /// <summary>
    /// Helpers for argument and state contracts.
    /// </summary>
    [SuppressMessage("BriviNex.Documentation", "CX5302:NamespaceDocClassForNonPublic")]
    internal static class ContractUtils
    {
        // --- Constants ---

        public const string ContractExceptionTypeName = "ContractException";

        /// <summary>
        /// Reflection full-name form of the type named above: the plus sign separates a nested type
        /// from its enclosing type, here ContractException inside __ContractsRuntime.
        /// </summary>
        public const string ContractExceptionTypeFullName = "System.Diagnostics.Contracts.__ContractsRuntime+ContractException";

        // --- Methods ---

        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static void EnsuresNotNullResult<T>()
        {
        }

        /// <summary>
        /// Obsolete turns every call to this one-argument overload into a compiler warning,
        /// steering callers to the overload that also takes paramName.
        /// </summary>
        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        [Obsolete("Always specify paramName with RequiresNotNull.")]
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        [AssertionMethod]
        public static void RequiresNotNull(
            [AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [ValidatedNotNull] object value)
        {
        }

        /// <summary>
        /// InvokerParameterName lets JetBrains analysis check that paramName names a parameter of
        /// the calling method, and LocalizationRequired(false) marks that string as not for
        /// translation.
        /// </summary>
        [AssertionMethod]
        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        public static void RequiresNotNull(
            [ValidatedNotNull] [AssertionCondition(AssertionConditionType.IS_NOT_NULL)] object value,
            [NotNull] [InvokerParameterName] [LocalizationRequired(false)] string paramName)
        {
        }

        /// <summary>
        /// Like the one-argument RequiresNotNull overload, this form gives a compile-time warning
        /// so that callers pass a message instead.
        /// </summary>
        [AssertionMethod]
        [Obsolete("Always specify message with RequiresNotNullState.")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static void RequiresNotNullState(
            [ValidatedNotNull] [AssertionCondition(AssertionConditionType.IS_NOT_NULL)] object value)
        {
        }

        /// <summary>
        /// The text argument here is a message marked LocalizationRequired(true), so unlike
        /// paramName it is treated as text to translate.
        /// </summary>
        [ContractAbbreviator]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        [AssertionMethod]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static void RequiresNotNullState(
            [ValidatedNotNull] [AssertionCondition(AssertionConditionType.IS_NOT_NULL)] object value,
            [NotNull] [LocalizationRequired(true)] string message)
        {
        }
    }
}
