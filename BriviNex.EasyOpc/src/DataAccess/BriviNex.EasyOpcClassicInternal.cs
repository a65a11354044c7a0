#define CODE_ANALYSIS

namespace BriviNex.EasyOpc.DataAccess
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member

    #region Using directives

    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Xml.Serialization;
    using JetBrains.Annotations;
    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Runtime.Serialization.Extensions;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Utilities;
    using BriviNex.EasyOpc;
    using BriviNex.EasyOpc.DataAccess.Formatting;

    #endregion

    // A value with its UTC timestamp and quality. All assignments, including construction and
    // deserialization, go through the property setters, so their checks always apply. COM clients
    // use the _DAVtq interface.
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [KnownType(typeof(DAQuality))]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_DAVtq))]
    [ClassInterface(ClassInterfaceType.None)]
    [Description("Holds data value, timestamp and quality, abbreviated sometimes as VTQ. This is a common combination in OPC, e.g. returned when an OPC item is read.!")]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.DAVtqInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Guid("FAA7B8BC-82B6-4BC7-AB7B-C3671D622DE0")]
    [Designable]
    public partial class DAVtq : _DAVtq, IFormattable, ISerializable
    {
        #region Construction and destruction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="value">
        /// Value.
        /// </param>
        /// <param name="timestamp">
        /// Time stamp, in UTC. Use <see cref="DateTime.ToSpecifiedTime(DateTimeKind)"/> extension method
        /// if you want to convert the time value returned by OPC server from specific date-time kind (e.g.
        /// <see cref="DateTimeKind.Local"/>), as COM passes just 64-bit FILETIME structure through COM
        /// interop.
        /// </param>
        /// <param name="quality">
        /// <see cref="DAQuality"/> object.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAVtq([CanBeNull] object value, DateTime timestamp, [NotNull] DAQuality quality)
        {
            Contract.Requires<ArgumentException>(DAUtilities.IsValidTime(timestamp), "timestamp");
            Contract.Requires<ArgumentNullException>(quality != null, "quality");

            // Sanity check
            this.CheckValue(value);

            // The setters run their own checks, so the Value setter calls CheckValue a second
            // time.
            this.Value = value;
            this.Timestamp = timestamp;
            this.Quality = quality;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="value">
        /// Value.
        /// </param>
        public DAVtq([CanBeNull] object value)
            : this(value, DefaultTimestamp)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DAVtq()
            : this(null, DefaultTimestamp)
        {
        }

        // Deserialization constructor, paired with GetObjectData.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected DAVtq([NotNull] SerializationInfo info, StreamingContext context)
        {
            Contract.Requires<ArgumentNullException>(info != null, "info");

            // Assigning through the properties means deserialized data is checked the same way as
            // a new value. The Timestamp setter rejects an invalid time, and a DAVtq<T> rejects a
            // value that is not a T. The keys must match those written in GetObjectData.
            this.Value = info.GetObject("Value");
            this.Timestamp = info.GetDateTime("Timestamp");
            this.Quality = info.GetObjectNotNull<DAQuality>("Quality");
        }

        #endregion

        #region Public static methods and properties

        /// <summary>
        /// Default quality value.
        /// </summary>
        [NotNull]
        public static DAQuality DefaultQuality
        {
            get { return (DAQuality)DAQualities.GoodNonspecific; }
        }

        /// <summary>
        /// Default timestamp value.
        /// </summary>
        public static DateTime DefaultTimestamp
        {
            // The FILETIME epoch, with Kind Utc. This is the smallest value a FILETIME can carry.
            get { return DateTime.FromFileTimeUtc(0); }
        }

        /// <summary>
        /// Default <see cref="TimestampLocal"/> value.
        /// </summary>
        public static DateTime DefaultTimestampLocal
        {
            // Computed on every call, so the result follows the machine's current time zone.
            get { return DefaultTimestamp.ToLocalTime(); }
        }

        /// <summary>
        /// "Null" object instance.
        /// </summary>
        [NotNull]
        public static DAVtq Null
        {
            // A new instance on every call, so changing it affects no other caller. Compare
            // against it with ==, not by reference.
            get { return new DAVtq(); }
        }

        #region Public static operator ==() and operator !=()

        /// <overloads>
        /// Operator ==()
        /// </overloads>
        /// <summary>
        /// Compares two objects.
        /// </summary>
        /// <returns>
        /// True if objects are equal.
        /// </returns>
        /// <param name="left">
        /// Left-hand-side object.
        /// </param>
        /// <param name="right">
        /// Right-hand-side object. 
        /// </param>
        public static bool operator ==([CanBeNull] DAVtq left, [CanBeNull] DAVtq right)
        {
            // Same object check
            if (ReferenceEquals(left, right))
                return true;

            // Null check of either item
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;

            // Both operands are non-null here, so the result follows Equals, including its
            // exact-type rule.
            return left.Equals(right);
        }

        /// <overloads>
        /// Operator !=()
        /// </overloads>
        /// <summary>
        /// Compares two runtime objects.
        /// </summary>
        /// <returns>
        /// True if objects are not equal.
        /// </returns>
        /// <param name="left">
        /// Left-hand-side object. 
        /// </param>
        /// <param name="right">
        /// Right-hand-side object.
        /// </param>
        public static bool operator !=([CanBeNull] DAVtq left, [CanBeNull] DAVtq right)
        {
            return !(left == right);
        }

        #endregion
        #endregion

        #region Implementation of _DAVtq

        #region Public instance properties

        /// <summary>
        /// Returns whether the <see cref="Quality"/> carries any data value.
        /// </summary>
        [DefaultValue(false)]
        [Description("Returns whether the Value contains valid data.")]
        [Category("Classification")]
        public bool HasValue
        {
            // This depends only on Quality, not on Value. A non-null Value can still report false,
            // and a null Value can report true.
            get { return this.Quality.CarriesValue; }
        }

        /// <summary>
        /// Gets or sets the quality.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// Attempted to assign the <b>null</b> value.
        /// </exception>
        /// <seealso cref="DAQuality"/>
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DAQualityInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("Gets or sets the quality.")]
        [RefreshProperties(RefreshProperties.All)]
        public DAQuality Quality
        {
            // Never null once constructed, because every assignment goes through the setter, which
            // rejects null.
            get { return this.dp; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");

                this.dp = value;
            }
        }

        /// <summary>
        /// Gets or sets the timestamp. In UTC.
        /// </summary>
        /// <seealso cref="TimestampLocal"/>
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [Description("Gets or sets the timestamp. In UTC.")]
        [RefreshProperties(RefreshProperties.All)]
        public DateTime Timestamp
        {
            get { return this._timestamp; }
            set
            {
                // The attributes on this property declare Local and Unspecified kinds invalid, so
                // only UTC values are expected here.
                Contract.Requires<ArgumentException>(DAUtilities.IsValidTime(value), "value");

                this._timestamp = value;
            }
        }

        /// <summary>
        /// Gets or sets the timestamp. In local time.
        /// </summary>
        /// <remarks>
        /// The <see cref="DateTime"/> value is always converted to UTC when saving (with either
        /// <see cref="TimestampLocal"/> or <see cref="Timestamp"/> property), so the date-time
        /// information is not preserved with this property, only with <see cref="Timestamp"/>.
        /// </remarks>
        /// <seealso cref="Timestamp"/>
        [PropertyBehavior(false)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [Description("Gets or sets the timestamp. In local time.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        [RefreshProperties(RefreshProperties.All)]
        public DateTime TimestampLocal
        {
            get { return this.Timestamp.ToLocalTime(); }
            set
            {
                Contract.Requires<ArgumentException>(DAUtilities.IsValidTimeLocal(value), "value");

                // Stored as UTC, so the Kind of the incoming value is not kept. The Timestamp
                // setter then validates the converted value.
                this.Timestamp = value.ToUniversalTime();
            }
        }

        /// <summary>
        /// Gets or sets the data value.
        /// </summary>
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValue(null)]
        [DefaultValue(null)]
        [Description("Gets or sets the data value.")]
        public object Value
        {
            get { return this._value; }
            set
            {
                // Sanity check
                this.CheckValue(value);

                this._value = value;
            }
        }

        /// <summary>
        /// Returns the type of the <see cref="Value"/>, or <b>null</b> if there is no value.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [DefaultValue(null)]
        [Description("Returns the type of the Value, or null if there is no value.")]
        public Type ValueType
        {
            // Null whenever Value is null, whatever the quality says.
            get { return (this.Value != null) ? this.Value.GetType() : null; }
        }

        #endregion

        #region Public instance methods

        /// <summary>
        /// Formats the data value for display.
        /// </summary>
        /// <returns>
        /// Formatted text of the data value.
        /// </returns>
        [Description("Formats the data value for display.")]
        public string DisplayValue()
        {
            // When the quality carries no value, the result is an empty string even if Value is
            // set.
            return !this.HasValue ? "" : StringUtilities.FormatValue(this.Value);
        }
        #endregion
        #endregion

        #region Private fields

        // One formatter is shared by every instance and thread.
        [NotNull]
        private static readonly DAVtqFormatter Formatter = new DAVtqFormatter();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private object _value;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _timestamp;
        private DAQuality dp;
        #endregion

        #region Public overrides

        #region Public instance methods

        /// <summary>
        /// Compares this instance with a specified object value instance.
        /// </summary>
        /// <returns>
        /// True if this instance equals the specified other instance.
        /// </returns>
        /// <param name="obj">
        /// The object to compare to.
        /// </param>
        public override bool Equals(object obj)
        {
            // Runtime types must match exactly, so a DAVtq and a DAVtq<int> holding the same data
            // are never equal.
            if ((obj == null) || (this.GetType() != obj.GetType()))
                return false;

            var other = (DAVtq)obj;
            // DateTime equality compares ticks only and ignores Kind. Quality is compared with the
            // DAQuality == operator.
            bool result = ObjectUtilities.ValueEquals(other.Value, this.Value) &&
                   (other.Timestamp == this.Timestamp) &&
                   (other.Quality == this.Quality);
            return result;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// Hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // Every component is mutable, so the hash changes whenever a property is set. Do not
            // mutate an instance while it is a key in a hashed collection.
            return ObjectUtilities.GetHashCode(this.Value) ^
                this.Timestamp.GetHashCode() ^
                this.Quality.GetHashCode();
        }

        /// <summary>
        /// Converts the text representation of this object to its equivalent culture-specific
        /// text representation.
        /// </summary>
        /// <returns>
        /// Culture-specific text representation.
        /// </returns>
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider",
            MessageId = "BriviNex.EasyOpc.DataAccess.DAVtq.ToString(System.String)")]
        public override string ToString()
        {
            // A null format and a null provider leave both choices to the formatter.
            return ToString(null);
        }

        /// <summary>
        /// Converts the text representation of this object to its equivalent string
        /// representation with a specified format.
        /// </summary>
        /// <returns>
        /// String representation.
        /// </returns>
        /// <param name="format">
        /// A numeric format string.
        /// </param>
        [NotNull]
        public string ToString([CanBeNull] string format)
        {
            return ToString(format, null);
        }

        /// <summary>
        /// Converts the text representation of this object to its equivalent string
        /// representation with a specified format and culture-specific format information.
        /// </summary>
        /// <returns>
        /// String representation.
        /// </returns>
        /// <param name="format">
        /// A numeric format string.
        /// </param>
        /// <param name="formatProvider">
        /// An object that supplies culture-specific formatting information.
        /// </param>
        public string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider)
        {
            return Formatter.Format(format, this, formatProvider);
        }

        #endregion

        #region Implementation of ISerializable

        /// <overloads>
        /// GetObjectData()
        /// </overloads>
        /// <summary>
        /// Populates the specified serialization info object with the data needed to serialize the
        /// current object.
        /// </summary>
        /// <param name="info">
        /// The SerializationInfo to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination for this serialization. 
        /// </param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public virtual void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Contract.Requires(info != null);

            // These key names must stay in step with the deserialization constructor, which reads
            // "Value", "Timestamp" and "Quality".
            info.AddValue("Value", this.Value);
            info.AddValue("Timestamp", this.Timestamp);
            info.AddValue("Quality", this.Quality);
        }
        #endregion
        #endregion

        #region Explicit implementation of _DAVtq

        // Explicit implementation, seen only through the COM interface. .NET callers use the
        // public property.
        DateTime _DAVtq.Timestamp
        {
            get { return OADateRoundtrip.Give(this.Timestamp); }
            // The converted value goes through the Timestamp setter, so the UTC validity check
            // still applies.
            set { this.Timestamp = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
        }

        DateTime _DAVtq.TimestampLocal
        {
            get { return OADateRoundtrip.Give(this.TimestampLocal); }
            // Goes through the TimestampLocal setter, which converts to UTC before storing.
            set { this.TimestampLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
        }

        // Returns the full formatted VTQ, not DisplayValue, so the text includes timestamp and
        // quality.
        string _DAVtq.DisplayString { get { return this.ToString(); } }

        // Overridable hook for validating a value before it is stored. The base accepts anything,
        // including null. The constructor calls it before a derived constructor body runs, so an
        // override must not depend on fields set by the derived class.
        protected virtual void CheckValue([CanBeNull] object value)
        {
        }

        // Reset and ShouldSerialize methods are found by name by the component model, for
        // designers and property grids. Renaming a property without renaming its pair silently
        // breaks reset and persistence.
        private void ResetQuality()
        {
            this.Quality = DefaultQuality;
        }

        private bool ShouldSerializeQuality()
        {
            return this.Quality != DefaultQuality;
        }

        private void ResetTimestamp()
        {
            this.Timestamp = DefaultTimestamp;
        }

        private bool ShouldSerializeTimestamp()
        {
            // Boxing DateTime into object.Equals still compares ticks only, so Kind is ignored.
            return !object.Equals(this.Timestamp, DefaultTimestamp);
        }

        private void ResetTimestampLocal()
        {
            this.TimestampLocal = DefaultTimestampLocal;
        }

        private bool ShouldSerializeTimestampLocal()
        {
            // The local default depends on the current time zone, so this can change without the
            // object changing.
            return !object.Equals(this.TimestampLocal, DefaultTimestampLocal);
        }

        // Gives COM clients the runtime type, which could otherwise only be reached through
        // System.Object.
        Type _DAVtq.GetType()
        {
            return this.GetType();
        }
        #endregion
    }
}
namespace BriviNex.EasyOpc.DataAccess.Generic
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member

    #region Using directives

    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using JetBrains.Annotations;
    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Testing;
    using BriviNex.EasyOpc;
    using BriviNex.EasyOpc.DataAccess.Utilities;

    #endregion

    /// <summary>
    /// Typed form whose CheckValue override allows only null or a T as the value. Not visible to
    /// COM.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    public class DAVtq<T> : DAVtq
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DAVtq([CanBeNull] T value, DateTime timestamp, [NotNull] DAQuality quality)
            : base(value, timestamp, quality)
        {
            Contract.Requires<ArgumentException>(DAUtilities.IsValidTime(timestamp), "timestamp");
            Contract.Requires<ArgumentNullException>(quality != null, "quality");
        }

        public DAVtq([CanBeNull] T value, DateTime timestamp)
            : base(value, timestamp)
        {
            Contract.Requires<ArgumentException>(DAUtilities.IsValidTime(timestamp), "timestamp");
        }

        public DAVtq([CanBeNull] T value, [NotNull] DAQuality quality)
            : base(value, quality)
        {
            Contract.Requires<ArgumentNullException>(quality != null, "quality");
        }

        public DAVtq([CanBeNull] T value)
            : base(value)
        {
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAVtq([NotNull] DAVtq<T> vtq)
            : base(vtq)
        {
            Contract.Requires<ArgumentNullException>(vtq != null, "vtq");
            Contract.Requires(vtq.Quality != null);
        }

        /// <summary>
        /// Value starts as null, which CheckValue always accepts.
        /// </summary>
        public DAVtq()
        {
        }

        protected DAVtq([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            Contract.Requires<ArgumentNullException>(info != null, "info");
        }

        /// <summary>
        /// Rebuilds a typed copy from an untyped one. The value goes through CheckValue, so a Value
        /// that is not a T throws ArgumentException. The same Quality reference is reused.
        /// </summary>
        internal DAVtq([NotNull] DAVtq vtq)
            : base(vtq.Value, vtq.Timestamp, vtq.Quality)
        {
        }

        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
        public static new DAVtq<T> Null
        {
            // Hides the base Null so callers get a typed instance. It is also new on every call.
            get { return new DAVtq<T>(); }
        }

        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
        public static DAVtq<T> FromDAVtq([CanBeNull] DAVtq vtq)
        {
            // Null input gives a null result. Any other input must already hold a T, or absent.
            Contract.Requires<ArgumentException>((vtq == null) || DAVtqUtilities.IsValid<T>(vtq));

            return (vtq != null) ? new DAVtq<T>(vtq) : null;
        }

        /// <summary>
        /// Gets or sets the data value.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [PropertyBehavior(true)]
        [CanBeNull]
        [Description("Gets or sets the data value.")]
        public T TypedValue
        {
            // A null Value reads back as default(T), so for a value type such as int, null and 0
            // look the same. CheckValue guarantees that a non-null Value is a T, so the cast
            // succeeds.
            get { return (this.Value != null) ? (T)this.Value : default(T); }
            // Goes through Value, so CheckValue runs. A value-type T is boxed.
            set { this.Value = value; }
        }

        /// <summary>
        /// Throws a <see cref="ArgumentException"/> exception if the specified value is invalid in the
        /// current context.
        /// </summary>
        /// <param name="value">
        /// Value to test.
        /// </param>
        /// <exception cref="ArgumentException">
        /// The specified value is invalid in the current context.
        /// </exception>
        protected override void CheckValue(object value)
        {
            // Keeps any checks made by the base before the type check.
            base.CheckValue(value);

            // If not null and cannot be cast to the required type
            if ((value != null) && !(value is T))
                throw new ArgumentException(Resource1.DAVtq_CheckValue_IncompatibleType, "value");
        }

        private void ResetTypedValue()
        {
            this.TypedValue = default(T);
        }

        private bool ShouldSerializeTypedValue()
        {
            // An explicitly set value equal to default(T), for example 0 for int, is treated as
            // unset and is not persisted by designers.
            return !object.Equals(this.TypedValue, default(T));
        }
    }
}
