using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    ///  A publicly exposable identification of a particular DA server property as enumerated by a DA server.
    /// </summary>
    [Designable]
    [Editor("BriviNex.EasyOpc.Design.DataAccess.DAPropertyIdEditor, BriviNex.EasyOpcClassicDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [TypeConverter(typeof(DAPropertyIdConverter))]
    [Serializable]
    [Description("The identifying number assigned by the OPC server to the property.")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_DAPropertyId))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Guid("558D42E1-1548-4E77-B81C-D5D1B3B8E290")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.DAPropertyIdInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(DAPropertyId))]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class DAPropertyId : _DAPropertyId, INotifyPropertyChanged, ISerializable, IStandardNamed
    {
        // ' Constants 

        /// <summary>
        /// Default value of the string representation,
        /// meaning the null value of <see cref="DAPropertyId"/>.
        /// </summary>
        public const string DefaultAsString = "";

        /// <summary>
        /// Default value of the <see cref="InternalValue" /> property.
        /// </summary>
        public const DAPropertyIds DefaultInternalValue = DAPropertyIds.Null;

        /// <summary>
        /// Default value of the <see cref="IsNull" /> property.
        /// </summary>
        public const bool DefaultIsNull = true;

        /// <summary>
        /// Default value of the <see cref="NumericalValue" /> property.
        /// </summary>
        public const long DefaultNumericalValue = -1L;

        // ' Private fields

        [NotNull]
        private static readonly Lazy<INamedValues> LazyStandardNamedValues =
            new Lazy<INamedValues>(() => new EnumNamedValues(typeof(DAPropertyIds))
            );

        // These are the standard property ids. Ids missing from this table get Object from
        // GetPropertyType and an empty name from GetName. Entries that give only a Name get Object
        // from the DAPropertyInfo constructor. The table is never written after initialization.
        [NotNull]
        private static readonly Dictionary<DAPropertyIds, DAPropertyInfo> PropertyInfoDictionary =
            new Dictionary<DAPropertyIds, DAPropertyInfo>
            {
                {(DAPropertyIds)1, new DAPropertyInfo { Type = typeof(Int16), Name = "DataType"}},
                {(DAPropertyIds)2, new DAPropertyInfo { Type = typeof(Object), Name = "Value"}},
                {(DAPropertyIds)3, new DAPropertyInfo { Type = typeof(Int16), Name = "Quality"}},
                {(DAPropertyIds)4, new DAPropertyInfo { Type = typeof(DateTime), Name = "Timestamp"}},
                {(DAPropertyIds)5, new DAPropertyInfo { Type = typeof(Int32), Name = "AccessRights"}},
                {(DAPropertyIds)6, new DAPropertyInfo { Type = typeof(Single), Name = "ScanRate"}},
                {(DAPropertyIds)7, new DAPropertyInfo { Type = typeof(Int32), Name = "EUType"}},
                {(DAPropertyIds)8, new DAPropertyInfo { Type = typeof(string[]), Name = "EUInfo"}},
                {(DAPropertyIds)100, new DAPropertyInfo { Type = typeof(String), Name = "EUUnits"}},
                {(DAPropertyIds)101, new DAPropertyInfo { Type = typeof(String), Name = "Description"}},
                {(DAPropertyIds)102, new DAPropertyInfo { Type = typeof(Double), Name = "HighEU"}},
                {(DAPropertyIds)103, new DAPropertyInfo { Type = typeof(Double), Name = "LowEU"}},
                {(DAPropertyIds)104, new DAPropertyInfo { Type = typeof(Double), Name = "HighIR"}},
                {(DAPropertyIds)105, new DAPropertyInfo { Type = typeof(Double), Name = "LowIR"}},
                {(DAPropertyIds)106, new DAPropertyInfo { Type = typeof(String), Name = "CloseLabel"}},
                {(DAPropertyIds)107, new DAPropertyInfo { Type = typeof(String), Name = "OpenLabel"}},
                {(DAPropertyIds)108, new DAPropertyInfo { Type = typeof(Int32), Name = "TimeZone"}},
                {(DAPropertyIds)300, new DAPropertyInfo { Type = typeof(String), Name = "ConditionStatus"}},
                {(DAPropertyIds)301, new DAPropertyInfo { Type = typeof(String), Name = "AlarmQuickHelp"}},
                {(DAPropertyIds)302, new DAPropertyInfo { Type = typeof(String[]), Name = "AlarmAreaList"}},
                {(DAPropertyIds)303, new DAPropertyInfo { Type = typeof(String), Name = "PrimaryAlarmArea"}},
                {(DAPropertyIds)304, new DAPropertyInfo { Type = typeof(String), Name = "ConditionLogic"}},
                {(DAPropertyIds)305, new DAPropertyInfo { Type = typeof(String), Name = "LimitExceeded"}},
                {(DAPropertyIds)306, new DAPropertyInfo { Type = typeof(Double), Name = "Deadband"}},
                {(DAPropertyIds)307, new DAPropertyInfo { Type = typeof(Double), Name = "HighHighLimit"}},
                {(DAPropertyIds)308, new DAPropertyInfo { Type = typeof(Double), Name = "HighLimit"}},
                {(DAPropertyIds)309, new DAPropertyInfo { Type = typeof(Double), Name = "LowLimit"}},
                {(DAPropertyIds)310, new DAPropertyInfo { Type = typeof(Double), Name = "LowLowLimit"}},
                {(DAPropertyIds)311, new DAPropertyInfo { Type = typeof(Double), Name = "ChangeRateLimit"}},
                {(DAPropertyIds)312, new DAPropertyInfo { Type = typeof(Double), Name = "DeviationLimit"}},
                {(DAPropertyIds)313, new DAPropertyInfo { Type = typeof(String), Name = "SoundFile"}},
                {(DAPropertyIds)600, new DAPropertyInfo { Name = "TypeSystemId"}},
                {(DAPropertyIds)601, new DAPropertyInfo { Name = "DictionaryId"}},
                {(DAPropertyIds)602, new DAPropertyInfo { Name = "TypeId"}},
                {(DAPropertyIds)603, new DAPropertyInfo { Name = "Dictionary"}},
                {(DAPropertyIds)604, new DAPropertyInfo { Name = "TypeDescription"}},
                {(DAPropertyIds)605, new DAPropertyInfo { Name = "ConsistencyWindow"}},
                {(DAPropertyIds)606, new DAPropertyInfo { Name = "WriteBehavior"}},
                {(DAPropertyIds)607, new DAPropertyInfo { Name = "UnconvertedItemId"}},
                {(DAPropertyIds)608, new DAPropertyInfo { Name = "UnfilteredItemId"}},
                {(DAPropertyIds)609, new DAPropertyInfo { Name = "DataFilterValue"}},
            };

        // This is the only instance state. Equality, hashing, conversions and serialization all
        // read it.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAPropertyIds _internalValue;

        // ' Constructors, destructors

        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        static DAPropertyId()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAPropertyId" /> class.
        /// </summary>
        public DAPropertyId()
            : this(DAPropertyIds.Null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAPropertyId" /> class.
        /// </summary>
        public DAPropertyId(DAPropertyIds internalValue)
        {
            // Any enum value is accepted, including ones without a named member or a table entry.
            _internalValue = internalValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAPropertyId" /> class.
        /// </summary>
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        public DAPropertyId(long numericalValue)
            : this((DAPropertyIds) numericalValue)
        {
        }

        // This constructor is used by ISerializable and pairs with GetObjectData.
        private DAPropertyId([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The key must match the one written in GetObjectData. The setter raises
            // PropertyChanged, but the event field is NonSerialized and has no subscribers yet, so
            // nothing fires.
            NumericalValue = info.GetInt64("NumericalValue");
        }

        // ' Static properties

        /// <summary>
        /// The default value of an object of type <see cref="DAPropertyId" />.
        /// </summary>
        [NotNull]
        public static DAPropertyId Default
        {
            // A fresh instance is returned on every call, because the class is mutable and a
            // shared default could be changed by one caller for all.
            get { return new DAPropertyId(); }
        }

        // ' Operators

        /// <summary>
        /// Compares the two property Ids and returns true if they are identical.
        /// </summary>
        /// <param name="propertyId1"> Left-hand operand </param>
        /// <param name="propertyId2"> Right-hand operand </param>
        /// <returns> True if the <paramref name="propertyId1"/> and <paramref name="propertyId2"/> are identical. </returns>
        public static bool operator ==([CanBeNull] DAPropertyId propertyId1, [CanBeNull] DAPropertyId propertyId2)
        {
            // Handle the situation where both are references to the same object, or both are nulls
            if (ReferenceEquals(propertyId1, propertyId2))
                return true;
            // Handle the situation where at most one is null
            if (ReferenceEquals(propertyId1, null) || ReferenceEquals(propertyId2, null))
                return false;
            // None is null - comparison using the Equals() method
            return propertyId1.Equals(propertyId2);
        }

        /// <summary>
        /// Compares the two property Ids and returns true if they are not identical.
        /// </summary>
        /// <param name="propertyId1"> Left-hand operand </param>
        /// <param name="propertyId2"> Right-hand operand </param>
        /// <returns> True if the <paramref name="propertyId1"/> and <paramref name="propertyId2"/> are not identical. </returns>
        public static bool operator !=([CanBeNull] DAPropertyId propertyId1, [CanBeNull] DAPropertyId propertyId2)
        {
            // Defined through == so that null handling stays the same for both operators.
            return !(propertyId1 == propertyId2);
        }

        /// <summary>
        /// Implicitly converts an <see cref="DAPropertyId">OPC property Id</see> value to a 64-bit integer.
        /// </summary>
        /// <param name="propertyId"> DAPropertyId to convert to an integer. </param>
        /// <returns> The resulting 64-bit integer. </returns>
        public static implicit operator long ([CanBeNull] DAPropertyId propertyId)
        {
            // A null reference converts to the numeric form of DefaultInternalValue instead of
            // throwing.
            return ToInt64(propertyId);
        }

        /// <summary>
        ///   Implicitly converts a 64-bit integer to a <see cref="DAPropertyId">OPC property Id</see> value.
        /// </summary>
        /// <param name="numericalValue"> Integer to convert to an OPC property Id. </param>
        /// <returns> The resulting DAPropertyId. </returns>
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        [NotNull]
        public static implicit operator DAPropertyId(long numericalValue)
        {
            return FromInt64(numericalValue);
        }

        /// <summary>
        /// Implicitly converts a <see cref="DAPropertyIds">standard property Id</see> value to an OPC property Id.
        /// </summary>
        /// <param name="internalValue"> <see cref="DAPropertyIds">Standard property Id</see> value to convert to an OPC property Id. </param>
        /// <returns> DAPropertyId equivalent to the standard property Id. </returns>
        [NotNull]
        public static implicit operator DAPropertyId(DAPropertyIds internalValue)
        {
            return FromDAPropertyIds(internalValue);
        }

        /// <summary>
        /// Implicitly converts an <see cref="DAPropertyId">OPC property Id</see> value to a <see cref="DAPropertyIds">standard property Id</see> value.
        /// </summary>
        /// <param name="propertyId"> DAPropertyId to convert to a standard property Id value. </param>
        /// <returns> The <see cref="DAPropertyIds">standard property Id</see> value. </returns>
        public static implicit operator DAPropertyIds ([CanBeNull] DAPropertyId propertyId)
        {
            // A null reference yields DefaultInternalValue.
            return ToDAPropertyIds(propertyId);
        }

        // ' Static methods

        /// <summary>
        /// Creates a new instance of <see cref="DAPropertyId"/> object.
        /// </summary>
        /// <param name="internalValue">
        /// <see cref="InternalValue">DAPropertyIds value</see> to store in the resulting <see cref="DAPropertyId"/> object.
        /// </param>
        /// <returns>
        /// <see cref="DAPropertyId"/> object storing the <see cref="DAPropertyIds"/> value.
        /// </returns>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [NotNull]
        public static DAPropertyId FromDAPropertyIds(DAPropertyIds internalValue)
        {
            return new DAPropertyId(internalValue);
        }


        /// <summary>
        /// Creates a new instance of <see cref="DAPropertyId"/> object.
        /// </summary>
        /// <param name="value">
        /// Numerical value of the property Id.
        /// </param>
        /// <returns>
        /// <see cref="DAPropertyId"/> object instance representing the passed
        /// <paramref name="value">numerical value</paramref>.
        /// </returns>
        /// <remarks>
        /// For documentation of this method, please see
        /// the <see cref="DAPropertyId.DAPropertyId(long)">constructor</see>.
        /// </remarks>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        [NotNull]
        public static DAPropertyId FromInt64(long value)
        {
            return new DAPropertyId(value);
        }

        /// <summary>
        /// Gets the .NET type of values for this property.
        /// </summary>
        /// <returns>
        /// The .NET <see cref="Type"/> of values for this property.
        /// </returns>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [NotNull]
        public static Type GetPropertyType(DAPropertyIds propertyId)
        {
            return GetPropertyType(propertyId, Guid.Empty);
        }

        /// <summary>
        /// Gets the .NET type of values for this property.
        /// </summary>
        /// <param name="propertyId">
        /// Property to get the type of.
        /// </param>
        /// <param name="serverClsid">
        /// CLSID of the server containing the property.
        /// </param>
        /// <returns>
        /// The .NET <see cref="Type"/> of values for this property.
        /// </returns>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [NotNull]
        public static Type GetPropertyType(DAPropertyIds propertyId, Guid serverClsid)
        {
            DAPropertyInfo valuePropertyInfo;
            // Unknown ids fall back to Object, so the result is never null.
            if (PropertyInfoDictionary.TryGetValue(propertyId, out valuePropertyInfo))
                return valuePropertyInfo.Type;
            return typeof(Object);
        }

        /// <summary>
        /// Gets the standard name of the property Id.
        /// </summary>
        /// <returns>
        /// If the property Id is a standard property Id, a standard name string corresponding to
        /// the standard property Id; otherwise an empty string.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static string GetName(DAPropertyIds propertyId)
        {
            return GetName(propertyId, Guid.Empty);
        }

        /// <summary>
        /// Gets the standard name of the property Id.
        /// </summary>
        /// <returns>
        /// If the property Id is a standard property Id, a standard name string corresponding to
        /// the standard property Id; otherwise an empty string.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        public static string GetName(DAPropertyIds propertyId, Guid serverClsid)
        {
            // Null is tested before the table lookup so that it yields the same empty text as
            // DefaultAsString. None is named here because it has no table entry.
            if (propertyId == DAPropertyIds.Null)
                return DefaultAsString;
            if (propertyId == DAPropertyIds.None)
                return "None";

            DAPropertyInfo namePropertyInfo;
            if (PropertyInfoDictionary.TryGetValue(propertyId, out namePropertyInfo))
                return namePropertyInfo.Name ?? DefaultAsString;
            return DefaultAsString;
        }

        /// <summary>
        /// Converts a <see cref="DAPropertyId"/> to the underlying
        /// <see cref="DAPropertyIds">DAPropertyId value</see>.
        /// </summary>
        /// <param name="propertyId">
        /// <see cref="DAPropertyId"/> value to convert to the underlying internal type.
        /// </param>
        /// <returns>
        /// The underlying <see cref="DAPropertyIds"/>
        /// representing a DA server property enumerated by a DA server.
        /// </returns>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static DAPropertyIds ToDAPropertyIds([CanBeNull] DAPropertyId propertyId)
        {
            // A null reference maps to DefaultInternalValue, so the conversion operators never
            // throw on null.
            return (propertyId != null ? propertyId.InternalValue : DefaultInternalValue);
        }

        /// <summary>
        /// Converts a <see cref="DAPropertyId"/> to a 64-bit signed <c>Int64</c> value.
        /// </summary>
        /// <param name="propertyId">
        /// <see cref="DAPropertyId"/> value to convert.
        /// </param>
        /// <returns>
        /// The 64-bit signed <c>Int64</c> value
        /// representing a DA server property enumerated by a DA server.
        /// </returns>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static long ToInt64([CanBeNull] DAPropertyId propertyId)
        {
            // For example, the id for "Value" in the table converts to 2L.
            return (long) ToDAPropertyIds(propertyId);
        }

        // ' Private static properties

        [NotNull]
        private static INamedValues StandardNamedValues
        {
            // The Lazy defers building EnumNamedValues until a standard name is first needed. The
            // default Lazy mode creates it once even under concurrent first access.
            get { var resultAsLazy = LazyStandardNamedValues; var result = resultAsLazy.Value; return result; }
        }

        // ' Private static methods

        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        private static bool FindStandardName([NotNull] DAPropertyId propertyId,
            [CanBeNull] out string standardName)
        {
            // Names here come from the DAPropertyIds enumeration through EnumNamedValues, not from
            // PropertyInfoDictionary, so StandardName and GetName need not agree for the same id.
            return StandardNamedValues.FindName(propertyId, out standardName);
        }

        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        private static bool FindStandardPropertyId([NotNull] string name,
            [CanBeNull] out DAPropertyId propertyId)
        {
            object value;
            // A name not found leaves the out value null and returns false. The StandardName
            // setter turns that into ArgumentException.
            if (!StandardNamedValues.FindValue(name, out value))
            {
                propertyId = null;
                return false;
            }

            // ReSharper disable once SuspiciousTypeConversion.Global
            propertyId = (DAPropertyId) (DAPropertyIds) value;
            // The value comes back boxed as DAPropertyIds, so it must be unboxed to that exact
            // enum type before the implicit conversion to DAPropertyId. Casting straight to
            // DAPropertyId would throw InvalidCastException.
            return true;
        }

        // ' Properties

        /// <summary>
        /// Value of the property Id's internal part.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Although it is possible to assign any <see cref="DAPropertyIds"/> value to this property, your code should only
        /// use values defined in the <see cref="DAPropertyIds"/> enumeration.
        /// </para>
        /// </remarks>
        [Description("The internal (enumerated) value of the property Id.")]
        [DefaultValue(DefaultInternalValue)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        [PropertyBehavior(true)]
        public DAPropertyIds InternalValue
        {
            get { return _internalValue; }
            set
            {
                _internalValue = value;
                // Only "InternalValue" is reported, even though IsNull, NumericalValue and
                // StandardName all derive from the same field. RefreshProperties.All makes the
                // designer reread the rest. The event fires even when the value is unchanged.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("InternalValue"));
            }
        }

        /// <summary>
        /// Indicates whether the property Id is null.
        /// </summary>
        /// <remarks>
        /// <para>
        /// When setting the property Id to a new value, this read-only property gets set to reflect whether the new value
        /// is null.
        /// </para>
        /// </remarks>
        [Description("Determines whether the property Id is null.")]
        [Category("Classification")]
        [DefaultValue(DefaultIsNull)]
        public bool IsNull
        {
            get { return (_internalValue == DAPropertyIds.Null); }
        }

        /// <summary>
        /// Value of the internal part of the property Id represented as a 64-bit signed integer.
        /// </summary>
        [Description("The numerical (integer) value of the property Id.")]
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        [DefaultValue(DefaultNumericalValue)]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        public long NumericalValue
        {
            get { return (long) _internalValue; }
            set
            {
                // The long passes through two implicit operators: first FromInt64 gives a new
                // DAPropertyId, then ToDAPropertyIds unwraps it. No range check is made, so 102
                // stores DAPropertyIds 102 and a value with no enum member is kept as it is.
                _internalValue = (DAPropertyId) value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("NumericalValue"));
            }
        }

        /// <summary>
        /// A symbolic name of the current DAPropertyId if it has a standard name.
        /// Empty otherwise.
        /// </summary>
        [Description("A symbolic name of the current DAPropertyId if it has a standard name. Empty otherwise.")]
        [Category("Misc")]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAPropertyId")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        [IgnoreDataMember]
        [PropertyBehavior(false)]
        [DefaultValue("Null")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValue(DefaultAsString)]
        [ValidValue("Null")]
        [ValidValue("None")]
        [ValidValue("Value")]
        [InvalidValue("unk", typeof(ArgumentException))]
        public string StandardName
        {
            get
            {
                string standardName;
                // Ids without a standard name read as an empty string, never null.
                return FindStandardName(this, out standardName) ? standardName : string.Empty;
            }
            set
            {
                // Null is rejected here. The COM interface maps null to an empty string before
                // calling this.
                Contract.Requires<ArgumentNullException>(value != null, "value");
                // An unchanged name returns early and raises no event. For an id without a
                // standard name, assigning an empty string is therefore accepted silently.
                string currentName = StandardName;
                if (value == currentName)
                    return;

                DAPropertyId propertyId;
                if (!FindStandardPropertyId(value, out propertyId))
                {
                    throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                        "The string \"{0}\" is not a name of any standard DAPropertyId.", value), "value");
                }

                // Assigning through InternalValue raises PropertyChanged for that property.
                InternalValue = (DAPropertyIds) propertyId;
            }
        }

        // ' Events

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [Browsable(false)]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        // ' Methods

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The class is sealed, so the exact type comparison admits only DAPropertyId
            // instances.
            if (obj == null || GetType() != obj.GetType())
                return false;
            var propertyId = (DAPropertyId) obj;
            // Equality depends on the enum value alone, matching GetHashCode. Because the value is
            // settable, an instance must not be changed while it is used as a dictionary or set
            // key.
            return propertyId._internalValue == _internalValue;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash comes from the same field Equals compares.
            return _internalValue.GetHashCode();
        }

        /// <summary>
        /// Gets the standard name of this property Id.
        /// </summary>
        [NotNull]
        public string GetName()
        {
            return GetName(_internalValue);
        }

        /// <summary>
        /// Gets the standard name of this property Id, for the given server.
        /// </summary>
        [NotNull]
        public string GetName(Guid serverClsid)
        {
            return GetName(_internalValue, serverClsid);
        }

        /// <summary>
        /// Gets the .NET type of values for this property.
        /// </summary>
        [NotNull]
        public Type GetPropertyType()
        {
            return GetPropertyType(_internalValue);
        }

        /// <summary>
        /// Gets the .NET type of values for this property, for the given server.
        /// </summary>
        [NotNull]
        public Type GetPropertyType(Guid serverClsid)
        {
            return GetPropertyType(_internalValue, serverClsid);
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            // The Null id prints as DefaultAsString, the same text that represents the null value.
            if (IsNull)
                return DefaultAsString;
            // Current-culture formatting. For example, 102 prints "102(HighEU)", while an id
            // absent from the table prints only its number.
            string numericalString = NumericalValue.ToString(CultureInfo.CurrentCulture);
            string name = GetName();
            if (!name.IsEmpty())
                return string.Format(CultureInfo.CurrentCulture, "{0}({1})", numericalString, name);
            return numericalString;
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Contract.Requires(info != null);
            // The numeric form is stored rather than the enum, and the key must match the one read
            // in the serialization constructor.
            info.AddValue("NumericalValue", NumericalValue);
        }

        string _DAPropertyId.DisplayString
        {
            // COM clients get the same text as ToString.
            get { return ToString(); }
        }

        [InvalidValue("unk", typeof(ArgumentException))]
        [ValidValue("None")]
        [ValidValue("Value")]
        [ValidValue("Null")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(false)]
        [ValidValue(DefaultAsString)]
        string _DAPropertyId.StandardName
        {
            get { return StandardName; }
            // A null from COM becomes an empty string, so COM callers never reach the
            // ArgumentNullException in the .NET setter.
            set { StandardName = value ?? ""; }
        }

        string _DAPropertyId.GetName([CanBeNull] string serverClsidString)
        {
            // A null string means no particular server. A malformed string makes Guid.Parse throw
            // FormatException.
            if (serverClsidString != null)
                return GetName(Guid.Parse(serverClsidString));
            return GetName();
        }

        Type _DAPropertyId.GetPropertyType([CanBeNull] string serverClsidString)
        {
            // Same rule as GetName: null selects the overload without a server, and a malformed
            // CLSID throws.
            if (serverClsidString != null)
                return GetPropertyType(Guid.Parse(serverClsidString));
            return GetPropertyType();
        }

        // COM clients see a 32-bit value, while the .NET side stores a 64-bit one.
        int _DAPropertyId.NumericalValue
        {
            // Values that fit in 32 bits, such as -1, read back unchanged.
            get { return (int) NumericalValue; }
            set { NumericalValue = value; }
        }

        // Forwards to Object.GetType so COM clients can reach the runtime type through the
        // interface.
        Type _DAPropertyId.GetType()
        {
            return GetType();
        }


        // ' 

        private class DAPropertyInfo
        {
            [NotNull]
            [InvalidValue(null, typeof(ArgumentNullException))]
            public Type Type;

            /// <summary>
            /// Name may be left null. GetName replaces null with an empty string.
            /// </summary>
            [CanBeNull]
            public string Name;

            public DAPropertyInfo()
            {
                // The default keeps Type non-null for entries that set only Name, which
                // GetPropertyType relies on for its NotNull result.
                Type = typeof(Object);
            }
        }
    }
}
