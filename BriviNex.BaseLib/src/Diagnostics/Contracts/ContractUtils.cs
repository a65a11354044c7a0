namespace BriviNex.BaseLib.Diagnostics.Contracts
{
    #region Using Directives

    using System;
    using System.Diagnostics.Contracts;
    using System.Diagnostics.CodeAnalysis;
    using JetBrains.Annotations;

    #endregion

    // ReSharper disable UseNameofExpression
    /// <summary>
    /// Utility methods to assist with writing contracts.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    [SuppressMessage("BriviNex.Documentation", "CX5302:NamespaceDocClassForNonPublic",
        Justification = AnnotationConstants.AnnotatorJustification)]
    internal static class ContractUtils
    {
        #region Constants

        /// <summary>
        /// The simple name of the exception type thrown when contracts are violated.
        /// </summary>
        public const string ContractExceptionTypeName = "ContractException";

        /// <summary>
        /// The fully qualified name of the exception type thrown when contracts are violated.
        /// </summary>
        public const string ContractExceptionTypeFullName = "System.Diagnostics.Contracts.__ContractsRuntime+ContractException";

        #endregion

        #region EnsuresNotNullResult

        /// <summary>
        /// Sets a contract that the method's result is not <see langword="null" />.
        /// </summary>
        /// <typeparam name="T">Type of the returned object.</typeparam>
        [ContractAbbreviator]
        // ReSharper disable once UnusedMember.Global (used by Code Contracts)
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
            Justification = AnnotationConstants.CodeContractsJustification)]
        public static void EnsuresNotNullResult<T>()
        {
            // Being a contract abbreviator, this body is spliced into each caller by the Code
            // Contracts rewriter, so the postcondition applies to the calling method's result, not
            // to this empty method's.
            Contract.Ensures(Contract.Result<T>() != null);
        }

        #endregion

        #region RequiresNotNull

        /// <summary>
        /// Sets a contract that <paramref name="value"/> is not <see langword="null" />.
        /// </summary>
        /// <param name="value">Object to check.</param>
        [Obsolete("Always specify paramName with RequiresNotNull.")]
        [ContractAbbreviator]
        [AssertionMethod]
        // ReSharper disable once UnusedMember.Global (used by Code Contracts)
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
            Justification = AnnotationConstants.CodeContractsJustification)]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters",
            Justification = AnnotationConstants.CodeContractsJustification)]
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly",
            Justification = AnnotationConstants.CodeContractsJustification)]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness",
            MessageId = "0#", Justification = AnnotationConstants.AnnotatorJustification)]
        public static void RequiresNotNull([ValidatedNotNull][AssertionCondition(AssertionConditionType.IS_NOT_NULL)]object value)
        {
            // The reported parameter name is always the literal "value", whatever the caller's
            // argument is called, which is why this overload is marked obsolete in favour of the
            // one taking paramName.
            Contract.Requires<ArgumentNullException>(value != null, nameof(value));
        }

        /// <summary>
        /// Sets a contract that <paramref name="value"/> is not <see langword="null" />.
        /// </summary>
        /// <param name="value">Object to check.</param>
        /// <param name="paramName">Parameter name to report as a part of the exception.</param>
        [ContractAbbreviator]
        [AssertionMethod]
        // ReSharper disable once UnusedMember.Global (used by Code Contracts)
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
            Justification = AnnotationConstants.CodeContractsJustification)]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters",
            Justification = AnnotationConstants.CodeContractsJustification)]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly",
            Justification = AnnotationConstants.CodeContractsJustification)]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness",
            MessageId = "0#", Justification = AnnotationConstants.AnnotatorJustification)]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
            MessageId = "1#", Justification = AnnotationConstants.AnnotatorJustification)]
        public static void RequiresNotNull([ValidatedNotNull][AssertionCondition(AssertionConditionType.IS_NOT_NULL)]object value,
            [NotNull][InvokerParameterName][LocalizationRequired(false)]string paramName)
        {
            // Throws ArgumentNullException naming the caller's parameter; the abbreviator is
            // inlined, so the check runs at the start of the caller as one of its own
            // preconditions.
            Contract.Requires<ArgumentNullException>(value != null, paramName);
        }

        /// <summary>
        /// Sets a contract that <paramref name="value"/> is not <see langword="null" />.
        /// </summary>
        /// <param name="value">Object to check.</param>
        [Obsolete("Always specify message with RequiresNotNullState.")]
        [ContractAbbreviator]
        [AssertionMethod]
        // ReSharper disable once UnusedMember.Global (used by Code Contracts)
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
            Justification = AnnotationConstants.CodeContractsJustification)]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters",
            Justification = AnnotationConstants.CodeContractsJustification)]
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly",
            Justification = AnnotationConstants.CodeContractsJustification)]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness",
            MessageId = "0#", Justification = AnnotationConstants.AnnotatorJustification)]
        public static void RequiresNotNullState([ValidatedNotNull][AssertionCondition(AssertionConditionType.IS_NOT_NULL)]object value)
        {
            // Signals bad object state rather than a bad argument, so InvalidOperationException is
            // used; with no message, the failure text comes only from the contract runtime.
            Contract.Requires<InvalidOperationException>(value != null);
        }

        /// <summary>
        /// Sets a contract that <paramref name="value"/> is not <see langword="null" />.
        /// </summary>
        /// <param name="value">Object to check.</param>
        /// <param name="message">Text of the message to report as a part of the exception.</param>
        [ContractAbbreviator]
        [AssertionMethod]
        // ReSharper disable once UnusedMember.Global (used by Code Contracts)
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
            Justification = AnnotationConstants.CodeContractsJustification)]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters",
            Justification = AnnotationConstants.CodeContractsJustification)]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly",
            Justification = AnnotationConstants.CodeContractsJustification)]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness",
            MessageId = "0#", Justification = AnnotationConstants.AnnotatorJustification)]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
            MessageId = "1#", Justification = AnnotationConstants.AnnotatorJustification)]
        public static void RequiresNotNullState([ValidatedNotNull][AssertionCondition(AssertionConditionType.IS_NOT_NULL)]object value,
            [NotNull][LocalizationRequired(true)]string message)
        {
            // Same state check as the overload above, but it carries a caller-supplied localizable
            // message into the InvalidOperationException.
            Contract.Requires<InvalidOperationException>(value != null, message);
        }

        #endregion
    }
    // ReSharper restore UseNameofExpression
}
