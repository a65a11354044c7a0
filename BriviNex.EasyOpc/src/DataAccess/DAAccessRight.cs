// ReSharper disable CheckNamespace

namespace BriviNex.EasyOpc.DataAccess
{
#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

#endregion

/// <summary>
/// Indicates access rights.
/// </summary>
[Serializable]
[Description("Indicates if the item is read only, write only or read/write.")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances("BriviNex.EasyOpcClassicFactory.DataAccess.DAAccessRightInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[Designable]
[TypeConverter(typeof(DAAccessRightConverter))]

[ComVisible(true), Guid("66D94E9E-DAAF-4CDB-9E2B-92FF8994A197"), ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_DAAccessRight))]
public sealed class DAAccessRight : _DAAccessRight, INotifyPropertyChanged, ISerializable, IStandardNamed, IXmlSerializable
{

#region Public constants and related read-only fields

/// <summary>
/// A default value in the human-readable form.
/// </summary>
public const string DefaultAsString = "All";

/// <summary>
/// A default value for the internal form.
/// </summary>
public const DAAccessRights DefaultInternalValue = DAAccessRights.Both;

/// <summary>
/// A default value for the numerical form.
/// </summary>
public const long DefaultNumericalValue = 3;

#endregion


#region Public static properties

/// <summary>
/// A default instance with all values set to their default values.
/// </summary>
[NotNull]
public static DAAccessRight Default
{
    get
    {
        // A fresh instance is returned on every call, because the type is mutable and a shared
        // default could be altered by callers.
        return new DAAccessRight();
    }
}

#endregion


// Private

/// <summary>
/// Default value of the AllowRead property.
/// </summary>
private const bool DefaultAllowRead = true;

/// <summary>
/// Default value of the AllowWrite property.
/// </summary>
private const bool DefaultAllowWrite = true;

/// <summary>
/// XML namespace URI used for (de)serialization of this structure.
/// </summary>
private const string XmlNs = "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.DataAccess";

[NonSerialized]
private System.ComponentModel.PropertyChangedEventHandler propertyChanged;

/// <summary>
/// The access rights, as a combination of enumerated values.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private DAAccessRights _internalValue;

[NotNull]
private readonly static Lazy<INamedValues> LazyStandardNamedValues;
[NotNull]
private static INamedValues StandardNamedValues
{
    get
    {
        var result = LazyStandardNamedValues.Value;
        return result;
    }
}

/// <summary>
/// Finds the standard name for the specified access right.
/// </summary>
/// <param name="accessRight">Access right.</param>
/// <param name="standardName">Receives the standard name for the specified access right, or null
/// if there is none.</param>
/// <returns><c>true</c> if the operation succeeded, <c>false</c> otherwise.</returns>
[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
private static bool FindStandardName([NotNull] DAAccessRight accessRight, [CanBeNull] out string standardName)
{
    return StandardNamedValues.FindName(accessRight, out standardName);
}

/// <summary>
/// Finds the standard access right for the specified name.
/// </summary>
/// <param name="name">Name.</param>
/// <param name="accessRight">Receives the standard access right for the specified name, or null
/// if there is none.</param>
/// <returns><c>true</c> if the operation succeeded, <c>false</c> otherwise.</returns>
[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
private static bool FindStandardAccessRight([NotNull] string name, [CanBeNull] out DAAccessRight accessRight)
{
    object value;
    if (!StandardNamedValues.FindValue(name, out value))
    {
        // This leaves the out value null, because default of a class type is null.
        accessRight = default(DAAccessRight);
        return false;
    }
    // The found value is an enum member. The explicit enum cast is needed before the implicit
    // conversion to DAAccessRight can apply.
    accessRight = (DAAccessRight) ((DAAccessRights) value);
    return true;
}

/// <inheritdoc />
public override bool Equals(object obj)
{
    // An exact type match is required, so a null or foreign object compares unequal instead of
    // throwing on the cast.
    if (obj == null || GetType() != obj.GetType())
        return false;

    // ReSharper disable once PossibleNullReferenceException
    return ((DAAccessRight)obj)._internalValue == this._internalValue;
}

/// <inheritdoc />
public override int GetHashCode()
{
    // The hash uses only the internal value, which is the same field Equals compares. The hash
    // changes whenever a setter mutates the instance, so a mutated instance should not stay as a
    // key in a hash set or dictionary.
    return _internalValue.GetHashCode();
}

/// <summary>
/// Converts this instance into a string.
/// </summary>
/// <returns>An instance of the <see cref="String"/> class containing the human-readable description
/// of this instance.</returns>
[NotNull]
public override string ToString()
{
    string valueAsString;
    switch (_internalValue)
    {
        case DAAccessRights.None:
            valueAsString = "None";
            break;
        case DAAccessRights.Readable:
            valueAsString = "Readable";
            break;
        case DAAccessRights.Writable:
            valueAsString = "Writeable";
            break;
        case DAAccessRights.Both:
            valueAsString = "Both";
            break;
        default:
            valueAsString = "invalid";
            break;
    }
    // The specific name comes first and the enum's own formatting follows in parentheses. Unknown
    // combinations show "invalid" followed by the raw enum text.
    return string.Format(CultureInfo.CurrentCulture, "{1} ({0})", this._internalValue, valueAsString);
}

#region Public properties and notification events

/// <summary>
/// Gets or sets the Readable indicator.
/// </summary>
[ValidValue(true), ValidValue(false)]
[Description("Gets or sets the Readable indicator.")]
[DefaultValue(true)]
[PropertyBehavior(true)]
[RefreshProperties(System.ComponentModel.RefreshProperties.All)]
public bool AllowRead
{
    [DefaultValue(true)]
    get
    {
        // This is true whenever the Readable bit is present, even if other bits are set too.
        return (_internalValue & DAAccessRights.Readable) != 0;
    }
    [DefaultValue(true)]
    set
    {
        if (value)
        {
            // The bit is set or cleared without disturbing the Writable bit or any other bits.
            _internalValue |= DAAccessRights.Readable;
        }
        else
        {
            _internalValue &= ~DAAccessRights.Readable;
        }
        // The delegate is copied first, so a concurrent unsubscribe cannot null it between the
        // check and the call.
        var handler = this.propertyChanged;
        if (handler != null)
            handler(this, new PropertyChangedEventArgs("AllowRead"));
    }
}

/// <summary>
/// Gets or sets the Writable indicator.
/// </summary>
[Description("Gets or sets the Writable indicator.")]
[ValidValue(false), ValidValue(true)]
[RefreshProperties(System.ComponentModel.RefreshProperties.All)]
[DefaultValue(true)]
[PropertyBehavior(true)]
public bool AllowWrite
{
    [DefaultValue(true)]
    get
    {
        return (_internalValue & DAAccessRights.Writable) != 0;
    }

    [DefaultValue(true)]
    set
    {
        if (value)
        {
            // The bit is set or cleared without disturbing the Readable bit or any other bits.
            _internalValue |= DAAccessRights.Writable;
        }
        else
        {
            _internalValue &= ~DAAccessRights.Writable;
        }
        var handler = this.propertyChanged;
        if (handler != null)
            handler(this, new PropertyChangedEventArgs("AllowWrite"));
    }
}

/// <summary>
/// Gets or sets an internal value of the access rights - a combination of enumerated values.
/// </summary>
[Description("An internal value of the access rights - a combination of enumerated values.")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DefaultValue(DefaultInternalValue)]
[PropertyBehavior(true)]
[RefreshProperties(System.ComponentModel.RefreshProperties.All)]
[XmlIgnore]
public DAAccessRights InternalValue
{
    get
    {
        return _internalValue;
    }
    set
    {
        _internalValue = value;
        var handler = this.propertyChanged;
        if (handler != null)
            handler(this, new PropertyChangedEventArgs("InternalValue"));
    }
}



/// <summary>
/// Gets or sets the numerical (integer) value of the access rights.
/// </summary>
[Description("The numerical (integer) value of the access rights.")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DefaultValue(DefaultNumericalValue)]
[PropertyBehavior(true)]
[RefreshProperties(System.ComponentModel.RefreshProperties.All)]
[SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
[XmlIgnore]
public long NumericalValue
{
    get
    {
        // Only the low 32 bits of the enum are exposed, taken as a signed int and widened to long.
        return unchecked((int)this._internalValue);
    }
    set
    {
        // This goes through the implicit long conversion, which builds a temporary DAAccessRight,
        // and then back to the enum. Values outside the int range are truncated without an error.
        this._internalValue = (DAAccessRights)(DAAccessRight)(value);
        var handler = this.propertyChanged;
        if (handler != null)
            handler(this, new PropertyChangedEventArgs("NumericalValue"));
    }
}

/// <summary>
/// A symbolic name of the current DAAccessRight if it has a standard name. Empty otherwise.
/// </summary>
[Category("Misc")]
[Description("A symbolic name of the current DAAccessRight if it has a standard name. Empty otherwise.")]
[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAAccessRight")]
[DefaultValue("None")]
[ValidValue("None")]
[ValidValue("Readable")]
[ValidValue("Both")]
[ValidValue("")]
[InvalidValue(null, typeof(ArgumentNullException))]
[InvalidValue("unk", typeof(ArgumentException))]
[PropertyBehavior(false)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[RefreshProperties(System.ComponentModel.RefreshProperties.All)]
[XmlIgnore]
[IgnoreDataMember]
public string StandardName
{
    get
    {
        string standardName;
        // The lookup compares this instance against the enum's named values. A combination with no
        // name yields an empty string, never null.
        if (FindStandardName(this, out standardName))
            return standardName;
        else
            return string.Empty;
    }
    set
    {
        // Null is rejected through the contract. The empty string is accepted only when it matches
        // the current value.
        Contract.Requires<ArgumentNullException>(value != null);

        // Assigning the current name, including "" when no standard name exists, returns early
        // without a lookup or notification. Any other name must be a standard one, or
        // ArgumentException is thrown.
        string currentValue = this.StandardName;
        if (value == currentValue)
            return;
        DAAccessRight accessRight;
        if (!FindStandardAccessRight(value, out accessRight))
            throw new ArgumentException(string.Format(
                CultureInfo.CurrentCulture,
                "The string \"{0}\" is not a name of any standard DAAccessRight.",
                value), "value");
        // The value goes through the InternalValue setter, so listeners get an "InternalValue"
        // notification rather than "StandardName".
        this.InternalValue = accessRight;
    }
}

#endregion Public properties and notification events


#region Public events

/// <summary>
/// Emitted when a property used for human-readable description of the object is changed.
/// </summary>
[Browsable(false)]
public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
{
    add
    {
        // Subscriptions go to a field marked NonSerialized, so handlers are never carried through
        // binary serialization.
        propertyChanged += value;
    }
    remove
    {
        propertyChanged -= value;
    }
}

#endregion


#region Public constructors

// The default is both rights, which matches DefaultInternalValue and the default attributes on
// AllowRead and AllowWrite.
public DAAccessRight()
: this(DAAccessRights.Both)
{
}

public DAAccessRight(DAAccessRights internalValue)
{
    this._internalValue = internalValue;
}

[SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
public DAAccessRight(long numericalValue)
    : this(unchecked((DAAccessRights)(int)numericalValue))
{
}

public DAAccessRight(
    bool allowRead,
    bool allowWrite
    )
{
    // The value starts from no rights, so each flag ends up exactly as requested. PropertyChanged
    // cannot fire to anyone here, since no handler can be attached yet.
    this._internalValue = DAAccessRights.None;
    this.AllowRead = allowRead;
    this.AllowWrite = allowWrite;
}

/// <summary>
/// Initializes new instance from previously serialized data.
/// </summary>
/// <param name="info">Serialization information.</param>
/// <param name="context">Streaming context.</param>
private DAAccessRight(
    [NotNull] SerializationInfo info,
    StreamingContext context
    )
{
    // The field starts at default(DAAccessRights) here, and only the two stored booleans decide
    // which flags get set. This constructor must match the keys written by GetObjectData.
    this.AllowRead = info.GetBoolean("AllowRead");
    this.AllowWrite = info.GetBoolean("AllowWrite");
}

#endregion


#region Public operators

public static bool operator ==([CanBeNull] DAAccessRight left, [CanBeNull] DAAccessRight right)
{
    // Covers two nulls and the same instance. A single null is unequal to anything else.
    if (ReferenceEquals(left, right))
        return true;
    if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
        return false;
    return left.Equals(right);
}

public static bool operator !=([CanBeNull] DAAccessRight left, [CanBeNull] DAAccessRight right)
{
    return !(left == right);
}

public static implicit operator long([CanBeNull] DAAccessRight accessRight)
{
    return ToInt64(accessRight);
}

[SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
[NotNull]
public static implicit operator DAAccessRight(long numericalValue)
{
    return FromInt64(numericalValue);
}

[NotNull]
public static implicit operator DAAccessRight(DAAccessRights internalValue)
{
    return FromDAAccessRights(internalValue);
}

public static implicit operator DAAccessRights([CanBeNull] DAAccessRight accessRight)
{
    return ToDAAccessRights(accessRight);
}

#endregion Public operators



/// <summary>
/// Creates a new DAAccessRight from an internal value (i.e. a combination of DAAccessRights enumeration values).
/// </summary>
/// <param name="internalValue">An internal value.</param>
/// <returns>An DAAccessRight instance.</returns>
[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
[NotNull]
public static DAAccessRight FromDAAccessRights(DAAccessRights internalValue)
{
    return new DAAccessRight(internalValue);
}

/// <summary>
/// Creates a new DAAccessRight from its numerical representation.
/// </summary>
/// <param name="value">A numerical representation value.</param>
/// <returns>An DAAccessRight instance.</returns>
[SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
[NotNull]
public static DAAccessRight FromInt64(long value)
{
    return new DAAccessRight(value);
}

/// <summary>
/// Returns an internal representation value of the specified instance.
/// </summary>
/// <param name="accessRight">An optional instance (of the base object type) to convert.</param>
/// <returns>Internal representation value of the instance.</returns>
[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
public static DAAccessRights ToDAAccessRights([CanBeNull] DAAccessRight accessRight)
{
    // A null instance converts to default(DAAccessRights) instead of throwing. The implicit
    // conversions to the enum and to long depend on this.
    return accessRight == null ? default(DAAccessRights) : accessRight.InternalValue;
}

/// <summary>
/// Returns the numerical representation value of the specified instance.
/// </summary>
/// <param name="accessRights">An optional instance (of the base object type) to convert.</param>
/// <returns>Numerical representation value of the instance.</returns>
[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
public static long ToInt64([CanBeNull] DAAccessRight accessRights)
{
    // Like the NumericalValue getter, this exposes the low 32 bits as a signed int widened to
    // long.
    return unchecked((int)ToDAAccessRights(accessRights));
}

#region IXmlSerializable implementation

public System.Xml.Schema.XmlSchema GetSchema()
{
    // Returns null, as IXmlSerializable expects when no schema is supplied through this method.
    return (null);
}

[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
public void ReadXml(XmlReader reader)
{
    // Skips any XML declaration, whitespace or comments so that ReadStartElement consumes the
    // wrapper element itself. The child elements must appear in this order, AllowRead then
    // AllowWrite, in the XmlNs namespace. Otherwise the typed reads throw.
    reader.MoveToContent();
    reader.ReadStartElement();
    // Only the two flags are restored. Any other bits in the internal value are not carried
    // through XML, and the same holds for binary serialization. Each setter also raises
    // PropertyChanged.
    this.AllowRead = reader.ReadElementContentAsBoolean("AllowRead", XmlNs);
    this.AllowWrite = reader.ReadElementContentAsBoolean("AllowWrite", XmlNs);
    reader.ReadEndElement();
}

[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
public void WriteXml(XmlWriter writer)
{
    // ReSharper disable AssignNullToNotNullAttribute
    writer.WriteElementStringAsBoolean("AllowRead", XmlNs, this.AllowRead);
    writer.WriteElementStringAsBoolean("AllowWrite", XmlNs, this.AllowWrite);
    // ReSharper restore AssignNullToNotNullAttribute
}

#endregion IXmlSerializable implementation



#region ISerializable implementation

/// <summary>
/// Implements the <see cref="System.Runtime.Serialization.ISerializable"/> interface and returns the data
/// needed to serialize the current instance.
/// </summary>
/// <param name="info">Serialization information.</param>
/// <param name="context">Streaming context.</param>
[SecurityCritical]
[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0")]
[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
public void GetObjectData(
    [NotNull] SerializationInfo info,
    StreamingContext context
    )
{
    Contract.Requires(info != null);

    // These key names must stay the same as those read by the private serialization constructor.
    // Renaming one breaks deserialization of previously stored data.
    info.AddValue("AllowRead", AllowRead);
    info.AddValue("AllowWrite", AllowWrite);
}

#endregion ISerializable implementation


#region Explicit _DAAccessRight implementation

string _DAAccessRight.DisplayString
{
    get
    {
        // COM clients get the same text as ToString.
        return ToString();
    }
}

int _DAAccessRight.NumericalValue
{
    get
    {
        // A checked cast throws OverflowException rather than silently truncating when the long
        // does not fit in an int.
        checked
        {
            return (int)NumericalValue;
        }
    }
    set
    {
        unchecked
        {
            // Casting through uint keeps the 32-bit pattern of a COM integer. For example, -1
            // becomes 4294967295 as a long, and NumericalValue then truncates it back to the same
            // 32 bits.
            NumericalValue = (uint)value;
        }
    }
}

Type _DAAccessRight.GetType()
{
    // An explicit member is needed because COM cannot reach Object.GetType through the class
    // interface.
    return GetType();
}

[InvalidValue(null, typeof(ArgumentNullException))]
[InvalidValue("unk", typeof(ArgumentException))]
[ValidValue("None")]
[ValidValue("Readable")]
[ValidValue("Both")]
[ValidValue("")]
[PropertyBehavior(false)]
string _DAAccessRight.StandardName
{
    get
    {
        return StandardName;
    }
    set
    {
        // COM callers may pass null. Null is mapped to an empty string so that it does not fail
        // the null contract on the public setter.
        StandardName = value ?? "";
    }
}

#endregion Explicit _DAAccessRight implementation


// Static constructor
static DAAccessRight()
{
    // The named-value table is built on first use and shared by all instances. Lazy makes the
    // first construction thread-safe.
    LazyStandardNamedValues =
        new Lazy<INamedValues>(() => new EnumNamedValues(typeof(DAAccessRights)));
}

}

// ReSharper restore CheckNamespace
} // namespace BriviNex.EasyOpc.DataAccess
