using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Runtime;
using BriviNex.BaseLib.ComInterop;



namespace BriviNex.EasyOpc.DataAccess
{
// ================================================================================

/// <summary>Provides miscellaneous utility methods and values for the <b>DataAccess</b> namespace.</summary>
[ComVisible(false)]
public static class DAUtilities
{
	#region Utilities

	/// <summary>Determines whether the specified value represents a valid item data type.</summary>
	/// <param name="dataType">The <see cref="VarType"/> with the data type value.</param>
	/// <returns>
	///   <c>true</c> if the value represents a valid item data type; otherwise, <c>false</c>.
	/// </returns>
	/// <seealso cref="OleAutomation.IsValidInVARIANT"/>
	[JetBrains.Annotations.Pure]
	[System.Diagnostics.Contracts.Pure]
	[ContractAnnotation("null => false")]
    public static bool IsValidDataType([CanBeNull] VarType dataType)
	{
        // A null value returns false before the cast, so the method never throws on null.
        // Otherwise the integer code of the VarType is checked by OleAutomation.IsValidInVARIANT.
        return (dataType != null) && OleAutomation.IsValidInVARIANT((int)dataType);
	}

	/// <summary>Determines whether the specified value represents a valid percent deadband value.</summary>
	/// <param name="percentDeadband">The floating point value to check.</param>
	/// <returns>
	///   <c>true</c> if the value represents a valid percent deadband value; otherwise, <c>false</c>.
	/// </returns>
	[JetBrains.Annotations.Pure]
	[System.Diagnostics.Contracts.Pure]
	public static bool IsValidPercentDeadband(float percentDeadband)
	{
		// Both ends are inclusive, so 0 and 100 are valid. NaN fails both comparisons, so it is
		// rejected.
		return (( percentDeadband >= 0.0F ) && ( percentDeadband <= 100.0F ));
	}

	/// <summary>Determines whether the specified value represents a valid date and time in UTC format.</summary>
	/// <param name="time">The <see cref="DateTime"/> to check.</param>
	/// <returns>
	///   <c>true</c> if the value represents a valid date and time in UTC format; otherwise, <c>false</c>.
	/// </returns>
	/// <seealso cref="DateTime"/>
	/// <seealso cref="DateTimeKind.Utc"/>
	[JetBrains.Annotations.Pure]
	[System.Diagnostics.Contracts.Pure]
	public static bool IsValidTime(DateTime time)
	{
		// MinValue and MaxValue are accepted whatever their Kind, so they can be used as sentinel
		// values. Any other time must be marked Utc. A Local or Unspecified time fails even if it
		// holds the same instant.
		return (
			( time == DateTime.MinValue ) ||
			( time == DateTime.MaxValue ) ||
			( time.Kind == DateTimeKind.Utc )
			);
	}

	/// <summary>Determines whether the specified value represents a valid date and time in local time zone format.</summary>
	/// <param name="time">The <see cref="DateTime"/> to check.</param>
	/// <returns>
	///   <c>true</c> if the value represents a valid date and time in local time zone format; otherwise, <c>false</c>.
	/// </returns>
	/// <seealso cref="DateTime"/>
	/// <seealso cref="DateTimeKind.Local"/>
	[JetBrains.Annotations.Pure]
	[System.Diagnostics.Contracts.Pure]
	public static bool IsValidTimeLocal(DateTime time)
	{
		// Works like IsValidTime, but requires Local kind. MinValue and MaxValue still pass
		// whatever their Kind, while Utc and Unspecified values fail.
		return (
			( time == DateTime.MinValue ) ||
			( time == DateTime.MaxValue ) ||
			( time.Kind == DateTimeKind.Local )
			);
	}

	/// <summary>Determines whether the specified value represents a valid update rate value (in milliseconds).</summary>
	/// <param name="updateRate">The value to check.</param>
	/// <returns>
	///   <c>true</c> if the value represents a valid update rate value (in milliseconds); otherwise, <c>false</c>.
	/// </returns>
	[JetBrains.Annotations.Pure]
	[System.Diagnostics.Contracts.Pure]
	public static bool IsValidUpdateRate(int updateRate)
	{
		// Any non-negative number of milliseconds is valid, including 0. The only negative value
		// allowed is -1, so -2 returns false.
		return (( updateRate >= 0 ) || ( updateRate == -1 ));
	}

	/// <summary>Determines whether the specified value represents a valid age of value (in milliseconds).</summary>
	/// <param name="valueAge">The value to check.</param>
	/// <returns>
	///   <c>true</c> if the value represents a valid age of value (in milliseconds); otherwise, <c>false</c>.
	/// </returns>
	[JetBrains.Annotations.Pure]
	[System.Diagnostics.Contracts.Pure]
	public static bool IsValidValueAge(int valueAge)
	{
		// Same rule as the update rate: zero or more milliseconds, or -1. For example, 500 and -1
		// pass, and -5 fails.
		return (( valueAge >= 0 ) || ( valueAge == -1 ));
	}

