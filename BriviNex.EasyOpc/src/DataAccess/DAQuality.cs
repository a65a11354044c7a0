#define CODE_ANALYSIS

namespace BriviNex.EasyOpc.DataAccess
{
#region Using directives

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BaseLib = BriviNex.BaseLib;
using BaseLibData = BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNexEasyOpc = BriviNex.EasyOpc;
using BriviNexEasyOpcDataAccess = BriviNex.EasyOpc.DataAccess;
using BriviNexEasyOpcDataAccessFormatting = BriviNex.EasyOpc.DataAccess.Formatting;

#endregion

/// <summary>
/// Represents the quality state for an item's data value.
/// </summary>
/// <remarks>
/// This class represents the <see href="http://msdn.microsoft.com/en-us/library/ms989986.aspx">OPCDA quality flags</see>
/// as defined by the OPC Data Access specification. For description of the bits contained in this quality flags,
/// the <see href="http://msdn.microsoft.com/en-us/library/ms991871.aspx#Nitty_gritty_QUALITY_RULES">Nitty-gritty QUALITY RULES</see>
/// article has to be consulted.
///
/// <para><b>Example</b></para>
///
/// <para>
/// The following example shows how to create a <b>DAQuality</b> instance
/// to represent quality as Bad/NonSpecific as well as how to create
/// an instance representing quality as Bad/LastKnown.
/// </para>
///
/// <code language="cs">
/// namespace DataAccessLowLevelExamples
/// {
///     public class ProgramDAQuality
///     {
///         public static void Main()
///         {
///             // Example: Base quality (Bad/NonSpecific)
///             DAQuality daQualityBaseBadNonspecific = DAQuality.Default;
///
///             // Example: Bad/LastKnown
///             DAQuality daQualityBadLastKnown = new DAQuality(DAStatusChoice.LastKnown);
///         }
///     }
/// }
/// </code>
///
/// <code language="vbnet">
/// Namespace DataAccessLowLevelExamples
///
/// Module ModuleProgramDAQuality
///     Sub Main()
///         ' Example: Base quality (Bad/NonSpecific)
///         Dim daQualityBaseBadNonspecific As Daquality = DAQuality.Default
///
///         ' Example: Bad/LastKnown
///         Dim daQualityBadLastKnown As Daquality = New DAQuality(DAStatusChoice.LastKnown)
///     End Sub
/// End Module
///
/// End Namespace
/// </code>
/// </remarks>
[Serializable]
[Designable]
[Description("Represents the quality state for an item's data value.")]
[Guid("71BD12A4-51C0-4CE2-9ADA-B046D638DE9D")]
[ClassInterface(ClassInterfaceType.None)]
[ComVisible(true)]
[ComDefaultInterface(typeof(_DAQuality))]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[Instances("BriviNex.EasyOpcClassicFactory.DataAccess.DAQualityInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public sealed class DAQuality : _DAQuality, IFormattable, INotifyPropertyChanged, BaseLib.IStandardNamed
{
    /// <summary>
    /// The value of the <see cref="InternalValue"/> property used when no other value is specified.
    /// </summary>
    public const DAQualities DefaultInternalValue = DAQualities.BadNonspecific;

    /// <summary>
    /// The value of the <see cref="NumericalValue"/> property used when no other value is specified.
    /// </summary>
    public const int DefaultNumericalValue = (int)DefaultInternalValue;

    // Formatter that formats this structure
    [NotNull]
    private static readonly BriviNexEasyOpcDataAccessFormatting.DAQualityFormatter Formatter =
        new BriviNexEasyOpcDataAccessFormatting.DAQualityFormatter();

    // Representation of standard names of known quality values
    [NotNull]
    private static readonly Lazy<BaseLib.INamedValues> LazyStandardNamedValues =
        new Lazy<BaseLib.INamedValues>(() =>
        new BaseLib.EnumNamedValues(
        typeof(BriviNexEasyOpcDataAccess.DAQualities)
        ));

    // Single backing store for the whole quality word; every bit-field property reads and writes
    // through NumericalValue onto this field, so equality and hashing depend only on it.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DAQualities _internalValue;

    #region Construction

    /// <summary>
    /// Default parameter-less constructor
    /// </summary>
    public DAQuality()
        : this(DAQualities.BadNonspecific)
    {
    }

    /// <summary>
    /// Constructor that takes an internal value to initialize the new instance.
    /// </summary>
    /// <param name="internalValue">Internal value to initialize the new instance.</param>
    public DAQuality(DAQualities internalValue)
    {
        _internalValue = internalValue;
    }

    /// <summary>
    /// Initializes a new instance with a given quality choice.
    /// </summary>
    /// <param name="qualityChoice">A <see cref="DAQualityChoice"/> enumeration value to initialize the new instance's QualityChoice.</param>
    public DAQuality(DAQualityChoice qualityChoice)
    {
        // Starts from BadNonspecific so that the bits outside the status field begin at zero;
        // SetQualityAndSubStatus then rewrites the status bits and leaves the limit bits cleared.
        _internalValue = DAQualities.BadNonspecific;
        // Substatus defaults to 0 here, so for example a Good choice yields the Good/nonspecific
        // status with limit OK.
        SetQualityAndSubStatus(qualityChoice);
    }

    /// <summary>
    /// Constructor that takes status choice and limit choice to initialize the new instance.
    /// </summary>
    /// <param name="statusChoice">Status choice (quality and substatus) to initialize the Status Bit Field.</param>
    /// <param name="limitChoice">Limit choice to initialize the Limit Bit Field.</param>
    public DAQuality(DAStatusChoice statusChoice, DALimitChoice limitChoice)
    {
        // Seeded before the two bit-field setters because each one reads the current
        // NumericalValue and masks only its own bits into it; the order of the status and limit
        // writes does not matter because their masks do not overlap.
        _internalValue = DAQualities.BadNonspecific;
        StatusBitField = statusChoice;
        LimitBitField = limitChoice;
    }

    /// <summary>
    /// Constructor that takes status choice to initialize the new instance.
    /// </summary>
    /// <param name="statusChoice">Status choice (quality and substatus) to initialize the Status Bit Field.</param>
    /// <remarks>
    /// The LimitBitField is initialized to DALimitChoice.LimitOk.
    /// </remarks>
    public DAQuality(DAStatusChoice statusChoice)
        : this(statusChoice, DALimitChoice.LimitOk)
    {
    }

    /// <summary>
    /// Constructor that takes a numerical value to initialize the new instance.
    /// </summary>
    /// <param name="numericalValue">Numerical (integer) value to initialize the new instance.</param>
    public DAQuality(int numericalValue)
        : this(BriviNexEasyOpcDataAccess.DAQualitiesUtilities.FromInt32(numericalValue))
    {
    }

    #endregion

    #region Default instance

    /// <summary>
    /// Represents a default-initialized <see cref="DAQuality"/> instance.
    /// </summary>
    [NotNull]
    public static DAQuality Default
    {
        get
        {
            // A new instance on every call, because DAQuality is mutable; a shared default would
            // let one caller change what others get as Default.
            return new DAQuality();
        }
    }

    #endregion

    #region Operator overloads

    // ReSharper disable ResourceItemNotResolved

    /// <summary>
    /// Defines an equality operator.
    /// </summary>
    /// <param name="left">Left-hand side of the binary operator.</param>
    /// <param name="right">Right-hand side of the binary operator.</param>
    /// <returns><b>True</b> if the two objects are equal, <b>false</b> otherwise.</returns>
    public static bool operator ==([CanBeNull] DAQuality left, [CanBeNull] DAQuality right)
    {
        // Also covers both sides being null, which counts as equal.
        if (ReferenceEquals(left, right))
            return true;
        // Only one side can be null at this point, so the operands are unequal; this check keeps
        // Equals from being called on a null left operand.
        if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
            return false;
        return left.Equals(right);
    }

    /// <summary>
    /// Defines an inequality operator.
    /// </summary>
    /// <param name="left">Left-hand side of the binary operator.</param>
    /// <param name="right">Right-hand side of the binary operator.</param>
    /// <returns><b>True</b> if the two objects are not equal, <b>false</b> otherwise.</returns>
    public static bool operator !=([CanBeNull] DAQuality left, [CanBeNull] DAQuality right)
    {
        return !(left == right);
    }

    // ReSharper restore ResourceItemNotResolved

    /// <summary>
    /// Defines an implicit conversion of an <see cref="DAQuality"/> instance to a <see cref="System.Int32"/> value.
    /// </summary>
    /// <param name="quality">The <see cref="DAQuality"/> instance to convert.</param>
    /// <returns>
    /// The resulting numerical value.
    /// </returns>
    public static implicit operator int([CanBeNull] DAQuality quality)
    {
        return ToInt32(quality);
    }

    /// <summary>
    /// Defines an implicit conversion of a <see cref="System.Int32"/> value to an <see cref="DAQuality"/> instance.
    /// </summary>
    /// <param name="quality">Numerical value to convert.</param>
    /// <returns>
    /// The resulting <b>DAQuality</b> instance.
    /// </returns>
    [NotNull]
    public static implicit operator DAQuality(int quality)
    {
        return FromInt32(quality);
    }

    /// <summary>
    /// Defines an implicit conversion of a <see cref="DAQualities"/> value to an <see cref="DAQuality"/> instance.
    /// </summary>
    /// <param name="internalValue"><see cref="DAQualities"/> value to convert.</param>
    /// <returns>
    /// The resulting <b>DAQuality</b> instance.
    /// </returns>
    [NotNull]
    public static implicit operator DAQuality(DAQualities internalValue)
    {
        return FromDAQualities(internalValue);
    }

    /// <summary>
    /// Defines an implicit conversion of an <see cref="DAQuality"/> instance to a <see cref="DAQualities"/> enumeration value.
    /// </summary>
    /// <param name="quality">The <see cref="DAQuality"/> instance to convert.</param>
    /// <returns>
    /// The resulting numerical value.
    /// </returns>
    public static implicit operator DAQualities([CanBeNull] DAQuality quality)
    {
        return ToDAQualities(quality);
    }

    #endregion

    #region Static methods performing conversions

    /// <summary>
    /// Converts a <see cref="DAQualities"/> value to a <see cref="DAQuality"/> instance.
    /// </summary>
    /// <param name="internalValue">DAQualities value to convert.</param>
    /// <returns>The converted <see cref="DAQuality"/> instance.</returns>
    [NotNull]
    [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
    public static DAQuality FromDAQualities(DAQualities internalValue)
    {
        return new DAQuality(internalValue);
    }

    /// <summary>
    /// Converts an integer value to a <see cref="DAQuality"/> instance.
    /// </summary>
    /// <param name="value">Integer value to convert.</param>
    /// <returns>The converted <see cref="DAQuality"/> instance.</returns>
    [NotNull]
    [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
    public static DAQuality FromInt32(int value)
    {
        return new DAQuality(value);
    }

    /// <summary>
    /// Converts the specified <see cref="BriviNexEasyOpcDataAccess.DAQuality"/> instance
    /// to a <see cref="DAQualities"/> enumeration value.
    /// </summary>
    /// <param name="quality">The value to convert.</param>
    [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
    public static DAQualities ToDAQualities([CanBeNull] DAQuality quality)
    {
        // The cast to object makes this a reference check; without it the overloaded == would be
        // chosen. A null quality converts to DefaultInternalValue (BadNonspecific), so null and
        // Default give the same number.
        if (quality != (object)null)
            return quality.InternalValue;
        return DefaultInternalValue;
    }

    /// <summary>
    /// Converts the specified <see cref="BriviNexEasyOpcDataAccess.DAQuality"/> instance
    /// to its integer value representation.
    /// </summary>
    /// <param name="quality">The value to convert.</param>
    [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
    public static int ToInt32([CanBeNull] DAQuality quality)
    {
        return (int)ToDAQualities(quality);
    }

    #endregion

    #region Static conversion helper methods and properties

    [NotNull]
    private static BaseLib.INamedValues StandardNamedValues
    {
        get
        {
            BaseLib.INamedValues result = LazyStandardNamedValues.Value;
            return result;
        }
    }

    // Looks the quality up by its value among the DAQualities enum names; returns false, and the
    // standard name stays unset, when the value has no enum member, such as a combination carrying
    // limit bits.
    [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
    private static bool FindStandardName([NotNull] DAQuality quality, [CanBeNull] out string standardName)
    {
        // Check value in known standard names
        return StandardNamedValues.FindName(quality, out standardName);
    }

    [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
    private static bool FindStandardQuality([NotNull] string name, [CanBeNull] out DAQuality quality)
    {
        // Check value in known standard names
        object internalValue;
        // Unknown names report failure through the return value instead of throwing; the
        // StandardName setter turns this into an ArgumentException.
        if (!StandardNamedValues.FindValue(name, out internalValue))
        {
            quality = null;
            return false;
        }

        // The found value is boxed as a DAQualities member, so it is unboxed to that enum first
        // and then converted through the implicit operator into a new instance.
        quality = (DAQuality)(BriviNexEasyOpcDataAccess.DAQualities)internalValue;
        return true;
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Determines whether a valid data value is carried with this quality.
    /// </summary>
    /// <remarks>
    /// If the value of this property is true, it indicates that the item data is valid.
    /// This may be useful when dealing with functions such as StringValueToLiveValue,
    /// where the data value (for example, a string with a numeric value) can only be converted
    /// to a live value (typically <see cref="BriviNexEasyOpc.AnyValue"/> instance) when 
    /// the value is actually valid.
    ///
    /// </remarks>
    [Category("Classification"), DefaultValue(false)]
    [Description("Determines whether a valid data value is carried with this quality.")]
    public bool CarriesValue
    {
        get
        {
            // A Bad quality still carries a value when its status is LastKnown; every Good or
            // Uncertain quality carries one.
            return !IsBad || (StatusBitField == DAStatusChoice.LastKnown);
        }
    }

    /// <summary>
    /// The numerical (integer) value of the quality.
    /// </summary>
    [DefaultValue(DefaultInternalValue)]
    [PropertyBehavior(true)]
    [XmlIgnore]
    [Description("The numerical (integer) value of the quality.")]
    [RefreshProperties(RefreshProperties.All)]
    public DAQualities InternalValue
    {
        get
        {
            return _internalValue;
        }
        set
        {
            // Raises only "InternalValue", although NumericalValue and all the derived bit fields
            // change with it; RefreshProperties.All makes designers re-read the others.
            _internalValue = value;

            // Raise event
            PropertyChangedEventHandler eventHandler = PropertyChanged;
            if (eventHandler != null)
                eventHandler(this, new PropertyChangedEventArgs("InternalValue"));
        }
    }

    /// <summary>
    /// Determines whether the Quality (QualityChoice) is Bad.
    /// </summary>
    [Category("Classification"), DefaultValue(true)]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_QualityChoice")]
    [Description("Determines whether the Quality (QualityChoice) is Bad.")]
    public bool IsBad
    {
        get
        {
            return (QualityChoiceBitField == DAQualityChoice.Bad);
        }
    }

    /// <summary>
    /// Determines whether the Quality (QualityChoice) is Good.
    /// </summary>
    [Category("Classification"), DefaultValue(false)]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_QualityChoice")]
    [Description("Determines whether the Quality (QualityChoice) is Good.")]
    public bool IsGood
    {
        get
        {
            return (QualityChoiceBitField == DAQualityChoice.Good);
        }
    }

    /// <summary>
    /// Determines whether the Quality (QualityChoice) is Uncertain.
    /// </summary>
    [Category("Classification"), DefaultValue(false)]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_QualityChoice")]
    [Description("Determines whether the Quality (QualityChoice) is Uncertain.")]
    public bool IsUncertain
    {
        get
        {
            return (QualityChoiceBitField == DAQualityChoice.Uncertain);
        }
    }

    /// <summary>
    /// Gets the Limit bit field.
    /// </summary>
    [XmlIgnore]
    [DefaultValue(DALimitChoice.LimitOk)]
    [ValidValue(DALimitChoice.LimitOk)]
    [ValidValue(DALimitChoice.LimitLow)]
    [ValidValue(DALimitChoice.LimitHigh)]
    [ValidValue(DALimitChoice.LimitConst)]
    [PropertyBehavior(true)]
    [Description("Gets the Limit bit field.")]
    public DALimitChoice LimitBitField
    {
        get
        {
            return (DALimitChoice)this.LimitBitFieldNumerical;
        }
        set
        {
            this.LimitBitFieldNumerical = (int)value;
        }
    }

    /// <summary>
    /// The numerical (integer) value of the quality.
    /// </summary>
    [Description("The numerical (integer) value of the quality.")]
    [DefaultValue(DefaultNumericalValue)]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    public int NumericalValue
    {
        get
        {
            return (int)InternalValue;
        }
        set
        {
            // The round trip through DAQuality applies the same int-to-DAQualities conversion as
            // the int constructor, so numbers enter the backing field the same way on both paths.
            _internalValue = (DAQualities)(DAQuality)value;

            // Raise event
            PropertyChangedEventHandler eventHandler = PropertyChanged;
            if (eventHandler != null)
                eventHandler(this, new PropertyChangedEventArgs("NumericalValue"));
        }
    }

    /// <summary>
    /// Gets the QualityChoice bit field.
    /// </summary>
    [XmlIgnore]
    [DefaultValue(DAQualityChoice.Bad)]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_QualityChoice")]
    [Description("Gets the QualityChoice bit field.")]
    public DAQualityChoice QualityChoiceBitField
    {
        get
        {
            // Top two bits of the quality word. Example: 0xC0 (Good/nonspecific) gives (0xC0 &
            // 0xC0) >> 6 = 3.
            return BriviNexEasyOpcDataAccess.DAQualityChoiceUtilities.FromInt32(this.QualityChoiceBitFieldNumerical);
        }
    }

    /// <summary>
    /// Gets the Status bit field (Quality and Substatus).
    /// </summary>
    [XmlIgnore]
    [DefaultValue(DAStatusChoice.BadNonspecific)]
    [ValidValue(DAStatusChoice.BadNonspecific)]
    [ValidValue(DAStatusChoice.LastKnown)]
    [ValidValue(DAStatusChoice.UncertainNonspecific)]
    [ValidValue(DAStatusChoice.GoodNonspecific)]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_Substatus")]
    [PropertyBehavior(true)]
    [Description("Gets the Status bit field (Quality and Substatus).")]
    public DAStatusChoice StatusBitField
    {
        get
        {
            return BriviNexEasyOpcDataAccess.DAStatusChoiceUtilities.FromInt32(this.StatusBitFieldNumerical);
        }
        set
        {
            StatusBitFieldNumerical = (int)value;
        }
    }

    #endregion

    #region Object model overrides

    /// <summary>
    /// Performs equality comparison of two instances.
    /// </summary>
    /// <param name="obj">Object to compare this object to.</param>
    public override bool Equals(object obj)
    {
        // Exact type match, not an 'is' test; DAQuality is sealed, so this only turns away objects
        // of other types.
        if ((obj == null) || (GetType() != obj.GetType()))
            return false;

        DAQuality other = (DAQuality)obj;
        // Compares the whole quality word, limit bits included, so Good with LimitLow is not equal
        // to Good with LimitOk.
        return _internalValue == other._internalValue;
    }

    /// <summary>
    /// Retrieves hash code of the object.
    /// </summary>
    /// <returns></returns>
    public override int GetHashCode()
    {
        // Hashes the same field that Equals compares, so equal instances hash alike; the value is
        // mutable, so an instance should not be changed while it is a key in a hashed collection.
        return _internalValue.GetHashCode();
    }

    #endregion

    #region SetQuality

    /// <summary>
    /// Sets the quality, the substatus and the related properties.
    /// </summary>
    /// <param name="qualityChoice">Quality to set.</param>
    /// <param name="subStatus">Substatus to set.</param>
    public void SetQualityAndSubStatus(DAQualityChoice qualityChoice, short subStatus)
    {
        #region Contracts

        // Quality takes 2 bits (0 to 3) and substatus 4 bits (0 to 15); together they form the
        // 6-bit status field.
        Contract.Requires(0 <= (int)qualityChoice && (int)qualityChoice <= 0x3);
        Contract.Requires<ArgumentOutOfRangeException>(0 <= subStatus && subStatus <= 0x0F);

        #endregion

        // Quality goes above the substatus. Example: Uncertain (1) with substatus 2 gives (1 << 4)
        // | 2 = 0x12; StatusBitFieldNumerical then shifts it left by 2, so the quality word
        // becomes 0x48.
        var statusBitField = (int)(((ushort)qualityChoice << 4) | (ushort)subStatus);
        // The StatusBitField setter raises its own StatusBitField event, so listeners receive
        // StatusBitField twice for one call.
        StatusBitField = BriviNexEasyOpcDataAccess.DAStatusChoiceUtilities.FromInt32(statusBitField);

        // Raise events
        PropertyChangedEventHandler eventHandler = PropertyChanged;
        if (eventHandler != null)
        {
            // Raises "QualityChoice", a name this class does not declare as a property; the
            // declared property is QualityChoiceBitField.
            eventHandler(this, new PropertyChangedEventArgs("QualityChoice"));
            eventHandler(this, new PropertyChangedEventArgs("StatusBitField"));
        }
    }

    /// <summary>
    /// Sets the quality and the substatus to bad/nonspecific and changes the related properties.
    /// </summary>
    /// <param name="qualityChoice">Quality to set.</param>
    public void SetQualityAndSubStatus(DAQualityChoice qualityChoice)
    {
        // Substatus 0 is the nonspecific substatus of whichever quality is passed in, not always
        // Bad.
        SetQualityAndSubStatus(qualityChoice, 0);
    }
    #endregion

    [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider",
        MessageId="BriviNex.EasyOpc.DataAccess.DAQuality.ToString(System.String)")]
    [NotNull]
    public override string ToString()
    {
        return ToString(null);
    }

    [NotNull]
    public string ToString([CanBeNull] string format)
    {
        return ToString(format, null);
    }

    public string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider)
    {
        // Every ToString overload ends here; a null format or provider is passed on to the shared
        // formatter unchanged.
        return Formatter.Format(format, this, formatProvider);
    }

    [Browsable(false)]
    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    #region String-based support for the "standard named" values

    /// <summary>
    /// A symbolic name of the current DAQuality if it has a standard name. Empty otherwise.
    /// </summary>
    [XmlIgnore]
    [RefreshProperties(RefreshProperties.All)]
    [IgnoreDataMember]
    [DefaultValue("Null")]
    [ValidValue("")]
    [ValidValue("BadNonspecific")]
    [ValidValue("UncertainNonspecific")]
    [ValidValue("GoodNonspecific")]
    [ValidValue("LastKnown")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [InvalidValue("unk", typeof(ArgumentException))]
    [PropertyBehavior(false)]
    [Category("Misc")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Description("A symbolic name of the current DAQuality if it has a standard name. Empty otherwise.")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAQuality")]
    public string StandardName
    {
        get
        {
            string standardName;
            // A quality with no enum member, such as one with limit bits set, reports an empty
            // string rather than null.
            if (FindStandardName(this, out standardName))
                return standardName;
            return String.Empty;
        }
        set
        {
            #region Contracts

            Contract.Requires<ArgumentNullException>(value != null, "value != null");

            #endregion

            string standardName = this.StandardName;
            // Assigning the current name, including the empty one, is a no-op; this is what allows
            // "" to be written back without throwing when the quality already has no standard
            // name.
            if (value == standardName)
                return;

            DAQuality quality;
            if (!FindStandardQuality(value, out quality))
            {
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, "The string \"{0}\" is not a name of any standard DAQuality.", value), "value");
            }
            // Goes through the InternalValue setter so that a PropertyChanged event is raised.
            InternalValue = quality;
        }
    }

    #endregion

    #region _DAQuality implementation

    string _DAQuality.DisplayString
    {
        get
        {
            return ToString();
        }
    }

    [InvalidValue(null, typeof(ArgumentNullException))]
    [InvalidValue("unk", typeof(ArgumentException))]
    [ValidValue("")]
    [ValidValue("Value")]
    [ValidValue("Null")]
    [ValidValue("None")]
    [PropertyBehavior(false)]
    string _DAQuality.StandardName
    {
        get
        {
            return StandardName;
        }
        set
        {
            // COM callers may pass null; it is mapped to "" instead of reaching the null contract
            // on StandardName. "" is accepted only when the current quality already has no
            // standard name; otherwise it is rejected as an unknown name.
            StandardName = value ?? "";
        }
    }

    #endregion

    #region Convenience methods handling limit status bits

    /// <summary>
    /// Gets the numerical value of the quality choice bit field.
    /// </summary>
    internal int QualityChoiceBitFieldNumerical
    {
        get
        {
            return (NumericalValue & 0xC0) >> 6;
        }
    }

    /// <summary>
    /// Gets or sets the numerical value of the status bit field (Status and Substatus).
    /// </summary>
    [XmlIgnore]
    internal int StatusBitFieldNumerical
    {
        get
        {
            // Bits 2 to 7 hold quality and substatus. Example: 0x56 gives (0x56 & 0xFC) >> 2 =
            // 0x15.
            return (NumericalValue & 0xFC) >> 2;
        }
        set
        {
            // Keeps the limit bits and replaces bits 2 to 7. The value is not masked, so anything
            // above 0x3F spills past bit 7 into the higher bits of the word.
            NumericalValue = (NumericalValue & ~0xFC) | (value << 2);

            // Raise events
            var eventHandler = PropertyChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new PropertyChangedEventArgs("StatusBitField"));
                eventHandler(this, new PropertyChangedEventArgs("StatusBitFieldNumerical"));
            }
        }
    }

    /// <summary>
    /// Gets or sets the numerical value of the limit bit field.
    /// </summary>
    [XmlIgnore]
    internal int LimitBitFieldNumerical
    {
        get
        {
            // Limit bits are the low two bits, 0 to 3.
            return (NumericalValue & 0x03);
        }
        set
        {
            // The value is not masked; anything above 3 overwrites status bits.
            NumericalValue = (NumericalValue & ~0x03) | value;

            // Raise events
            var eventHandler = PropertyChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new PropertyChangedEventArgs("LimitBitField"));
                eventHandler(this, new PropertyChangedEventArgs("LimitBitFieldNumerical"));
            }
        }
    }

    #endregion

    #region StatusInfo

    internal BaseLibData.StatusInfo StatusInfo
    {
        get
        {
            // Bad is checked first; any quality choice that is neither Bad nor Uncertain is
            // reported as Good.
            if (this.IsBad)
                return BaseLibData.StatusInfo.Bad;
            if (this.IsUncertain)
                return BaseLibData.StatusInfo.Uncertain;
            return BaseLibData.StatusInfo.Good;
        }
    }

    #endregion

    // Necessary as a workaround of ClassInterfaceType.None in .NET 2.0, as there will be no GetType() available on COM side.
    Type _DAQuality.GetType()
    {
        return this.GetType();
    }
}
}
