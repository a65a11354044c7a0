using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml.Serialization;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Contains information necessary to identify and connect to an object, such as the object's ProgID.
    /// </summary>
    ///
    [ComDefaultInterface(typeof(_ObjectDescriptor))]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("9B611326-581A-49BD-AF0C-ADCAD2E16DF5")]
    [Annotations.Designable]
    [Description("Contains information necessary to identify and connect to an object, such as the object's ProgID.")]
    [Instances(typeof(ObjectDescriptor))]
    [Instances("BriviNex.BaseLibFactory.ObjectDescriptorInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.CLSCompliant(true)]
    [Serializable]
    [TypeConverter(typeof(ObjectDescriptorConverter))]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Annotations.MembersFrom(typeof(_EndpointDescriptor))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
    //
    public class ObjectDescriptor : EndpointDescriptor, _ObjectDescriptor
    {
        /// <summary>
        /// Default value of the <see cref="ClsidString"/> property.
        /// </summary>
        //
        public const string DefaultClsidString = "";

        /// <summary>
        /// Default value of the <see cref="ObjectId"/> property.
        /// </summary>
        //
        public const string DefaultObjectId = "";

        /// <summary>
        /// Scheme of this endpoint descriptor.
        /// </summary>
        //
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Dcom")]
        public const string DcomScheme = "dcom";

        /// <summary>
        /// Default value of the <see cref="Location"/> property.
        /// </summary>
        //
        public const string DefaultLocation = "";

        /// <summary>
        /// Default value of the <see cref="MachineName"/> property.
        /// </summary>
        //
        public const string DefaultMachineName = "";

        /// <summary>
        /// Default value of the <see cref="ProgId"/> property.
        /// </summary>
        //
        public const string DefaultProgId = "";

        /// <summary>
        /// The default scheme string to use when schemeless form of a URL is used, or the string is empty.
        /// </summary>
        //
        public const string DefaultScheme = "dcom";

        /// <summary>
        /// Default value of the <see cref="ServerClass"/> property.
        /// </summary>
        //
        public const string DefaultServerClass = "";

        /// <summary>
        /// Default value of the <see cref="UrlString"/> property.
        /// </summary>
        //
        public const string DefaultUrlString = "dcom:";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Guid _clsid;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _clsidString;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _machineName;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _objectId;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _progId;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _serverClass;

        // Re-entrancy counters, one per property. A setter returns at once while its counter is
        // non-zero, which stops the cycle in which, for example, a change to ClsidString updates
        // Clsid, whose handler updates ClsidString again. Counters rather than flags allow nested
        // increments, and every increment is paired with a decrement in a finally block.
        private int _updatingClsidString;
        private int _updatingClsid;
        private int _updatingObjectId;
        private int _updatingMachineName;
        private int _updatingProgId;
        private int _updatingServerClass;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectDescriptor"/> class that represents an empty object descriptor.
        /// </summary>
        //
        public ObjectDescriptor() : this("", "")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectDescriptor"/> class with the specified CLSID.
        /// </summary>
        /// <param name="clsid">The object's CLSID.</param>
        //
        public ObjectDescriptor(Guid clsid) : this("", clsid)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectDescriptor"/> class with ProgID and CLSID
        /// coming from the specified <see cref="ComClassRegistration"/> instance.
        /// </summary>
        /// <param name="comClassRegistration">A <see cref="ComClassRegistration"/> instance
        /// that specifies the COM class registration.</param>
        //
        public ObjectDescriptor([NotNull] ComClassRegistration comClassRegistration) : this("", comClassRegistration)
        {
            Contract.Requires<ArgumentNullException>(comClassRegistration != null, "comClassRegistration");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectDescriptor"/> class with the specified
        /// machine name and CLSID.
        /// </summary>
        /// <param name="machineName">Name of the machine.</param>
        /// <param name="clsid">The object's CLSID.</param>
        //
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ObjectDescriptor([NotNull] string machineName, Guid clsid)
        {
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");

            // Every string field is set to a non-null default before any setter runs, because the
            // change handlers read the other fields and these fields are marked NotNull.
            _clsid = DefaultClsid;
            _clsidString = DefaultClsidString;
            _objectId = DefaultObjectId;
            _progId = DefaultProgId;
            _serverClass = DefaultServerClass;

            // The handler is attached before the properties are set, so later changes to Uri keep
            // the parts in step. Only MachineName and one identifier are assigned, and their
            // change handlers fill in the derived properties.
            PropertyChanged += OnPropertyChanged;
            // Set the properties so that their consistency updates run.
            MachineName = machineName;
            Clsid = clsid;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectDescriptor" /> class with the specified
        /// machine name and object ID.
        /// </summary>
        /// <param name="machineName">Name of the machine.</param>
        /// <param name="objectId">The object ID of the object.</param>
        //
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ObjectDescriptor([NotNull] string machineName, [NotNull] string objectId)
        {
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(objectId != null, "objectId");

            _clsid = DefaultClsid;
            _clsidString = DefaultClsidString;
            _objectId = DefaultObjectId;
            _progId = DefaultProgId;
            _serverClass = DefaultServerClass;

            PropertyChanged += OnPropertyChanged;
            // Set the properties so that their consistency updates run.
            MachineName = machineName;
            ObjectId = objectId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectDescriptor" /> class with
        /// the specified string.
        /// </summary>
        /// <param name="descriptorString">A string containing machine name, object ID, and other data
        /// that specify the OPC object.
        /// The string is a full URL, with the "dcom" scheme, followed by
        /// a machine name, followed by a "/", followed by the ProgID or CLSID, and other
        /// URI elements in the form of a path hierarchy. Additional URI elements are treated
        /// as an opaque set of path elements.
        /// </param>
        //
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ObjectDescriptor([NotNull] string descriptorString) : base(descriptorString)
        {
            Contract.Requires<ArgumentNullException>(descriptorString != null, "descriptorString");

            _clsid = DefaultClsid;
            _clsidString = DefaultClsidString;
            _objectId = DefaultObjectId;
            _progId = DefaultProgId;
            _serverClass = DefaultServerClass;

            PropertyChanged += OnPropertyChanged;
            Refresh();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectDescriptor" /> class with
        /// the specified string and network security.
        /// </summary>
        /// <param name="descriptorString">A string containing machine name, object ID, and other data
        /// that specify the object; see <see cref="ObjectDescriptor(string)"/>.</param>
        /// <param name="networkSecurity">Security settings used when connecting to the object.</param>
        public ObjectDescriptor([NotNull] string descriptorString, [NotNull] BriviNex.BaseLib.Security.NetworkSecurity networkSecurity)
            : this(descriptorString)
        {
            Contract.Requires<ArgumentNullException>(networkSecurity != null, "networkSecurity");

            NetworkSecurity = networkSecurity;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectDescriptor" /> class by copying
        /// the specified object descriptor.
        /// </summary>
        /// <param name="objectDescriptor">The <see cref="ObjectDescriptor" /> to copy.</param>
        //
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public ObjectDescriptor([NotNull] ObjectDescriptor objectDescriptor) : base(objectDescriptor)
        {
            Contract.Requires<ArgumentNullException>(objectDescriptor != null, "objectDescriptor");
            Contract.Requires(objectDescriptor.MachineName != null);
            Contract.Requires(objectDescriptor.ServerClass != null);

            // The fields are copied directly without going through the setters, because the base
            // copy constructor already carries the URL and the source's parts are already
            // consistent with it. Running the change handlers here would only rebuild the same
            // values.
            _clsid = DefaultClsid;
            _clsidString = DefaultClsidString;
            _objectId = DefaultObjectId;
            _progId = DefaultProgId;
            _serverClass = DefaultServerClass;

            PropertyChanged += OnPropertyChanged;
            // Clsid and ClsidString are copied separately, so the copy also keeps a ClsidString
            // that does not parse as a GUID, exactly as the source holds it.
            _clsid = objectDescriptor.Clsid;
            _clsidString = objectDescriptor.ClsidString;
            _machineName = objectDescriptor.MachineName;
            _progId = objectDescriptor.ProgId;
            _objectId = objectDescriptor.ObjectId;
            _serverClass = objectDescriptor.ServerClass;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Identifier (CLSID) of the object. Determines the object's identity and its
        /// implementing .NET class.
        /// </summary>
        //
        [Description("Contains the CLSID of the object.")]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        //
        public Guid Clsid
        {
            get { return _clsid; }
            set
            {
                // While an update started from Clsid is running, a write back to Clsid is ignored.
                // This ends the loop Clsid -> ClsidString -> Clsid.
                if (_updatingClsid != 0)
                    return;

                Guid oldValue = _clsid;
                _clsid = value;
                // The change handler runs only when the value actually differs, so setting the
                // same value raises no event and does not touch the URL.
                if (value != oldValue)
                    OnClsidChange(oldValue);
            }
        }

        /// <summary>
        /// Identifier (CLSID) of the object in its string representation. Determines the object's identity and its
        /// implementing .NET class.
        /// </summary>
        /// <seealso cref="ClsidString"/>
        //
        [Description("Contains the CLSID string of the object.")]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(DefaultClsidString)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [NotNull]
        //
        public string ClsidString
        {
            get { return _clsidString; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");

                if (_updatingClsidString != 0)
                    return;

                string oldValue = _clsidString;
                _clsidString = value;
                if (value != oldValue)
                    OnClsidStringChange(_clsidString);
            }
        }

        /// <summary>
        /// Determines whether the object descriptor is null.
        /// </summary>
        //
        [Description("Determines whether the object descriptor is null.")]
        [DefaultValue(true)]
        //
        public bool IsNull
        {
            get
            {
                // A descriptor counts as null only when the URL is just the scheme ("dcom:") and
                // both ObjectId and MachineName are empty.
                return (UrlString == InitialScheme + ":")
                    && ObjectId.IsEmpty()
                    && MachineName.IsEmpty()
                    ;
            }
        }

        /// <summary>
        /// A string specifying the object's location. The string is in the form of "{computer name}", or an IP address.
        /// This property is provided for convenience for classes operating on a more general <see cref="EndpointDescriptor"/> class.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This read-write property is a convenience property for the underlying <see cref="MachineName"/> property.
        /// It provides an abstract interface for places where a more general <see cref="EndpointDescriptor"/> class is used,
        /// while this class is derived from it.
        /// </para>
        /// <para>
        /// The string should usually just contain the string returned by the <see cref="MachineName"/> property,
        /// however, on some systems, without a computer name defined, an IP address might be used instead.  </para>
        /// <para>
        /// If the string is empty, the object can be assumed to be running on the computer it is referenced from.
        /// </para>
        /// </remarks>
        //
        [Description("The object's location.")]
        [DefaultValue(DefaultLocation)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(false)]
        [NotNull]
        //
        public string Location
        {
            get
            {
                // MachineName is preferred. When it is empty, the base Host is used, and a null
                // Host becomes "", so this property never returns null.
                if (!String.IsNullOrEmpty(MachineName))
                    return MachineName;
                return Host ?? "";
            }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                MachineName = value;
            }
        }

        /// <summary>
        /// Name of the machine containing the object. The machine name must be the name
        /// of a computer configured for DCOM.
        /// </summary>
        /// <seealso cref="Location"/>
        //
        [Description("Name of the machine. Determines the computer on which the object is located.")]
        [Editor("BriviNex.BaseLib.Design.ComputerNameEditor, BriviNex.BaseLibDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
                typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(DefaultMachineName)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [NotNull]
        [ValidValues("BriviNex.BaseLibFactory.UriPartValidValues, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        //
        public string MachineName
        {
            get { return _machineName; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");

                if (_updatingMachineName != 0)
                    return;

                string oldValue = _machineName;
                _machineName = value;
                if (value != oldValue)
                    OnMachineNameChange(oldValue);
            }
        }

        /// <summary>
        /// ObjectId of the object. Consists of either the ProgID of the object, Clsid of the object, or a combination of the two,
        /// following the syntax used with the DCOM moniker.
        /// </summary>
        //
        [Description("Contains the object ID, i.e. ProgID, {CLSID}, or ProgID/{CLSID}.")]
        [DefaultValue(DefaultObjectId)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [NotNull]
        [ValidValues("BriviNex.BaseLibFactory.UriPartValidValues, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        //
        public string ObjectId
        {
            get { return _objectId; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");

                if (_updatingObjectId != 0)
                    return;

                string oldValue = _objectId;
                _objectId = value;
                if (value != oldValue)
                    OnObjectIdChange(oldValue);
            }
        }

        /// <summary>
        /// Programmatic identifier (ProgID) of the object. Determines the object's identity and its
        /// implementing .NET class.
        /// </summary>
        //
        [Description("Contains ProgID of the object.")]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(DefaultProgId)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        //
        public string ProgId
        {
            get { return _progId; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");

                if (_updatingProgId != 0)
                    return;

                string oldValue = _progId;
                _progId = value;
                if (value != oldValue)
                    OnProgIdChange(oldValue);
            }
        }

        /// <summary>
        /// Gets or sets the identifier of the COM server implementing the object which can be either the ProgID or CLSID string.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This property can be used directly to set the representation of the COM server, as well as
        /// to see it in cases when the ProgID string does not help (e.g. when the COM object is specified
        /// via Clsid).
        /// </para>
        /// </remarks>
        //
        [Description("Contains ProgID or {CLSID} of the object.")]
        [DefaultValue(DefaultServerClass)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [NotNull]
        [ValidValues("BriviNex.BaseLibFactory.UriPartValidValues, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        //
        public string ServerClass
        {
            get { return _serverClass; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");

                if (_updatingServerClass != 0)
                    return;

                string oldValue = _serverClass;
                _serverClass = value;
                if (value != oldValue)
                    OnServerClassChange(oldValue);
            }
        }

        /// <summary>
        /// Gets or sets the Uri instance for this resource descriptor.
        /// </summary>
        /// <value>
        /// A <see cref="Uri"/> object representing the URI of this resource descriptor. The property can
        /// be set to a null reference, in which case the base URI does not apply.
        /// </value>
        /// <remarks>
        /// <para>
        /// Although the this property is read-write, the setter is just a forwarder to the base class.
        /// Setting this property will indirectly also update the <see cref="UrlString"/> property value accordingly.
        /// </para>
        /// </remarks>
        //
        [Category("URI Builder")]
        [Description("Gets or sets the Uri instance for this resource descriptor.")]
        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework",
            MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute")]
        [IgnoreDataMember]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [CanBeNull]
        //
        public new Uri Uri
        {
            get { return base.Uri; }
            set { base.Uri = value; }
        }

        /// <summary>
        /// A string containing the URL.
        /// This is the main property to use to set the elements this object descriptor represents.
        /// </summary>
        //
        [Description("A URL string of the resource.")]
        [DefaultValue(typeof(string), DefaultUrlString)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        //
        public new string UrlString
        {
            get { return base.UrlString; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                base.UrlString = value;
            }
        }

        #region Public Static Properties

        /// <summary>
        /// Default value of the <see cref="Clsid"/> property.
        /// </summary>
        //
        public static Guid DefaultClsid
        {
            get { return Guid.Empty; }
        }

        /// <summary>
        /// Provides default value of the <see cref="Uri"/> property.
        /// </summary>
        //
        [NotNull]
        public static Uri DefaultUri
        {
            get { return new Uri(DefaultUrlString); }
        }

        /// <summary>
        /// Gets a null object descriptor.
        /// </summary>
        /// <seealso cref="IsNull"/>
        /// <value>An <see cref="ObjectDescriptor"/> representing the Null object descriptor.</value>
        //
        [NotNull]
        public static ObjectDescriptor Null
        {
            get { return new ObjectDescriptor(); }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates a deep copy of the specified object.
        /// </summary>
        /// <returns>A clone of the specified object.</returns>
        //
        [NotNull]
        public ObjectDescriptor Clone()
        {
            return new ObjectDescriptor(this);
        }

        /// <summary>
        /// Overridden to determine whether the specified object equals this object descriptor.
        /// Two object descriptors are equivalent when their type and all their properties are equal.
        /// </summary>
        /// <param name="obj">The object to compare to the <see cref="ObjectDescriptor"/> instance.</param>
        /// <returns>true if the two objects are equal; otherwise, false.</returns>
        //
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (GetType() != obj.GetType())
                return false;
            ObjectDescriptor other = (ObjectDescriptor) obj;
            return Equals(other);
        }

        /// <summary>
        /// Overridden to serve as a hash function for use in hashing algorithms and data structures like a hash table.
        /// </summary>
        /// <returns>An object's hash code.</returns>
        //
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Creates a string containing all the parts. Overridden from object. If the object descriptor is null
        /// (i.e. property <see cref="IsNull"/> returns <b>true</b>,
        /// the method returns an empty string.
        /// </summary>
        /// <returns>
        /// A formatted string.
        /// </returns>
        /// <seealso cref="IsNull"/>
        //
        [NotNull]
        public override string ToString()
        {
            if (IsNull)
                return "";
            return base.ToString();
        }

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        //
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        //
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Contract.Requires(info != null);

            base.GetObjectData(info, context);
            // These key names must match the ones read by the serialization constructor. The
            // derived fields are stored as well, so that deserializing does not need to re-parse
            // the URL.
            info.AddValue("MachineName", _machineName);
            info.AddValue("Clsid", _clsid);
            info.AddValue("ClsidString", _clsidString);
            info.AddValue("ObjectId", _objectId);
            info.AddValue("ProgId", _progId);
            info.AddValue("ServerClass", _serverClass);
        }

        #endregion

        #region Public Operators

        /// <summary>
        /// Determines whether two object descriptors are equal.
        /// </summary>
        /// <param name="left">The first object descriptor.</param>
        /// <param name="right">The second object descriptor.</param>
        /// <returns>true if the two object descriptors are equal; otherwise, false.</returns>
        //
        public static bool operator ==([CanBeNull] ObjectDescriptor left, [CanBeNull] ObjectDescriptor right)
        {
            if (ReferenceEquals(left, right))
                return true;
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;
            return left.Equals(right);
        }

        /// <summary>
        /// Determines whether two object descriptors are not equal.
        /// </summary>
        /// <param name="left">The first object descriptor.</param>
        /// <param name="right">The second object descriptor.</param>
        /// <returns>true if the two object descriptors are not equal; otherwise, false.</returns>
        //
        public static bool operator !=([CanBeNull] ObjectDescriptor left, [CanBeNull] ObjectDescriptor right)
        {
            return !(left == right);
        }

        #endregion

        #endregion

        #region Implemented Interfaces

        #region _ObjectDescriptor

        string _ObjectDescriptor.DisplayString
        {
            get { return ToString(); }
        }

        string _ObjectDescriptor.UrlString
        {
            get { return ((_ResourceDescriptor)this).UrlString; }
            set { ((_ResourceDescriptor)this).UrlString = value; }
        }

        string _ObjectDescriptor.ClsidString
        {
            get { return ClsidString; }
            // COM callers can pass null, so null is turned into "" before it reaches the setter,
            // which rejects null.
            set { ClsidString = value ?? ""; }
        }

        string _ObjectDescriptor.Location
        {
            get { return Location; }
            set { Location = value ?? ""; }
        }

        string _ObjectDescriptor.MachineName
        {
            get { return MachineName; }
            set { MachineName = value ?? ""; }
        }

        string _ObjectDescriptor.ObjectId
        {
            get { return ObjectId; }
            set { ObjectId = value ?? ""; }
        }

        string _ObjectDescriptor.ProgId
        {
            get { return ProgId; }
            set { ProgId = value ?? ""; }
        }

        string _ObjectDescriptor.ServerClass
        {
            get { return ServerClass; }
            set { ServerClass = value ?? ""; }
        }

        Type _ObjectDescriptor.GetType()
        {
            return GetType();
        }

        #endregion

        #endregion

        #region Protected Properties

        /// <summary>
        /// Gets the initial scheme.
        /// </summary>
        /// <value>The initial scheme.</value>
        //
        protected override string InitialScheme
        {
            get { return DcomScheme; }
        }

        /// <summary>
        /// Uninterpreted segments of URI, i.e. segments not interpreted by this class.
        /// </summary>
        //
        [NotNull]
        private IEnumerable<string> UninterpretedSegments
        {
            get
            {
                string progId;
                Guid clsid;
                IEnumerable<string> uninterpretedSegments;
                ParseUriSegments(out progId, out clsid, out uninterpretedSegments);
                return uninterpretedSegments;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectDescriptor" /> class with
        /// serialized data.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        //
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected ObjectDescriptor([NotNull] SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Contract.Requires<ArgumentNullException>(info != null, "info");

            _clsid = DefaultClsid;
            _clsidString = DefaultClsidString;
            _objectId = DefaultObjectId;
            _progId = DefaultProgId;
            _serverClass = DefaultServerClass;

            // Note that the order will be different here from the constructor code,
            // because the values are already consistent.
            _machineName = info.GetStringNotNull("MachineName");
            _clsid = info.GetObject<Guid>("Clsid");
            _clsidString = info.GetStringNotNull("ClsidString");
            _objectId = info.GetStringNotNull("ObjectId");
            _progId = info.GetStringNotNull("ProgId");
            _serverClass = info.GetStringNotNull("ServerClass");
        }

        /// <summary>
        /// A predicate used by the Equals method to ensure it describes the same descriptor.
        /// </summary>
        /// <param name="other">An <see cref="ObjectDescriptor"/> to compare to for equality.</param>
        /// <returns>True if equals to the other.</returns>
        //
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        protected bool Equals([NotNull] ObjectDescriptor other)
        {
            Contract.Requires<ArgumentNullException>(other != null, "other");

            // Equality uses only the base comparison, which matches GetHashCode. The derived parts
            // are not compared separately.
            bool result = base.Equals(other);
            return result;
        }

        /// <summary>
        /// Resets the <see cref="Clsid"/> property. Used by the property browser.
        /// </summary>
        //
        protected void ResetClsid()
        {
            this.Clsid = DefaultClsid;
        }

        /// <summary>
        /// Returns a value indicating whether serialization of the <see cref="Clsid"/>  property is necessary.
        /// </summary>
        //
        protected bool ShouldSerializeClsid()
        {
            return this.Clsid != DefaultClsid;
        }

        /// <summary>
        /// Resets the <see cref="Uri"/> property. Used by the property browser.
        /// </summary>
        //
        protected void ResetUri()
        {
            this.Uri = DefaultUri;
        }

        /// <summary>
        /// Returns a value indicating whether serialization of the <see cref="Uri"/>  property is necessary.
        /// </summary>
        //
        protected bool ShouldSerializeUri()
        {
            // A null Uri is never serialized, and a Uri is serialized only when its text differs
            // from "dcom:".
            if (Uri == null)
                return false;
            return Uri.ToString() != DefaultUri.ToString();
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnClsidChange(Guid oldValue)
        {
            ++_updatingClsid;
            try
            {
                UpdateClsidStringFromClsid();
                OnPropertyChanged("Clsid");
            }
            finally
            {
                --_updatingClsid;
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnClsidStringChange([CanBeNull] string oldValue)
        {
            // The order matters. Path, ServerClass and ObjectId are all built from the new
            // ClsidString, and Clsid is updated last. Its handler writes ClsidString back in
            // canonical form, and that write is ignored while this counter is held, so the text as
            // the caller entered it is kept.
            ++_updatingClsidString;
            try
            {
                // UpdatePathFromSegments keeps any path segments it does not interpret by
                // reparsing the current Uri. If the path is rebuilt after other parts have
                // changed, those extra segments are still kept.
                UpdatePathFromSegments();
                UpdateServerClassFromSegments();
                UpdateObjectIdFromSegments();
                UpdateClsidFromClsidString();
                OnPropertyChanged("ClsidString");
            }
            finally
            {
                --_updatingClsidString;
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnMachineNameChange([CanBeNull] string oldValue)
        {
            ++_updatingMachineName;
            try
            {
                // Setting Host changes the base URL. The guard on MachineName stops that URL
                // change from setting MachineName again through UpdateSegmentsFromUri.
                Host = _machineName;
                OnPropertyChanged("MachineName");
            }
            finally
            {
                --_updatingMachineName;
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnObjectIdChange([CanBeNull] string oldValue)
        {
            // MachineName is blocked as well as ObjectId while the segments are rebuilt. Rewriting
            // the path can raise a "Uri" change, which runs UpdateSegmentsFromUri and would
            // otherwise set MachineName again during this update.
            ++_updatingObjectId;
            ++_updatingMachineName;
            try
            {
                UpdateSegmentsFromObjectId();
                OnPropertyChanged("ObjectId");
            }
            finally
            {
                --_updatingMachineName;
                --_updatingObjectId;
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnProgIdChange([CanBeNull] string oldValue)
        {
            ++_updatingProgId;
            try
            {
                // A new ProgID is written to the path first, so that ServerClass and ObjectId are
                // built from the same parts; ObjectId is derived last.
                UpdatePathFromSegments();
                UpdateServerClassFromSegments();
                UpdateObjectIdFromSegments();
                OnPropertyChanged("ProgId");
            }
            finally
            {
                --_updatingProgId;
            }
        }

        // Only a "Uri" change is handled here, because that is the one base-class change that
        // alters the parsed parts; every other property raises its own change through the
        // On...Change methods, and reacting to those here would start the update cycle again.
        private void OnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == "Uri")
            {
                UpdateSegmentsFromUri();
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnServerClassChange([CanBeNull] string oldValue)
        {
            // MachineName is blocked here for the same reason as in OnObjectIdChange: the path
            // update can lead back through the "Uri" change into UpdateSegmentsFromUri.
            ++_updatingServerClass;
            ++_updatingMachineName;
            try
            {
                UpdateSegmentsFromServerClass();
                OnPropertyChanged("ServerClass");
            }
            finally
            {
                --_updatingMachineName;
                --_updatingServerClass;
            }
        }

        /// <summary>
        /// Parses the path.
        /// </summary>
        /// <param name="progId">The prog id.</param>
        /// <param name="clsid">The clsid.</param>
        /// <param name="uninterpretedSegments">The uninterpreted segments.</param>
        //
        private void ParseUriSegments([NotNull] out string progId, out Guid clsid,
            [NotNull] out IEnumerable<string> uninterpretedSegments)
        {
            Uri uri = Uri;
            string[] uriSegments = uri == null ? new string[] {} : uri.Segments;
            string[] segmentList = ResolveUriSegments(Enumerable.Empty<string>(), uriSegments);
            ParseSegmentList(segmentList, out progId, out clsid, out uninterpretedSegments);
        }

        // Uri and UrlString updates are suspended while the parts are parsed from the URL given to
        // the constructor, so the setters do not rewrite the URL they are reading from.
        private void Refresh()
        {
            BeginUpdatingUri();
            BeginUpdatingUrlString();
            try
            {
                UpdateSegmentsFromUri();
            }
            finally
            {
                EndUpdatingUrlString();
                EndUpdatingUri();
            }
        }

        // An unparsable ClsidString leaves Clsid at its previous value rather than resetting it,
        // so Clsid can disagree with the text until a valid GUID is entered.
        private void UpdateClsidFromClsidString()
        {
            Guid result;
            if (Guid.TryParse(_clsidString, out result))
                Clsid = result;
        }

        // Guid.Empty is shown as an empty string, so a descriptor with no CLSID produces no
        // "{...}" path segment. A non-empty GUID uses the default "D" format, for example
        // "dc14c4d7-d247-11d1-b8df-00c04fc18286", with no braces; the braces are added only when
        // the path, ObjectId or ServerClass is built.
        private void UpdateClsidStringFromClsid()
        {
            ClsidString = (_clsid == DefaultClsid) ? "" : _clsid.ToString();
        }

        // ObjectId is built in the form "ProgID/{CLSID}". Either part is dropped when it is empty,
        // so the result is "ProgID", "{CLSID}", both joined by "/", or "" when neither is set.
        private void UpdateObjectIdFromSegments()
        {
            var objectIdList = new List<string>();
            if (!String.IsNullOrEmpty(ProgId))
                objectIdList.Add(ProgId);
            if (!String.IsNullOrEmpty(ClsidString))
                objectIdList.Add('{' + ClsidString + '}');
            ObjectId = String.Join("/", objectIdList);
        }

        /// <summary>
        /// Updates the uri from the object descriptors parts.
        /// </summary>
        //
        private void UpdatePathFromSegments()
        {
            var pathList = new List<string>();
            if (!String.IsNullOrEmpty(ProgId))
                pathList.Add(ProgId);
            if (!String.IsNullOrEmpty(ClsidString))
                pathList.Add('{' + ClsidString + '}');
            pathList.AddRange(UninterpretedSegments);
            string pathString = String.Join("/", pathList);
            Path= pathString;
        }

        // Each part split from ObjectId is unescaped before parsing, so an escaped "%7B...%7D"
        // segment is still recognized as a braced CLSID. Anything after the ProgID and CLSID parts
        // is not stored.
        private void UpdateSegmentsFromObjectId()
        {
            string[] objectIdList = _objectId.Split('/');
            for (int index = 0; index < objectIdList.Length; index++)
                objectIdList[index] = Uri.UnescapeDataString(objectIdList[index] ?? "");

            // Parse segments
            string progId;
            Guid clsid;
            IEnumerable<string> uninterpretedSegments;
            ParseSegmentList(objectIdList, out progId, out clsid, out uninterpretedSegments);

            // Assign to properties
            this.ProgId = progId;
            // Guid.Empty is stored as an empty ClsidString, so a zero CLSID in the input counts as
            // no CLSID.
            this.ClsidString = (clsid == Guid.Empty) ? "" : clsid.ToString();
        }

        /// <summary>
        /// Updates the <see cref="ClsidString"/> and <see cref="ProgId"/> properties from the <see cref="ServerClass"/> property.
        /// </summary>
        //
        private void UpdateSegmentsFromServerClass()
        {
            Guid clsidOfServerClass;
            if (TryParseClsidFormOfServerClass(_serverClass, out clsidOfServerClass))
            {
                this.ClsidString = (clsidOfServerClass == Guid.Empty) ? "" : clsidOfServerClass.ToString();
                this.ProgId = "";
            }
            else
            {
                // When the change comes from ProgId, the CLSID already set is kept.
                if (_updatingProgId == 0)
                    this.ClsidString = "";
                this.ProgId = _serverClass;
            }
        }

        /// <summary>
        /// Updates the segments from the URL.
        /// </summary>
        //
        private void UpdateSegmentsFromUri()
        {
            // The host is read unescaped. A null Uri clears MachineName, and it also makes
            // ParseUriSegments return an empty ProgId and CLSID.
            Uri uri = Uri;
            MachineName = (uri == null) ? "" : uri.GetComponents(UriComponents.Host, UriFormat.Unescaped);

            // Objectid
            string progId;
            Guid clsid;
            IEnumerable<string> uninterpretedSegments;
            ParseUriSegments(out progId, out clsid, out uninterpretedSegments);

            ProgId = progId;
            ClsidString = (clsid == Guid.Empty) ? "" : clsid.ToString();
        }

        /// <summary>
        /// Updates the server class from segments.
        /// </summary>
        //
        private void UpdateServerClassFromSegments()
        {
            // ProgId wins over the CLSID when both are set, so a descriptor holding
            // "ProgID/{CLSID}" shows only the ProgID as its ServerClass.
            if (!String.IsNullOrEmpty(ProgId))
            {
                ServerClass = ProgId;
                return;
            }

            if (!String.IsNullOrEmpty(ClsidString))
            {
                ServerClass = '{' + ClsidString + '}';
                return;
            }

            ServerClass = "";
        }

        #endregion

        #region Compatibility with previous code

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectDescriptor" /> class with
        /// ProgID and CLSID coming from the specified <see cref="ComClassRegistration" /> class.
        /// </summary>
        /// <param name="machineName">Name of the machine.</param>
        /// <param name="comClassRegistration">A <see cref="ComClassRegistration" /> that specifies the COM class registration.</param>
        //
        public ObjectDescriptor([NotNull] string machineName, [NotNull] ComClassRegistration comClassRegistration)
            : this(machineName, comClassRegistration.Clsid)
        {
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(comClassRegistration != null, "comClassRegistration");

            // The ProgID is set after the constructor has set the CLSID, and its change handler
            // rebuilds the path and ObjectId from both, so the result holds both "ProgID/{CLSID}".
            this.ProgId = comClassRegistration.ProgId;
        }

        /// <summary>
        /// Performs an explicit conversion from <see cref="BriviNex.BaseLib.ComInterop.ComClassRegistration"/> to <see cref="ObjectDescriptor"/>.
        /// </summary>
        /// <param name="comClassRegistration"><see cref="ComClassRegistration"/> instance from which to convert.</param>
        /// <returns>Result of the conversion.</returns>
        /// <remarks>
        /// <para>
        /// The initial scheme is assumed in the process.
        /// </para>
        /// </remarks>
        //
        [CanBeNull]
        public static implicit operator ObjectDescriptor([CanBeNull] ComClassRegistration comClassRegistration)
        {
            return FromComClassRegistration(comClassRegistration);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ObjectDescriptor"/> class from a <see cref="BriviNex.BaseLib.ComInterop.ComClassRegistration"/> object.
        /// </summary>
        /// <param name="comClassRegistration"><see cref="ComClassRegistration"/> instance to use.</param>
        /// <returns>An object containing the result of the conversion.</returns>
        /// <remarks>
        /// <para>
        /// The initial scheme is assumed in the process.
        /// </para>
        /// </remarks>
        //
        [CanBeNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static ObjectDescriptor FromComClassRegistration([CanBeNull] ComClassRegistration comClassRegistration)
        {
            if (comClassRegistration == null)
                return null;
            return new ObjectDescriptor(comClassRegistration);
        }

        /// <summary>
        /// Performs an explicit conversion from GUID to <see cref="ObjectDescriptor"/>.
        /// </summary>
        /// <param name="clsid">The guid from which to convert.</param>
        /// <returns>Result of the conversion.</returns>
        /// <remarks>
        /// <para>
        /// The initial scheme is assumed in the process.
        /// </para>
        /// </remarks>
        //
        [NotNull]
        public static implicit operator ObjectDescriptor(Guid clsid)
        {
            return FromGuid(clsid);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ObjectDescriptor"/> class from a <see cref="Guid"/> object.
        /// </summary>
        /// <param name="clsid"><see cref="Guid"/> instance to use.</param>
        /// <returns>An object containing the result of the conversion.</returns>
        /// <remarks>
        /// <para>
        /// The initial scheme is assumed in the process.
        /// The local computer is considered the "machine" (explicitly by specifying an empty <see cref="MachineName"/> property).
        /// </para>
        /// </remarks>
        //
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static ObjectDescriptor FromGuid(Guid clsid)
        {
            return new ObjectDescriptor(clsid);
        }

        /// <summary>
        /// Performs an explicit conversion from string to <see cref="ObjectDescriptor"/>.
        /// </summary>
        /// <param name="descriptorString">A <see cref="string"/> that is converted into instance of this class.</param>
        /// <returns>Result of the conversion.</returns>
        //
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [CanBeNull]
        public static implicit operator ObjectDescriptor([CanBeNull] string descriptorString)
        {
            return FromString(descriptorString);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ObjectDescriptor"/> class from a string.
        /// </summary>
        /// <param name="descriptorString">A string that is converted into instance of this class.</param>
        /// <returns>An object containing the result of the conversion.</returns>
        //
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [CanBeNull]
        public static ObjectDescriptor FromString([CanBeNull] string descriptorString)
        {
            if (descriptorString == null)
                return null;
            return new ObjectDescriptor(descriptorString);
        }

        /// <summary>
        /// Tries to parse an input string in the form of CLSID (used as the ServerClass) into a GUID.
        /// </summary>
        /// <param name="input">The input string to parse.</param>
        /// <param name="result">When successful, this argument receives the parsed value.</param>
        /// <returns>Returns true if successful, false if parse failed.</returns>
        /// <remarks>The input string must be the GUID with leading and trailing curly brackets, as in <c>{DC14C4D7-D247-11D1-B8DF-00C04FC18286}</c>.</remarks>
        //
        private static bool TryParseClsidFormOfServerClass([NotNull] string input, out Guid result)
        {
            result = Guid.Empty;

            // An empty input is rejected before the input[0] check so that it never indexes an
            // empty string.
            if (String.IsNullOrEmpty(input))
                return false;
            if (input[0] != '{')
                return false;
            return Guid.TryParse(input, out result);
        }

        /// <summary>
        /// Parses the specified URI segment list into the ProgID, CLSID, and uninterpreted segments (those not
        /// recognized by this class).
        /// </summary>
        /// <param name="segmentList">The segment list to start with.</param>
        /// <param name="progId">The PROG id.</param>
        /// <param name="clsid">The CLSID.</param>
        /// <param name="uninterpretedSegments">The uninterpreted segments.</param>
        //
        private static void ParseSegmentList([NotNull] IList<string> segmentList, [NotNull] out string progId,
            out Guid clsid, [NotNull] out IEnumerable<string> uninterpretedSegments)
        {
            // The parsing rules are: a single segment is either a braced CLSID or a ProgID. With
            // two or more segments, a leading braced CLSID stands alone; otherwise the first
            // segment is the ProgID and a braced CLSID in the second place is taken as well. The
            // segments that remain are returned as uninterpreted, in order.
            if (segmentList.Count == 0)
            {
                progId = "";
                clsid = Guid.Empty;
                // When the list is empty, the list itself is returned as the uninterpreted
                // segments, so callers get an empty sequence and never null.
                uninterpretedSegments = segmentList;
                return;
            }

            Guid clsidOfSegment;
            string firstSegment = segmentList[0] ?? "";
            if (segmentList.Count == 1)
            {
                if (TryParseClsidFormOfServerClass(firstSegment, out clsidOfSegment))
                {
                    progId = "";
                    clsid = clsidOfSegment;
                }
                else
                {
                    progId = firstSegment;
                    clsid = Guid.Empty;
                }
                uninterpretedSegments = Enumerable.Empty<string>();
                return;
            }

            if (TryParseClsidFormOfServerClass(firstSegment, out clsidOfSegment))
            {
                progId = "";
                clsid = clsidOfSegment;
                uninterpretedSegments = segmentList.Skip(1);
                return;
            }

            string secondSegment = segmentList[1] ?? "";
            if (TryParseClsidFormOfServerClass(secondSegment, out clsidOfSegment))
            {
                progId = firstSegment;
                clsid = clsidOfSegment;
                uninterpretedSegments = segmentList.Skip(2);
                return;
            }

            progId = firstSegment;
            clsid = Guid.Empty;
            uninterpretedSegments = segmentList.Skip(1);
        }

        /// <summary>
        /// Resolves URI segments according to RFC 3986.
        /// </summary>
        /// <param name="baseSegments">The base segments that apply if the other ones start here.</param>
        /// <param name="uriSegments">The segments to resolve.</param>
        /// <returns>Resolved segments.</returns>
        //
        [NotNull]
        private static string[] ResolveUriSegments([NotNull] IEnumerable<string> baseSegments, [NotNull] IEnumerable<string> uriSegments)
        {
            string[] segmentsList = uriSegments.ToArray();
            // Uri.Segments starts with "/" for an absolute path, so that root marker is dropped.
            // Any other list is treated as relative and appended to the base segments, which
            // callers in this class pass as empty.
            if ((segmentsList.Length >= 1) && (segmentsList[0] == "/"))
            {
                segmentsList = segmentsList.Skip(1).ToArray();
            }
            else
            {
                segmentsList = baseSegments.Concat(segmentsList).ToArray();
            }

            // Unescape and remove terminating slashes
            for (int i = 0; i < segmentsList.Length; i++)
            {
                string segment = Uri.UnescapeDataString(segmentsList[i] ?? "");
                if (segment.EndsWith("/", StringComparison.Ordinal))
                    segment = segment.Left(segment.Length - 1);
                segmentsList[i] = segment;
            }

            // The list of segments is complete
            return segmentsList;
        }

        #endregion
    }
}
