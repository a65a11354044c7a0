/*
 * Gathers Code Contracts helpers for null checks and non-null results, plus the names of the
 * contract exception type. The methods are contract abbreviators, so their Contract calls take
 * effect as contracts of the calling method rather than as checks of their own. Defining
 * CONTRACTS_FULL keeps those Contract calls compiled in this file, and CODE_ANALYSIS keeps the
 * SuppressMessage attributes in the assembly.
 */
#define CODE_ANALYSIS
#define CONTRACTS_FULL
using System;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Diagnostics.Contracts
{
    /// <summary>
    /// Internal static class that includes some specifics of the Code Contracts.
    /// </summary>
    [SuppressMessage("BriviNex.Documentation", "CX5302:NamespaceDocClassForNonPublic")]
    internal static class ContractUtils
    {
        /// <summary>
        /// The contract exception is identified by name strings, not by a type reference. The full
        /// name uses "+" as reflection does for a nested type, here ContractException inside
        /// __ContractsRuntime.
        /// </summary>
        public const string ContractExceptionTypeName = "ContractException";
        public const string ContractExceptionTypeFullName = "System.Diagnostics.Contracts.__ContractsRuntime+ContractException";

        /// <summary>
        /// Specifies that the method result is not null. (To be used with Microsoft Code Contracts.)
        /// </summary>
        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        // ReSharper disable once UnusedMember.Global
        public static void EnsuresNotNullResult<T>() => Contract.Ensures(Contract.Result<T>() != null);

        /// <summary>
        /// When value is null, the caller's precondition fails with ArgumentNullException.
        /// AssertionCondition and ValidatedNotNull tell analyzers that the argument is non-null
        /// once the call returns.
        /// </summary>
        [AssertionMethod]
        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        [Obsolete("Always specify paramName with RequiresNotNull.")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        public static void RequiresNotNull([ValidatedNotNull, AssertionCondition(AssertionConditionType.IS_NOT_NULL)] object value) =>
            Contract.Requires<ArgumentNullException>(value != null);

        /// <summary>
        /// Checks the same condition as the overload above. paramName is marked
        /// InvokerParameterName so tools can match it against a parameter of the caller; the
        /// condition itself reads only value.
        /// </summary>
        [AssertionMethod]
        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        public static void RequiresNotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL), ValidatedNotNull] object value,
            [LocalizationRequired(false), NotNull, InvokerParameterName] string paramName) =>
            Contract.Requires<ArgumentNullException>(value != null);

        /// <summary>
        /// For object state rather than arguments, so a null value fails with
        /// InvalidOperationException instead of ArgumentNullException.
        /// </summary>
        [Obsolete("Always specify message with RequiresNotNullState.")]
        [AssertionMethod]
        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        public static void RequiresNotNullState([AssertionCondition(AssertionConditionType.IS_NOT_NULL), ValidatedNotNull] object value) =>
            Contract.Requires<InvalidOperationException>(value != null);

        /// <summary>
        /// Runs the same state check, and passes message to Contract.Requires as the failure text.
        /// LocalizationRequired(true) marks that text as user-facing.
        /// </summary>
        [AssertionMethod]
        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        public static void RequiresNotNullState([AssertionCondition(AssertionConditionType.IS_NOT_NULL), ValidatedNotNull] object value,
            [LocalizationRequired(true), NotNull] string message) =>
            Contract.Requires<InvalidOperationException>(value != null, message);
    }
}
