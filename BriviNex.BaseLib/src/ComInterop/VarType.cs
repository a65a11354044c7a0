namespace BriviNex.BaseLib.ComInterop
{
    #region Using directives

    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Drawing.Design;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Xml;

    #endregion

    /// <summary>
    /// Data type specifications used in COM. Contains .NET equivalents of COM VARTYPE.
    /// </summary>
    /// <remarks>
    /// <para><see cref="VarType"/> corresponds to COM type VARTYPE.</para>
    /// <para>See <a href="https://docs.microsoft.com/en-us/windows/desktop/api/wtypes/ne-wtypes-varenum">wtypes.VARENUM enumeration</a> for explanation of the standard data type values defined in COM.</para>
    /// <para>For a valid <see cref="VarType"/> value, exactly one of the following valid primitive types must be present in the underlying enumerated type <see cref="VarTypes"/> (e.g., <code>VarTypes.I4</code>).</para>
    /// <para>Array type can be obtained from a primitive type by simply adding the value of <code>VarTypes.Array</code>
    /// (e.g., <code>VarTypes.I4 | VarTypes.Array</code>). Conversely, the primitive type can be re-obtained from the
    /// array type by using the <see cref="GetElementType" /> method or clearing the bit using the mask
    /// <code>VarTypes.TypeMask</code> (e.g. <code>(VarTypes)((int)(varType) &amp; (int)(VarTypes.TypeMask))</code>).</para>
    /// </remarks>
    /// <seealso cref="VarTypes"/>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_VarType))]
    [Guid("7235EA30-9362-42BC-913A-E1BB1AD850DC")]
    [Description("Data type specifications used in COM. Contains .NET equivalents of COM VARTYPE.")]
    [TypeConverter(typeof(VarTypeConverter))]
    [Editor("BriviNex.BaseLib.Forms.Design.VarTypeEditor, BriviNex.BaseLibForms, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.BaseLibFactory.ComInterop.VarTypeInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [CLSCompliant(true)]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    public sealed class VarType : _VarType, ISerializable, INotifyPropertyChanged, INotifyPropertyChanging, IStandardNamed, IXmlSerializable
    {
        #region Public constants

        // DefaultAsString is both the ToString text of Empty and the designer default of
        // StandardName, so changing it affects both.
        public const string DefaultAsString = "Empty";
        public const VarTypes DefaultInternalValue = VarTypes.Empty;
        public const int DefaultNumericalValue = (int)DefaultInternalValue;

        // This follows the data contract serializer's default namespace pattern for the
        // BriviNex.BaseLib.ComInterop CLR namespace. XML written by this class therefore matches
        // what the data contract serializer expects.
        private const string XmlNs = "http://schemas.datacontract.org/2004/07/BriviNex.BaseLib.ComInterop";

        #endregion

        #region Public methods

        #region Constructors

        #region Task-based

        /// <overloads>Initializes a new instance of the <see cref="VarType"/> class.</overloads>
        /// <summary>
        ///   <para>Initializes a new instance of the <see cref="VarType"/> class.</para>
        /// </summary>
        public VarType()
            : this(DefaultInternalValue)
        {
        }

        /// <summary>
        ///   <para>Initializes a new instance of the <see cref="VarType"/> class.</para>
        /// </summary>
        /// <param name="internalValue">The enumerated value.</param>
        public VarType(VarTypes internalValue)
        {
            // Every constructor and conversion enforces this same range, so _internalValue always
            // fits in 16 bits.
            Contract.Requires<ArgumentOutOfRangeException>(IsValidTypeValue((int)internalValue));
            _internalValue = internalValue;
        }

        /// <summary>
        ///   <para>Initializes a new instance of the <see cref="VarType"/> class.</para>
        /// </summary>
        /// <param name="numericalValue">The integer value.</param>
        [ContractVerification(false)]
        public VarType(int numericalValue)
            : this((VarTypes)numericalValue)
        {
            // This applies the same rule as the enum overload, so a negative value or one above
            // 0xFFFF fails with ArgumentOutOfRangeException.
            Contract.Requires<ArgumentOutOfRangeException>(IsValidTypeValue(numericalValue));
        }

        /// <summary>
        ///   <para>Initializes a new instance of the <see cref="VarType"/> class with the value of another one.</para>
        /// </summary>
        /// <param name="varType">The instance to copy.</param>
        public VarType([NotNull] VarType varType)
            : this(varType.InternalValue)
        {
        }

        #endregion

        #region ISerializable implementation

        private VarType([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The value is set through the property, so a stored value outside 0 to 0xFFFF fails
            // the range precondition. The events are NonSerialized and have no subscribers yet, so
            // nothing is raised here.
            NumericalValue = info.GetInt32("NumericalValue");
        }

        #endregion

        #endregion

        #region Operators

        #region Equality

        /// <summary>
        ///   <para>Determines whether two specified instances of <see cref="VarType"/> are equal.</para>
        /// </summary>
        public static bool operator ==([CanBeNull] VarType left, [CanBeNull] VarType right)
        {
            // This test covers the case where both sides are null, as well as the same instance,
            // before any member is touched.
            if (ReferenceEquals(left, right))
                return true;
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;
            // Equality compares only the stored enum value, so two separate instances with the
            // same value are equal.
            return left.Equals(right);
        }

        /// <summary>
        ///   <para>Determines whether two specified instances of <see cref="VarType"/> are not equal.</para>
        /// </summary>
        public static bool operator !=([CanBeNull] VarType left, [CanBeNull] VarType right)
        {
            return !(left == right);
        }


        #endregion

        #region Conversions

        /// <summary>
        ///   <para>Converts an instance of <see cref="VarType"/> to a corresponding integer type value.</para>
        /// </summary>
        /// <param name="varType">An instance of <see cref="VarType"/> to convert to its corresponding 32-bit signed integer representation.</param>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "var")]
        public static implicit operator int([CanBeNull] VarType varType)
        {
            // A null reference yields the numerical value of VarTypes.Empty, the same as a default
            // instance.
            return ToInt32(varType);
        }

        /// <summary>
        ///   <para>Converts an integer type value to the corresponding instance of <see cref="VarType"/>.</para>
        /// </summary>
        /// <param name="numericalValue">The integer value to convert to an <see cref="VarType"/> instance.</param>
        [NotNull]
        public static implicit operator VarType(int numericalValue)
        {
            // Any out-of-range integer fails here before an instance is created.
            Contract.Requires<ArgumentOutOfRangeException>(IsValidTypeValue(numericalValue));
            return FromInt32(numericalValue);
        }

        /// <summary>
        ///   <para>Converts an enumerated type value to the corresponding instance of <see cref="VarType"/>.</para>
        /// </summary>
        /// <param name="internalValue">The enumerated value to convert to a <see cref="VarType"/> instance.</param>
        [NotNull]
        public static implicit operator VarType(VarTypes internalValue)
        {
            Contract.Requires<ArgumentOutOfRangeException>(IsValidTypeValue((int)internalValue));
            return FromVarTypes(internalValue);
        }

        /// <summary>
        ///   <para>Converts an instance of <see cref="VarType"/> to a corresponding <see cref="VarTypes"/> enumerated type value.</para>
        /// </summary>
        /// <param name="varType">An instance of <see cref="VarType"/> to convert to its corresponding enumerated type (<see cref="VarTypes"/>) representation.</param>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "var")]
        public static implicit operator VarTypes([CanBeNull] VarType varType)
        {
            return ToVarTypes(varType);
        }

        #endregion

        #endregion

        #region Public static methods

        /// <summary>
        ///   <para>Converts an integer type value to the corresponding instance of <see cref="VarType"/>.</para>
        /// </summary>
        /// <param name="numericalValue">The integer value to convert to an <see cref="VarType"/> instance.</param>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static VarType FromInt32(int numericalValue)
        {
            Contract.Requires<ArgumentOutOfRangeException>(IsValidTypeValue(numericalValue));
            return new VarType(numericalValue);
        }

        /// <summary>
        ///   <para>Converts a .NET <see cref="Type"/> type value to the corresponding instance of <see cref="VarType"/>.</para>
        /// </summary>
        /// <param name="type">The .NET <see cref="Type"/> to convert to an <see cref="VarType"/> instance.</param>
        [CanBeNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static VarType FromType([CanBeNull] Type type)
        {
            // Unlike the conversions, a null Type gives null and not an Empty instance.
            if (type != null)
                return VarTypeUtilities.VarTypeFromType(type);
            return null;
        }

        /// <summary>
        ///   <para>Converts an enumerated type value to the corresponding instance of <see cref="VarType"/>.</para>
        /// </summary>
        /// <param name="internalValue">The enumerated value to convert to an <see cref="VarType"/> instance.</param>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Var")]
        public static VarType FromVarTypes(VarTypes internalValue)
        {
            Contract.Requires<ArgumentOutOfRangeException>(IsValidTypeValue((int)internalValue));
            return new VarType(internalValue);
        }

        /// <summary>
        ///   <para>Determines if the specified numerical value is valid as the underlying representation of an
        ///   <see cref="VarType" />.</para>
        /// </summary>
        /// <param name="numericalValue">The numerical value to consider.</param>
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static bool IsValidTypeValue(int numericalValue)
        {
            // The accepted range is 0 to 0xFFFF inclusive, the width of a 16-bit COM VARTYPE. For
            // example, -1 and 65536 are rejected, and every flag combination within 16 bits is
            // accepted.
            return 0 <= numericalValue && numericalValue <= 0xFFFF;
        }

        /// <summary>
        ///   <para>Converts an instance of <see cref="VarType"/> to a corresponding integer type value.</para>
        /// </summary>
        /// <param name="varType">An instance of <see cref="VarType" /> to convert to its corresponding 32-bit signed integer representation.</param>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "var")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static int ToInt32([CanBeNull] VarType varType)
        {
            return (int)ToVarTypes(varType);
        }

        /// <summary>
        ///   <para>Converts an instance of <see cref="VarType"/> to a corresponding <see cref="VarTypes"/> enumerated type value.</para>
        /// </summary>
        /// <param name="varType">An instance of <see cref="VarType"/> to convert to its corresponding enumerated type (<see cref="VarTypes"/>) representation.</param>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "ToVar")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "var")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Var")]
        public static VarTypes ToVarTypes([CanBeNull] VarType varType)
        {
            // A null reference converts to Empty rather than throwing. After conversion, null and
            // a default instance cannot be told apart.
            return (varType != null) ? varType._internalValue : VarTypes.Empty;
        }

        /// <summary>
        /// Gets an <see cref="INamedValues" /> instance that contains the standard names of data types and the
        /// corresponding <see cref="VarTypes" /> values.
        /// </summary>
        /// <value>
        /// The <see cref="INamedValues" /> instance.
        /// </value>
        [NotNull]
        private static INamedValues StandardNamedValues => LazyStandardNamedValues.Value;

        #endregion

        #region Private static methods

        #region Normal operation

        #region Well-known constants

        /// <summary>
        /// Determines, whether a string is a name of any well-known constant that corresponds to the specified type
        /// of a data property.
        /// </summary>
        /// <param name="varType">Type of the data property.</param>
        /// <param name="standardName">        If the string is such a name, the name. </param>
        /// <returns>
        /// true, if the string is a name of any well-known constant that corresponds to the type of a data property.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        private static bool FindStandardName([NotNull] VarType varType, [CanBeNull] out string standardName)
        {
            return StandardNamedValues.FindName(varType, out standardName);
        }

        /// <summary>
        ///   Determines whether a string is a name of any well-known constant that represents any <see cref="VarType" />
        ///   data type.
        /// </summary>
        /// <param name="name">The name, as a string.</param>
        /// <param name="varType">If the string is such a well-known name, the <see cref="VarType" />.</param>
        /// <returns>
        ///   true, if the string is a name of any well-known constant that refers to a <see cref="VarType" /> data type.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        private static bool FindStandardVarType(
            [NotNull] string name,
            [CanBeNull] out VarType varType)
        {
            object value;
            if (!StandardNamedValues.FindValue(name, out value))
            {
                varType = null;
                return false;
            }
            // The boxed value comes from a table built over VarTypes. It is unboxed to the enum
            // and turned into a new instance through the implicit conversion, which checks the
            // range.
            varType = (VarType) (VarTypes) value;
            return true;
        }

        #endregion

        /// <summary>
        /// Converts a data type value to a string containing the symbolical representation of the data type.
        /// </summary>
        /// <param name="typeValue">The COM data type value.</param>
        /// <returns>
        /// A string containing the symbolical representation of the data type.
        /// </returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmantainableCode")]
        [NotNull]
        private static string TypeValueToString(int typeValue)
        {
            int val = typeValue;
            switch (val)
            {
                case ((int)VarTypes.Empty):
                    // Empty uses the shared constant, so ToString of a default instance always
                    // equals DefaultAsString.
                    return DefaultAsString;
                case ((int)VarTypes.Null):
                    return "Null";
                case ((int)VarTypes.I2):
                    return "I2";
                case ((int)VarTypes.I4):
                    return "I4";
                case ((int)VarTypes.R4):
                    return "R4";
                case ((int)VarTypes.R8):
                    return "R8";
                case ((int)VarTypes.Cy):
                    return "Cy";
                case ((int)VarTypes.Date):
                    return "Date";
                case ((int)VarTypes.BStr):
                    return "BStr";
                case ((int)VarTypes.Dispatch):
                    return "Dispatch";
                case ((int)VarTypes.Error):
                    return "Error";
                case ((int)VarTypes.Bool):
                    return "Bool";
                case ((int)VarTypes.Variant):
                    return "Variant";
                case ((int)VarTypes.Unknown):
                    return "Unknown";
                case ((int)VarTypes.Decimal):
                    return "Decimal";
                case ((int)VarTypes.I1):
                    return "I1";
                case ((int)VarTypes.UI1):
                    return "UI1";
                case ((int)VarTypes.UI2):
                    return "UI2";
                case ((int)VarTypes.UI4):
                    return "UI4";
                case ((int)VarTypes.I8):
                    return "I8";
                case ((int)VarTypes.UI8):
                    return "UI8";
                case ((int)VarTypes.Int):
                    return "Int";
                case ((int)VarTypes.UInt):
                    return "UInt";
                case ((int)VarTypes.Void):
                    return "Void";
                case ((int)VarTypes.HResult):
                    return "HResult";
                case ((int)VarTypes.Ptr):
                    return "Ptr";
                case ((int)VarTypes.SafeArray):
                    return "SafeArray";
                case ((int)VarTypes.CArray):
                    return "CArray";
                case ((int)VarTypes.UserDefined):
                    return "UserDefined";
                case ((int)VarTypes.LPStr):
                    return "LPStr";
                case ((int)VarTypes.LPWStr):
                    return "LPWStr";
                case ((int)VarTypes.Record):
                    return "Record";
                case ((int)VarTypes.IntPtr):
                    return "IntPtr";
                case ((int)VarTypes.UIntPtr):
                    return "UIntPtr";
                case ((int)VarTypes.FileTime):
                    return "FileTime";
                case ((int)VarTypes.Blob):
                    return "Blob";
                case ((int)VarTypes.Stream):
                    return "Stream";
                case ((int)VarTypes.Storage):
                    return "Storage";
                case ((int)VarTypes.StreamedObject):
                    return "StreamedObject";
                case ((int)VarTypes.StoredObject):
                    return "StoredObject";
                case ((int)VarTypes.BlobObject):
                    return "BlobObject";
                case ((int)VarTypes.Cf):
                    return "Cf";
                case ((int)VarTypes.Clsid):
                    return "Clsid";
                case ((int)VarTypes.VersionedStream):
                    return "VersionedStream";
                case ((int)VarTypes.BStrBlob):
                    return "BStrBlob";
                default:
                    // A base value with no case here prints as its decimal number. The invariant
                    // culture keeps the text the same on every machine.
                    return typeValue.ToString(CultureInfo.InvariantCulture);
            }
        }

        #endregion

        #endregion

        #region Public properties

        #region INotifyPropertyChanged and INotifyPropertyChanging implementation

        /// <summary>
        ///   <para>Occurs when a property value changes.</para>
        /// </summary>
        [Browsable(false)]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///   <para>Occurs when a property value is changing.</para>
        /// </summary>
        [Browsable(false)]
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        #endregion

        /// <summary>
        ///   <para>Gets or sets the enumerated value of the data type.</para>
        /// </summary>
        [Description("The enumerated value of the data type.")]
        [DefaultValue(DefaultInternalValue)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        [PropertyBehavior(true)]
        public VarTypes InternalValue
        {
            get { return _internalValue; }
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(VarType.IsValidTypeValue((int)value));
                if (value != _internalValue)
                {
                    // The handler is copied to a local first, so an unsubscribe on another thread
                    // between the null test and the call cannot cause a null invocation.
                    PropertyChangingEventHandler propertyChanging = PropertyChanging;
                    if (propertyChanging != null)
                        propertyChanging(this, new PropertyChangingEventArgs("InternalValue"));
                    _internalValue = value;
                    PropertyChangedEventHandler propertyChanged = PropertyChanged;
                    if (propertyChanged != null)
                        propertyChanged(this, new PropertyChangedEventArgs("InternalValue"));
                }
            }
        }

        /// <summary>
        ///   <para>Gets or sets a symbolic name of the current <see cref="VarType" /> if it has a standard name.
        ///   Empty otherwise.</para>
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_VarType")]
        [Category("Misc")]
        [Description("A symbolic name of the current VarType if it has a standard name. Empty otherwise.")]
        [DefaultValue(DefaultAsString)]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(false)]
        [ValidValue("Empty")]
        [ValidValue("I2")]
        [ValidValue("ArrayOfI4")]
        [ValidValue("")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [InvalidValue("unk", typeof(ArgumentException))]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [IgnoreDataMember]
        public string StandardName
        {
            get
            {
                string standardName;
                if (FindStandardName(this, out standardName))
                    return standardName;
                // The empty string means "no standard name" and is never itself a name, so callers
                // can tell the two cases apart.
                return String.Empty;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                // When the value equals the current name, the method returns without a lookup.
                // Setting "" on a type that has no standard name is therefore accepted and does
                // nothing. Setting "" on a named type still goes to the lookup below.
                if (value == StandardName)
                    return;
                VarType new_var_type;
                // Lookup goes through the shared name table of VarTypes members. Any string that
                // is not a member name fails here with ArgumentException.
                if (!FindStandardVarType(value, out new_var_type))
                {
                    throw new ArgumentException(
                        string.Format(CultureInfo.CurrentCulture, "The string \"{0}\" is not a name of any standard VarType.", value),
                        "value");
                }
                // The change is made through InternalValue, so the notification names
                // InternalValue and not StandardName. RefreshProperties.All makes designers
                // re-read every property anyway.
                InternalValue = new_var_type;
            }
        }

        /// <summary>
        ///   <para>Gets a value indicating whether the <see cref="VarType" /> is an array.</para>
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_VarType")]
        [Category("Classification")]
        [Description("Gets a value indicating whether the VarType is an array.")]
        [DefaultValue(false)]
        public bool IsArray { get { return (NumericalValue & (int)VarTypes.Array) != 0; } }

        /// <summary>
        ///   <para>Gets a value indicating whether the <see cref="VarType" /> can be an array element type.</para>
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_VarType")]
        [Category("Classification")]
        [Description("Gets a value indicating whether the VarType can be an array element type.")]
        [DefaultValue(false)]
        public bool IsElementType { get { return OleAutomation.IsValidInSafeArray(NumericalValue); } }

        /// <summary>
        ///   <para>Gets or sets the numerical (integer) value of the data type.</para>
        /// </summary>
        [Description("The numerical (integer) value of the data type.")]
        [ContractVerification(false)]
        [DefaultValue(DefaultNumericalValue)]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [ValidValue(0)]
        [ValidValue(2)]
        [ValidValue((int)(VarTypes.Array | VarTypes.I4))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(65536, typeof(ArgumentOutOfRangeException))]
        public int NumericalValue
        {
            get { return (int)_internalValue; }
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(VarType.IsValidTypeValue(value));
                // Assigning the current value is a no-op and raises no events.
                if (value != NumericalValue)
                {
                    PropertyChangingEventHandler propertyChanging = PropertyChanging;
                    if (propertyChanging != null)
                        propertyChanging(this, new PropertyChangingEventArgs("NumericalValue"));
                    // This writes the same field as InternalValue, but the notification names
                    // NumericalValue. Listeners that track one property name will not see changes
                    // made through the other.
                    _internalValue = (VarTypes)value;
                    PropertyChangedEventHandler propertyChanged = PropertyChanged;
                    if (propertyChanged != null)
                        propertyChanged(this, new PropertyChangedEventArgs("NumericalValue"));
                }
            }
        }

        #endregion

        #region Object overrides

        /// <summary>
        /// Determines whether this instance and another specified object have the same
        /// <see cref="P:BriviNex.BaseLib.ComInterop.VarType.InternalValue"/> value.
        /// </summary>
        /// <param name="obj">The object to compare to this instance.</param>
        public override bool Equals(object obj)
        {
            // The class is sealed, so the type test accepts only VarType. A boxed VarTypes or int
            // with the same value is never equal to an instance.
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;
            VarType var_type = (VarType) obj;
            return (var_type._internalValue == _internalValue);
        }

        /// <summary>
        ///   <para>Serves as a hash function for a particular type, suitable for use in hashing algorithms and data structures
        ///   like a hash table.</para>
        /// </summary>
        /// <returns>
        ///   <para>A hash code for the current <see cref="VarType" />.</para>
        /// </returns>
        public override int GetHashCode()
        {
            // The hash uses the same field as Equals, so equal instances hash alike. The field is
            // mutable, so an instance changed while stored in a hash set can no longer be found.
            return _internalValue.GetHashCode();
        }

        /// <summary>
        ///   <para>Returns a <see cref="VarType" /> value representing the type that encompasses the elements of the current array type.
        ///   Returns <b>null</b> if the current <see cref="VarType" /> is not an array type.</para>
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_VarType")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [Description("Returns the VarType of the elements encompassed by the current array.")]
        public VarType GetElementType()
        {
            // Only the Array bit is cleared; other flags stay. For example, Array | ByRef | I4
            // gives ByRef | I4. A non-array gives null rather than Empty.
            return IsArray ? (VarType)(NumericalValue & ~(int)VarTypes.Array) : (VarType)null;
        }

        /// <summary>
        /// Converts the value of this instance to its equivalent string representation.
        /// </summary>
        /// <returns>
        /// A string representation of this instance.
        /// </returns>
        [NotNull]
        public override string ToString()
        {
            // Illegal is checked before the mask and flag handling, so it prints as one word
            // instead of being split into flags and a base type.
            if (_internalValue == VarTypes.Illegal)
                return "Illegal";

            // Only the bits kept by TypeMask choose the base name; the flag bits are reported
            // separately below.
            int typeValue = NumericalValue & (int)VarTypes.TypeMask;
            string val = TypeValueToString(typeValue);

            // Each flag is prepended, so the last test ends up leftmost. The final order is
            // Vector, Array, ByRef, Reserved, then the base name. For example, VarTypes.I4 |
            // VarTypes.Array | VarTypes.ByRef gives "Array | ByRef | I4".
            if ((NumericalValue & (int)VarTypes.Reserved) != 0)
                val = "Reserved | " + val;
            if ((NumericalValue & (int)VarTypes.ByRef) != 0)
                val = "ByRef | " + val;
            if ((NumericalValue & (int)VarTypes.Array) != 0)
                val = "Array | " + val;
            if ((NumericalValue & (int)VarTypes.Vector) != 0)
                val = "Vector | " + val;
            return val;
        }

        #endregion

        #region Other methods

        /// <summary>
        ///   <para>Returns a <see cref="VarType" /> representing an array of the current data type.</para>
        /// </summary>
        /// <returns>
        ///   <para>A <see cref="VarType" /> that represents an array of the current data type.</para>
        /// </returns>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_VarType")]
        [Description("Returns a VarType object representing an array of the current type.")]
        public VarType MakeArrayType()
        {
            // Calling this on a type that is already an array fails the precondition. For any
            // non-array x, x.MakeArrayType().GetElementType() equals x.
            Contract.Requires<ArgumentException>(!IsArray);

            // The Array bit is added through the int conversion, which yields a new instance. This
            // instance is left unchanged.
            return (VarType)(NumericalValue | (int)VarTypes.Array);
        }

        #endregion

        #region ISerializable implementation

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Contract.Requires(info != null);
            // The key "NumericalValue" must match the one read by the deserialization constructor.
            // The integer is stored rather than the enum, so the stream holds only a plain Int32.
            info.AddValue("NumericalValue", NumericalValue);
        }

        #endregion

        #region _VarType implementation

        // For COM clients, the display text is the same as ToString, including the flag prefixes.
        string _VarType.DisplayString
        {
            get { return ToString(); }
        }

        /// <summary>
        /// Gets or sets the standard name of the data type.
        /// </summary>
        /// <value>
        /// The standard name of the data type, or the empty string if the data type has no standard name.
        /// </value>
        /// <exception cref="System.ArgumentException">
        /// The string specified as the value for a set operation is not a name of any standard data type.
        /// </exception>
        [ValidValue("Empty")]
        [ValidValue("I2")]
        [ValidValue("ArrayOfI4")]
        [ValidValue("")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [InvalidValue("unk", typeof(ArgumentException))]
        [PropertyBehavior(false)]
        string _VarType.StandardName
        {
            get { return StandardName; }
            // A null value from a COM caller is treated as "". It then follows the StandardName
            // rule above instead of failing the null precondition.
            set { StandardName = value ?? ""; }
        }

        /// <summary>
        /// Returns a <see cref="T:System.Type"/> class containing information about the enumerated data type.
        /// </summary>
        /// <returns>
        /// a Type class containing information about the class.
        /// </returns>
        /// <seealso cref="M:System.Object.GetType()"/>
        Type _VarType.GetType()
        {
            // GetType is exposed on the COM interface by forwarding to the managed GetType.
            return GetType();
        }

        #endregion

        #region IXmlSerializable implementation

        public XmlSchema GetSchema()
        {
            // IXmlSerializable implementations conventionally return null here; the schema is not
            // described by this method.
            return null;
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void ReadXml(XmlReader reader)
        {
            // The caller hands over the reader positioned on the wrapper element. This method must
            // consume that wrapper as well as its content, so the start and end elements are read
            // here, while WriteXml writes only the inner element.
            reader.MoveToContent();
            reader.ReadStartElement();

            // The child element must be named NumericalValue in XmlNs, and it must be the first
            // child. The value goes through the NumericalValue setter, so the 0 to 0xFFFF range
            // rule also applies to XML input.
            NumericalValue = reader.ReadElementContentAsInt("NumericalValue", XmlNs);

            reader.ReadEndElement();
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void WriteXml(XmlWriter writer)
        {
            // Only the child element is written, because the serializer has already opened the
            // wrapper element for this instance. The name and namespace must stay in step with
            // ReadXml.
            writer.WriteElementStringAsInt("NumericalValue", XmlNs, NumericalValue);
        }

        #endregion

        #endregion

        #region Private static properties

        // The name table is built once, on first use, and shared by all instances. Lazy's default
        // mode ensures concurrent first calls build it only once.
        [NotNull]
        private static readonly Lazy<INamedValues> LazyStandardNamedValues = new Lazy<INamedValues>(
            () => new EnumNamedValues(typeof(VarTypes)));

        #endregion

        #region Private fields

        // This field is the only state. Every property, the equality test, the hash and both
        // serialization formats derive from it.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private VarTypes _internalValue;

        #endregion
    }
}
