using JetBrains.Annotations;

using BriviNex.BaseLib.ComInterop;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    #region Class AEUtilities

    /// <summary>
    /// Provides AE utility methods.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class AEUtilities
    {
        #region Validation Methods

        /// <summary>
        /// Determines whether the passed value is a valid event category identifier.
        /// </summary>
        /// <param name="categoryId">
        /// The event category identifier to test.
        /// </param>
        /// <returns>
        /// <b>true</b> if <i>eventCategoryId</i> is valid event category identifier,
        /// <b>false</b> otherwise.
        /// </returns>
        /// <remarks>
        /// Currently, the only invalid event category identifier is an event category identifier whose value
        /// does not fit in 32 bits.
        /// </remarks>
        [System.Diagnostics.Contracts.Pure]
        [Pure]
        public static bool IsValidCategoryId(long categoryId)
        {
            // Valid identifiers are 0 through uint.MaxValue inclusive, the full unsigned 32-bit
            // range. The parameter is a long so that every such value fits without wrapping.
            if (categoryId < 0)
                return false;
            // The boundary is inclusive. 4294967295 passes, while 4294967296 and anything larger
            // fail.
            if (categoryId > uint.MaxValue) // < 2 ^ 32
                return false;
            // Reached only for values from 0 to 4294967295.
            return true;
        }

        /// <summary>
        /// Determines whether the passed value is a valid condition-related data attribute identifier.
        /// </summary>
        /// <param name="attributeId">
        /// The data attribute identifier to test.
        /// </param>
        /// <returns>
        /// <b>true</b> if <i>attributeId</i> is valid condition-related data attribute, <b>false</b> otherwise.
        /// </returns>
        /// <remarks>
        /// Currently, the only invalid condition-related data attribute identifier is an identifier whose value
        /// does not fit in 32 bits.
        /// </remarks>
        [System.Diagnostics.Contracts.Pure]
        [Pure]
        public static bool IsValidAttributeId(long attributeId)
        {
            // Same unsigned 32-bit range as category identifiers. Negative values fail here before
            // the upper-bound test.
            if (attributeId < 0)
                return false;
            // uint.MaxValue itself is accepted, and only larger values are rejected.
            if (attributeId > uint.MaxValue) // < 2 ^ 32
                return false;
            // Reached only for values from 0 to 4294967295.
            return true;
        }

        /// <summary>
        /// Determines whether the passed value is a valid cookie.
        /// </summary>
        /// <param name="cookie">
        /// The cookie to test.
        /// </param>
        /// <returns>
        /// <b>true</b> if <i>cookie</i> is a valid cookie, <b>false</b> otherwise.
        /// </returns>
        /// <remarks>
        /// Currently, the only invalid cookie is a cookie whose value does not fit in 32 bits.
        /// </remarks>
        [System.Diagnostics.Contracts.Pure]
        [Pure]
        public static bool IsValidCookie(long cookie)
        {
            // Cookies use the same 0 to uint.MaxValue range as the identifiers. Zero is accepted,
            // so zero is never treated as a missing cookie here.
            if (cookie < 0)
                return false;
            // The upper bound is inclusive. 4294967295 is valid, and 4294967296 is not.
            if (cookie > uint.MaxValue) // < 2 ^ 32
                return false;
            // Reached only for values that fit in an unsigned 32-bit integer.
            return true;
        }

        /// <summary>
        /// Determines whether the passed value is a valid notification rate.
        /// </summary>
        /// <param name="notificationRate">
        /// The notification rate to test.
        /// </param>
        /// <returns>
        /// <b>true</b> if <i>notificationRate</i> is a valid notification rate, <b>false</b> otherwise.
        /// </returns>
        [System.Diagnostics.Contracts.Pure]
        [Pure]
        public static bool IsValidNotificationRate(int notificationRate)
        {
            // Minus one is the only negative value accepted. Zero and every positive value pass,
            // with no upper bound, so -2 fails while -1, 0 and int.MaxValue pass.
            if (notificationRate < 0)
            {
                // Any negative value other than -1 is rejected here. Every non-negative value
                // falls through to the final return.
                if (notificationRate != -1)
                    return false;
            }
            // Reached for -1 and for every value that is zero or greater.
            return true;
        }

        /// <summary>
        /// Determines whether the passed value is a valid event type filter.
        /// </summary>
        /// <param name="eventTypeFilter">
        /// The event type filter to test.
        /// </param>
        /// <returns>
        /// <b>true</b> if <i>eventTypeFilter</i> is a valid event type filter, <b>false</b> otherwise.
        /// </returns>
        [System.Diagnostics.Contracts.Pure]
        [Pure]
        public static bool IsValidEventTypeFilter(long eventTypeFilter)
        {
            // An empty (zero) filter is rejected by default. Callers that accept it must pass
            // allowEmpty explicitly.
            return IsValidEventTypeFilter(eventTypeFilter, false);
        }

        /// <summary>
        /// Determines whether the passed value is a valid event type filter.
        /// </summary>
        /// <param name="eventTypeFilter">
        /// The event type filter to test.
        /// </param>
        /// <param name="allowEmpty">
        /// If set to <b>true</b>, empty filter is considered to be valid.
        /// </param>
        /// <returns>
        /// <b>true</b> if <i>eventTypeFilter</i> is a valid event type filter, <b>false</b> otherwise.
        /// </returns>
        [System.Diagnostics.Contracts.Pure]
        [Pure]
        public static bool IsValidEventTypeFilter(long eventTypeFilter, bool allowEmpty)
        {
            // A negative long has its high bits set and would also fail the mask test. This early
            // return makes the rejection explicit and keeps it independent of the mask.
            if (eventTypeFilter < 0)
                return false;
            // Zero passes the mask check below, so this line is the only thing that rejects an
            // empty filter when allowEmpty is false.
            if ((eventTypeFilter == 0) && (!allowEmpty))
                return false;
            // Only bits 1, 2 and 4 may be set, so any combination of those three flags is
            // accepted. For example, 5 (4 | 1) and 7 pass, while 8 or 12 fail because they carry a
            // bit outside the mask.
            if ((eventTypeFilter & ~(1 | 2 | 4)) != 0)
                return false;
            return true;
        }

        /// <summary>
        /// Determines whether the passed value is a valid event severity.
        /// </summary>
        /// <param name="eventSeverity">
        /// The event severity to test.
        /// </param>
        /// <returns>
        /// <b>true</b> if <i>eventSeverity</i> is a valid event severity, <b>false</b> otherwise.
        /// </returns>
        [System.Diagnostics.Contracts.Pure]
        [Pure]
        public static bool IsValidEventSeverity(int eventSeverity)
        {
            // Zero is rejected by default, so callers that accept a zero severity must use the
            // overload with allowZero.
            return IsValidEventSeverity(eventSeverity, false);
        }

        /// <summary>
        /// Determines whether the passed value is a valid event severity.
        /// </summary>
        /// <param name="eventSeverity">
        /// The event severity to test.
        /// </param>
        /// <param name="allowZero">
        /// If set to <b>true</b>, 0 (zero) is considered to be a valid severity; otherwise, minimum severity is 1.
        /// </param>
        /// <returns>
        /// <b>true</b> if <i>eventSeverity</i> is a valid event severity, <b>false</b> otherwise.
        /// </returns>
        [System.Diagnostics.Contracts.Pure]
        [Pure]
        public static bool IsValidEventSeverity(int eventSeverity, bool allowZero)
        {
            // The lower bound is the only thing allowZero changes. The upper bound stays at 1000
            // in both cases.
            var minimumSeverity = allowZero ? 0 : 1;
            // Both bounds are inclusive. Valid values are 1 to 1000, or 0 to 1000 when allowZero
            // is set, so 1000 passes and 1001 fails.
            return (eventSeverity >= minimumSeverity) && (eventSeverity <= 1000);
        }

        /// <summary>
        /// Determines whether the given data type is valid.
        /// </summary>
        /// <param name="dataType">The data type to validate.</param>
        /// <returns>
        /// True if the given data type is valid.
        /// </returns>
        [System.Diagnostics.Contracts.Pure]
        [Pure]
        [ContractAnnotation("null => false")]
        public static bool IsValidDataType([CanBeNull] VarType dataType)
        {
            // The && short-circuits, so the conversion to int and the VARIANT check are reached
            // only for a non-null data type. A null data type yields false, which matches the
            // contract annotation.
            return (dataType != null) && OleAutomation.IsValidInVARIANT((int) dataType);
        }

        /// <summary>
        /// Determines whether the given time value is valid.
        /// </summary>
        /// <param name="time">The time value to test.</param>
        /// <returns>
        /// True if the given value is a valid time, that is, one of the special values of <see cref="System.DateTime.MinValue">MinValue</see>
        /// or <see cref="System.DateTime.MaxValue">MaxValue</see>, or a <b>DateTime</b> value in UTC. False otherwise.
        /// </returns>
        [System.Diagnostics.Contracts.Pure]
        [Pure]
        public static bool IsValidTime(System.DateTime time)
        {
            // DateTime equality compares ticks only and ignores Kind. MinValue and MaxValue
            // therefore pass whatever their Kind, while any other value must be marked UTC. A
            // Local or Unspecified value with ordinary ticks fails.
            return (time == System.DateTime.MinValue) || (time == System.DateTime.MaxValue) ||
                (time.Kind == System.DateTimeKind.Utc);
        }

        /// <summary>
        /// Determines whether the given local time value is valid.
        /// </summary>
        /// <param name="time">The time value to test.</param>
        /// <returns>
        /// True if the given value is a valid local time, that is, one of the special values of <see cref="System.DateTime.MinValue">MinValue</see>
        /// or <see cref="System.DateTime.MaxValue">MaxValue</see>, or a <see cref="System.DateTime">DateTime</see> value in local time. False otherwise.
        /// </returns>
        [System.Diagnostics.Contracts.Pure]
        [Pure]
        public static bool IsValidTimeLocal(System.DateTime time)
        {
            // As with the UTC check, the two sentinel values pass regardless of Kind. Every other
            // value must carry Local kind, so UTC and Unspecified values fail.
            return (time == System.DateTime.MinValue) || (time == System.DateTime.MaxValue) ||
                (time.Kind == System.DateTimeKind.Local);
        }

        #endregion

        #region Contract Methods

        /// <summary>
        /// Validates a condition-related data attribute identifier.
        /// </summary>
        /// <param name="attributeId">The data attribute identifier to validate.</param>
        /// <param name="paramName">The name of the parameter being validated.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [System.Diagnostics.Contracts.ContractAbbreviator]
        public static void ValidateAttributeId(long attributeId, [InvokerParameterName] [NotNull] string paramName)
        {
        }

        /// <summary>
        /// Validates an event category identifier.
        /// </summary>
        /// <param name="categoryId">The event category identifier to validate.</param>
        /// <param name="paramName">The name of the parameter being validated.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [System.Diagnostics.Contracts.ContractAbbreviator]
        public static void ValidateCategoryId(long categoryId, [InvokerParameterName] [NotNull] string paramName)
        {
        }

        /// <summary>
        /// Validates a data type.
        /// </summary>
        /// <param name="dataType">The data type to validate.</param>
        /// <param name="paramName">The name of the parameter being validated.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [System.Diagnostics.Contracts.ContractAbbreviator]
        public static void ValidateDataType([CanBeNull] [System.Diagnostics.Contracts.ValidatedNotNull] VarType dataType,
            [NotNull] [InvokerParameterName] string paramName)
        {
        }

        /// <summary>
        /// Validates an event type filter.
        /// </summary>
        /// <param name="eventTypeFilter">The event type filter to validate.</param>
        /// <param name="allowEmpty">If set to <b>true</b>, empty filter is considered to be valid.</param>
        /// <param name="paramName">The name of the parameter being validated.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "2#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [System.Diagnostics.Contracts.ContractAbbreviator]
        public static void ValidateEventTypeFilter(long eventTypeFilter, bool allowEmpty,
            [InvokerParameterName] [NotNull] string paramName)
        {
        }

        /// <summary>
        /// Validates an event type filter.
        /// </summary>
        /// <param name="eventTypeFilter">The event type filter to validate.</param>
        /// <param name="paramName">The name of the parameter being validated.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [System.Diagnostics.Contracts.ContractAbbreviator]
        public static void ValidateEventTypeFilter(long eventTypeFilter, [NotNull] [InvokerParameterName] string paramName)
        {
        }

        /// <summary>
        /// Validates an event severity.
        /// </summary>
        /// <param name="eventSeverity">The event severity to validate.</param>
        /// <param name="allowZero">If set to <b>true</b>, 0 (zero) is considered to be a valid severity.</param>
        /// <param name="paramName">The name of the parameter being validated.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "2#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [System.Diagnostics.Contracts.ContractAbbreviator]
        public static void ValidateEventSeverity(int eventSeverity, bool allowZero,
            [InvokerParameterName] [NotNull] string paramName)
        {
        }

        /// <summary>
        /// Validates an event severity.
        /// </summary>
        /// <param name="eventSeverity">The event severity to validate.</param>
        /// <param name="paramName">The name of the parameter being validated.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [System.Diagnostics.Contracts.ContractAbbreviator]
        public static void ValidateEventSeverity(int eventSeverity, [NotNull] [InvokerParameterName] string paramName)
        {
        }

        /// <summary>
        /// Validates a notification rate.
        /// </summary>
        /// <param name="notificationRate">The notification rate to validate.</param>
        /// <param name="paramName">The name of the parameter being validated.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [System.Diagnostics.Contracts.ContractAbbreviator]
        public static void ValidateNotificationRate(int notificationRate, [NotNull] [InvokerParameterName] string paramName)
        {
        }

        /// <summary>
        /// Validates a time value.
        /// </summary>
        /// <param name="time">The time value to validate.</param>
        /// <param name="paramName">The name of the parameter being validated.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [System.Diagnostics.Contracts.ContractAbbreviator]
        public static void ValidateTime(System.DateTime time, [NotNull] [InvokerParameterName] string paramName)
        {
        }

        /// <summary>
        /// Validates a local time value.
        /// </summary>
        /// <param name="time">The time value to validate.</param>
        /// <param name="paramName">The name of the parameter being validated.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [System.Diagnostics.Contracts.ContractAbbreviator]
        public static void ValidateTimeLocal(System.DateTime time, [InvokerParameterName] [NotNull] string paramName)
        {
        }

        #endregion
    }

    #endregion
}
