using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Parsing;

/// <summary>
/// Indicates an error in the string form of the browse-path.
/// </summary>
/// <seealso cref="BrowsePathParser">BrowsePathParser Class</seealso>
[SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
[SuppressMessage("Microsoft.Interoperability", "CA1409:ComVisibleTypesShouldBeCreatable")]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[Instances("BriviNex.BaseLibFactory.Parsing.BrowsePathFormatExceptionInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Description("Indicates an error in the string form of the browse path.")]
[Designable]
[ComDefaultInterface(typeof(_BrowsePathFormatException))]
[ClassInterface(ClassInterfaceType.None)]
[ComVisible(true)]
[Serializable]
[Guid("F8C787C4-8404-40CA-9923-7F1FB1F54DE0")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class BrowsePathFormatException : FormatException, _BrowsePathFormatException
{
    #region Construction

    /// <summary>
    /// Constructs a new instance of this class with specified properties.
    /// </summary>
    /// <param name="message">
    /// Exception message.
    /// </param>
    /// <param name="formatError">
    /// Error description.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// <para><paramref name="message"/> is a <see langword="null"/> reference (<c>Nothing</c> in Visual Basic).</para>
    /// <para>-or-</para>
    /// <para><paramref name="formatError"/> is a <see langword="null"/> reference (<c>Nothing</c> in Visual Basic).</para>
    /// </exception>
    public BrowsePathFormatException([NotNull, LocalizationRequired(true)] string message, [NotNull] IStringParsingError formatError)
        :
        this(message, null, formatError)
    {
    }

    /// <summary>
    /// Constructs a new instance of this class with specified properties.
    /// </summary>
    /// <param name="message">
    /// Exception message.
    /// </param>
    /// <param name="innerException">
    /// Inner exception.
    /// </param>
    /// <param name="formatError">
    /// Error description.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// <para><paramref name="message"/> is a <see langword="null"/> reference (<c>Nothing</c> in Visual Basic).</para>
    /// <para>-or-</para>
    /// <para><paramref name="formatError"/> is a <see langword="null"/> reference (<c>Nothing</c> in Visual Basic).</para>
    /// </exception>
    public BrowsePathFormatException([NotNull, LocalizationRequired(true)] string message, [CanBeNull] Exception innerException, [NotNull] IStringParsingError formatError)
        :
        base(message, innerException)
    {
        // The checks run after the base constructor has already been given the message, so a null
        // message is rejected here rather than by FormatException.
        Requires.NotNull(message);
        Requires.NotNull(formatError);

        // Set only here and in the deserialization constructor, so FormatError is never null once
        // construction succeeds.
        FormatError = formatError;
    }

    /// <summary>
    /// Deserialization constructor.
    /// </summary>
    /// <param name="info">
    /// Structure that holds the serialized object data.
    /// </param>
    /// <param name="context">
    /// Structure that describes the source and destination of a given serialized stream.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// <para><paramref name="info"/> is <see langword="null"/>.</para>
    /// </exception>
    protected BrowsePathFormatException([NotNull] SerializationInfo info, StreamingContext context)
        :
        base(info, context)
    {
        // The base deserialization constructor runs before this check and reads info itself, so a
        // null info fails there first.
        Requires.NotNull(info);

        // The name "FormatError" must match the key written in GetObjectData, or deserialization
        // of this property fails.
        FormatError = info.GetObjectNotNull<IStringParsingError>("FormatError");
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// The error cause.
    /// </summary>
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [Description("The error cause.")]
    [NotNull]
    public IStringParsingError FormatError
    {
        get;
        private set;
    }

    #endregion

    #region ISerializable methods

    /// <summary>
    /// Sets the <see cref="SerializationInfo"/> object with the parameter name and additional exception information.
    /// </summary>
    /// <param name="info">
    /// Structure that holds the serialized object data.
    /// </param>
    /// <param name="context">
    /// Structure that describes the source and destination of a given serialized stream.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// <para><paramref name="info"/> is <see langword="null"/>.</para>
    /// </exception>
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [SecurityCritical]
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        // The null check comes before the base call so that the contract failure, not the base
        // class, reports the missing info.
        Requires.NotNull(info);

        base.GetObjectData(info, context);
        // Written under the same key that the deserialization constructor reads; the stored error
        // object must itself be serializable for the exception to round-trip.
        info.AddValue("FormatError", FormatError);
    }

    #endregion

    /// <summary>
    /// The COM interface exposes the full ToString text, which includes the message and stack
    /// trace, rather than only Message.
    /// </summary>
    string _BrowsePathFormatException.DisplayString => ToString();

    /// <summary>
    /// The cast throws InvalidCastException when FormatError is some other IStringParsingError
    /// implementation, so COM callers only see errors of the concrete StringParsingError type.
    /// </summary>
    StringParsingError _BrowsePathFormatException.FormatError => (StringParsingError)FormatError;
}