	/// <summary>Validates the specified item data type parameter.</summary>
	/// <remarks>
	/// This method is only useful for code contracts validation.
	/// </remarks>
	/// <param name="dataType">The item data type to validate.</param>
	/// <param name="paramName">Name of the argument provided to client code
	/// for validation, to be used when, validation fails. The name is required
	/// and must be non-null; otherwise, validation includes that requirement.</param>
	[ContractAbbreviator]
	[SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
	[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
    public static void ValidateDataType([ValidatedNotNull, CanBeNull] VarType dataType, [NotNull, InvokerParameterName] string paramName)
	{
	}


	/// <summary>Determines whether the specified value represents a valid locale identifier.</summary>
	/// <param name="locale">The value to check.</param>
	/// <returns>
	///   <c>true</c> if the value represents a valid locale identifier; otherwise, <c>false</c>.
	/// </returns>
	[JetBrains.Annotations.Pure]
	[System.Diagnostics.Contracts.Pure]
	public static bool IsValidLocale(long locale)
	{
		// The locale must fit in an unsigned 32-bit value. For example, 0 and 0xFFFFFFFF
		// (4294967295) pass, while -1 and 0x100000000 fail. A long parameter is used so that the
		// full unsigned range can be passed.
		return ((0L <= locale) && ! (locale > 0x00000000FFFFFFFF));
	}

	/// <summary>
	/// Marked ContractAbbreviator, so any Contract calls in its body would be inlined into the
	/// caller's preconditions.
	/// </summary>
	[SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
	[ContractAbbreviator]
	[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public static void ValidateLocale(long locale, [NotNull, InvokerParameterName] string paramName)
	{
	}

    /// <summary>Validates the specified percent deadband parameter.</summary>
    /// <remarks>
    /// This method is only useful for code contracts validation.
    /// </remarks>
    /// <param name="percentDeadband">The percent deadband value to validate.</param>
    /// <param name="paramName">Name of the argument provided to client code
    /// for validation, to be used when validation fails. The name is required
    /// and must be non-null; otherwise, validation includes that requirement.</param>
	[ContractAbbreviator]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
	[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
	[SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
	public static void ValidatePercentDeadband(float percentDeadband, [NotNull, InvokerParameterName] string paramName)
	{
	}

    /// <summary>Validates the specified time parameter.</summary>
    /// <remarks>
    /// This method is only useful for code contracts validation.
    /// </remarks>
    /// <param name="time">The time to validate.</param>
    /// <param name="paramName">Name of the argument provided to client code
    /// for validation, to be used when validation fails. The name is required
    /// and must be non-null; otherwise, validation includes that requirement.</param>
	[ContractAbbreviator]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
	[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
	[SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    public static void ValidateTime(DateTime time, [NotNull, InvokerParameterName] string paramName)
    {
    }


    /// <summary>Validates the specified time parameter.</summary>
    /// <remarks>
    /// This method is only useful for code contracts validation.
    /// </remarks>
    /// <param name="time">The time to validate.</param>
    /// <param name="paramName">Name of the argument provided to client code
    /// for validation, to be used when validation fails. The name is required
    /// and must be non-null; otherwise, validation includes that requirement.</param>
	[ContractAbbreviator]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
	[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
	[SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    public static void ValidateTimeLocal(DateTime time, [NotNull, InvokerParameterName] string paramName)
    {
    }

    /// <summary>Validates the specified update rate parameter.</summary>
    /// <remarks>
    /// This method is only useful for code contracts validation.
    /// </remarks>
    /// <param name="updateRate">The update rate value to validate.</param>
    /// <param name="paramName">Name of the argument provided to client code
    /// for validation, to be used when validation fails. The name is required
    /// and must be non-null; otherwise, validation includes that requirement.</param>
	[ContractAbbreviator]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
	[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
	[SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
	public static void ValidateUpdateRate(int updateRate, [NotNull, InvokerParameterName] string paramName)
	{
	}

    /// <summary>Validates the specified value age parameter.</summary>
    /// <remarks>
    /// This method is only useful for code contracts validation.
    /// </remarks>
    /// <param name="valueAge">The value age to validate.</param>
    /// <param name="paramName">Name of the argument provided to client code
    /// for validation, to be used when validation fails. The name is required
    /// and must be non-null; otherwise, validation includes that requirement.</param>
	[ContractAbbreviator]
	[SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
	[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
	public static void ValidateValueAge(int valueAge, [NotNull, InvokerParameterName] string paramName)
    {
    }

	#endregion
}

// ================================================================================

} // namespace BriviNex.EasyOpc.DataAccess
