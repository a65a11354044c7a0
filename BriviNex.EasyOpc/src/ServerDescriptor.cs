/*
 * Describes an OPC server as a URL-style descriptor built on ObjectDescriptor, adding OPC schemes,
 * null checks and COM-facing accessors. Instances come from the constructors, the static From*
 * factories, or implicit conversions from a COM class registration, a Guid, a ServerElement or a
 * string. The reference-typed factories and conversions turn null input into null instead of
 * throwing. Technology is derived from the current Scheme, which the (machineName, objectId)
 * constructor and the parameterless one set to "opcda". Equality, hashing and serialization defer
 * to the base class, and the explicit _ServerDescriptor setters turn null strings into "" before
 * assigning them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml.Serialization;
using BriviNex.BaseLib;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.ComInterop;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.EasyOpc
{
    // ReSharper disable once RedundantNameQualifier
    /// <summary>
    ///     Contains information necessary to identify and connect to an OPC server,
    ///     such as the server's ProgID.
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [MembersFrom(typeof(BriviNex.BaseLib._ObjectDescriptor))]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
    [Description("Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.")]
    [TypeConverter(typeof(ServerDescriptorConverter))]
    [Editor("BriviNex.EasyOpc.Design.ServerDescriptorEditor, BriviNex.EasyOpcClassicDesign", typeof(System.Drawing.Design.UITypeEditor))]
    [Guid("A3764B1C-E3A6-4046-A3EE-892F3D54B746")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [Designable]
    [Instances(typeof(ServerDescriptor)),
     Instances("BriviNex.EasyOpcClassicFactory.ServerDescriptorInstances, BriviNex.EasyOpcClassicFactory")]
    [ComDefaultInterface(typeof(_ServerDescriptor))]
    public partial class ServerDescriptor : ObjectDescriptor, _ServerDescriptor
    {
        /// <summary>
        /// Builds a new Uri from "opcda:" on every access, so callers never share one instance;
        /// ResetUri and ShouldSerializeUri use it as the default.
        /// </summary>
        [NotNull]
        public static Uri DefaultUri
        {
            get { return new Uri(DefaultUrlString); }
        }

        /// <summary>
        /// Returns a fresh default-constructed descriptor on each call, not a shared singleton.
        /// Compare against it with == or Equals, never by reference.
        /// </summary>
        [NotNull]
        public static ServerDescriptor Null
        {
            get { return new ServerDescriptor(); }
        }

        /// <summary>
        /// Reference-equal operands, including two nulls, are equal, and exactly one null makes
        /// them unequal.
        /// </summary>
        public static bool operator ==([CanBeNull] ServerDescriptor left, [CanBeNull] ServerDescriptor right)
        {
            // And handle if they are both null
            if (ReferenceEquals(left, right))
                return true;

            // Handle if one is null
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;

            // Overload resolution picks the protected Equals(ServerDescriptor) here, not
            // Equals(object). So this path skips the exact runtime-type check and relies only on
            // the base comparison.
            return left.Equals(right);
        }

        public static bool operator !=([CanBeNull] ServerDescriptor left, [CanBeNull] ServerDescriptor right)
        {
            // Defined through == so both operators agree, including on null operands.
            return !(left == right);
        }

        #region Conversion operators

        [CanBeNull]
        public static implicit operator ServerDescriptor([CanBeNull] ComClassRegistration comClassRegistration)
        {
            // A null registration converts to null rather than reaching the constructor's non-null
            // contract.
            return FromComClassRegistration(comClassRegistration);
        }

        // No explicit conversion operator to ComClassRegistration, use FromComClassRegistration method instead.

        [NotNull]
        public static implicit operator ServerDescriptor(Guid clsid)
        {
            // Guid is a value type, so this conversion always yields a descriptor.
            return FromGuid(clsid);
        }

        [CanBeNull]
        public static implicit operator ServerDescriptor([CanBeNull] ServerElement serverElement)
        {
            // Null in gives null out, as with the other reference-typed conversions.
            return FromServerElement(serverElement);
        }

        // No explicit conversion operator to ServerElement, use FromServerElement method instead.

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [CanBeNull]
        public static implicit operator ServerDescriptor([CanBeNull] string descriptorString)
        {
            // Only null maps to null. Any other string, including "", goes to the
            // descriptor-string constructor.
            return FromString(descriptorString);
        }

        // No explicit conversion operator to string, use ToString or DescriptorString instead.

        #endregion

        #region Conversion methods

        [CanBeNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static ServerDescriptor FromComClassRegistration([CanBeNull] ComClassRegistration comClassRegistration)
        {
            // This early return is what lets the implicit conversion accept null; the constructor
            // itself rejects null by contract.
            if (comClassRegistration == null)
                return null;
            return new ServerDescriptor(comClassRegistration);
        }

        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [NotNull]
        public static ServerDescriptor FromGuid(Guid clsid)
        {
            return new ServerDescriptor(clsid);
        }

        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [CanBeNull]
        public static ServerDescriptor FromServerElement([CanBeNull] ServerElement serverElement)
        {
            // Same null passthrough as FromComClassRegistration, guarding the ServerElement
            // constructor's contract.
            if (serverElement == null)
                return null;
            return new ServerDescriptor(serverElement);
        }

        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static ServerDescriptor FromString([CanBeNull] string descriptorString)
        {
            // The string constructor rejects null, so the null case is handled here first.
            if (descriptorString == null)
                return null;
            return new ServerDescriptor(descriptorString);
        }

        #endregion

        #region Default schemes and URL strings

        /// <summary>
        /// Same value as OpcDAScheme. Descriptors that start with this scheme therefore report
        /// OpcTechnologies.Com, which matches DefaultTechnology.
        /// </summary>
        public const string DefaultScheme = "opcda";
        /// <summary>
        /// Evaluates to "opcda:". It must be a compile-time constant because the DefaultValue
        /// attribute on UrlString uses it.
        /// </summary>
        public const string DefaultUrlString = DefaultScheme + ":";

        #endregion

        #region Default descriptor components

        /// <summary>
        ///     Contains ProgID or {CLSID} of the OPC server.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue("")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        [Description("Contains ProgID or {CLSID} of the OPC server.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Editor("BriviNex.EasyOpc.Design.ServerClassEditor, BriviNex.EasyOpcClassicDesign",
            typeof(System.Drawing.Design.UITypeEditor))]
        [NotNull]
        public new string ServerClass
        {
            get { return base.ServerClass; }
            set
            {
                // The .NET setter rejects null. The COM setter below maps null to "" first, so COM
                // callers never reach this failure.
                Contract.Requires<ArgumentNullException>(value != null);
                base.ServerClass = value;
            }
        }

        /// <summary>
        ///     Determines the OPC technology used.
        /// </summary>
        [DefaultValue(OpcTechnologies.Com)]
        [Description("Determines the OPC technology used.")]
        public OpcTechnologies Technology
        {
            get
            {
                // A descriptor without a scheme has no known technology.
                if (Scheme == null)
                    return OpcTechnologies.Unknown;
                // The case labels are matched against the canonical form that UriUtilities
                // produces, not against the raw Scheme text.
                string canonicalizedScheme = UriUtilities.CanonicalizeScheme(Scheme);
                switch (canonicalizedScheme)
                {
                    // DCOM and the COM-based specification schemes map to Com; for example, the
                    // default scheme "opcda" gives OpcTechnologies.Com.
                    case "dcom":
                    case OpcAEScheme:
                    case OpcBatchScheme:
                    case OpcDAScheme:
                    case OpcDXScheme:
                    case OpcHdaScheme:
                        return OpcTechnologies.Com;
                    // Web schemes and "opc.xmlda" map to Xml. Any other scheme, including "batch"
                    // spelled differently, falls to Unknown.
                    case "http":
                    case "https":
                    case OpcXmlDAScheme:
                        return OpcTechnologies.Xml;
                    default:
                        return OpcTechnologies.Unknown;
                }
            }
        }

        #endregion

        #region Constructors and destructors

        /// <summary>
        /// Chains with empty machine name and object ID, so the scheme ends up as "opcda".
        /// </summary>
        public ServerDescriptor()
            : this("", "")
        {
        }

        public ServerDescriptor([NotNull] ComClassRegistration comClassRegistration)
            : this("", comClassRegistration)
        {
            // Null registrations fail this contract; use FromComClassRegistration or the implicit
            // conversion to get null instead.
            Contract.Requires<ArgumentNullException>(comClassRegistration != null);
        }

        // This constructor supplied mainly for type description provider; it also calls
        // a virtual method.
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ServerDescriptor([NotNull] string machineName, [NotNull] string objectId)
            : base(machineName, objectId)
        {
            Contract.Requires<ArgumentNullException>(machineName != null);
            Contract.Requires<ArgumentNullException>(objectId != null);

            // Assigned after the base constructor runs, so this path and every constructor chained
            // to it start with scheme "opcda".
            Scheme = DefaultScheme;
        }

        public ServerDescriptor(Guid clsid)
            : this("", clsid)
        {
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public ServerDescriptor([NotNull] string descriptorString)
            : base(descriptorString)
        {
            // Unlike the (machineName, objectId) path, this constructor does not assign Scheme
            // itself.
            Contract.Requires<ArgumentNullException>(descriptorString != null);
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [CLSCompliant(false)]
        public ServerDescriptor([NotNull] string descriptorString, [NotNull] NetworkSecurity networkSecurity)
            : base(descriptorString, networkSecurity)
        {
            Contract.Requires<ArgumentNullException>(descriptorString != null);
            Contract.Requires<ArgumentNullException>(networkSecurity != null);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public ServerDescriptor([NotNull] string location, [NotNull] ServerElement serverElement)
            : this(serverElement)
        {
            Contract.Requires<ArgumentNullException>(location != null);
            Contract.Requires<ArgumentNullException>(serverElement != null);
            // Besides being non-null, the element must also carry a non-null ServerClass.
            Contract.Requires(serverElement.ServerClass != null);

            Location = location;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public ServerDescriptor([NotNull] ServerDescriptor serverDescriptor)
            : base(serverDescriptor)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null);
        }

        // This constructor is called upon deserialization. It should be a protected one.
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected ServerDescriptor([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            Contract.Requires<ArgumentNullException>(info != null);
        }

        #endregion

        #region Public methods

        [NotNull]
        public ServerDescriptor Clone()
        {
            // Returns a new instance through the copy constructor, so the result is a
            // ServerDescriptor even when called on a subclass.
            return new ServerDescriptor(this);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact runtime-type match: an instance of a subclass never equals a plain
            // ServerDescriptor through this overload.
            if (obj.GetType() != GetType()) return false;
            return Equals((ServerDescriptor)obj);
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Contract.Requires(info != null);
            // Adds no fields of its own, only the non-null precondition on info.
            base.GetObjectData(info, context);
        }

        public override int GetHashCode()
        {
            // Uses the base hash because equality also defers to the base, which keeps equal
            // descriptors hashing alike.
            return base.GetHashCode();
        }

        #endregion

        #region Public properties

        /// <summary>
        ///     Gets or sets the Uri instance for this resource descriptor.
        /// </summary>
        [CanBeNull]
        [IgnoreDataMember]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Gets or sets the Uri instance for this resource descriptor.")]
        [XmlIgnore]
        [Category("URI Builder")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute")]
        public new Uri Uri
        {
            // Pure passthrough, redeclared with new only to attach the designer and serialization
            // attributes above.
            get { return base.Uri; }
            set { base.Uri = value; }
        }

        /// <summary>
        ///     A URL string of the resource.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [Description("A URL string of the resource.")]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [DefaultValue(DefaultUrlString)]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public new string UrlString
        {
            get
            {
                string result = base.UrlString;
                return result;
            }
            set
            {
                // Null is rejected here. The COM accessor converts null to "", so a COM client
                // clears the URL instead of failing.
                Contract.Requires<ArgumentNullException>(value != null);
                base.UrlString = value;
            }
        }

        #endregion

        #region Protected members

        protected override string InitialScheme
        {
            // Tells the base class which scheme this type starts from, matching the scheme set in
            // the constructors.
            get { return DefaultScheme; }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        protected bool Equals([NotNull] ServerDescriptor other)
        {
            Contract.Requires<ArgumentNullException>(other != null);
            // Defers entirely to the base comparison; no ServerDescriptor-specific fields take
            // part.
            bool result = base.Equals(other);
            return result;
        }

        protected void ResetUri()
        {
            // Follows the component model's Reset<Property> naming for Uri, so the designer can
            // restore "opcda:".
            Uri = DefaultUri;
        }

        protected bool ShouldSerializeUri()
        {
            // Paired with ResetUri under the ShouldSerialize<Property> convention; a null Uri is
            // never serialized.
            if (Uri == null)
                return false;
            // Compares string forms, so a Uri equal to "opcda:" counts as the default and is not
            // serialized.
            return Uri.ToString() != DefaultUri.ToString();
        }

        #endregion

        #region Explicit interface implementations

        string _ServerDescriptor.DisplayString
        {
            // COM clients get the same text as ToString().
            get { return ToString(); }
        }

        string _ServerDescriptor.UrlString
        {
            get { return UrlString; }
            // Null from COM becomes "", keeping the .NET setter's non-null contract satisfied.
            set { UrlString = value ?? ""; }
        }

        string _ServerDescriptor.ClsidString
        {
            get { return base.ClsidString; }
            // This and the following COM setters apply the same null-to-"" mapping before
            // assigning to the base.
            set { base.ClsidString = value ?? ""; }
        }

        string _ServerDescriptor.Location
        {
            get { return base.Location; }
            set { base.Location = value ?? ""; }
        }

        string _ServerDescriptor.MachineName
        {
            get { return base.MachineName; }
            set { base.MachineName = value ?? ""; }
        }

        string _ServerDescriptor.ObjectId
        {
            get { return base.ObjectId; }
            set { base.ObjectId = value ?? ""; }
        }

        string _ServerDescriptor.ProgId
        {
            get { return base.ProgId; }
            set { base.ProgId = value ?? ""; }
        }

        string _ServerDescriptor.ServerClass
        {
            get { return ServerClass; }
            // Routes through the checked ServerClass property rather than the base, after mapping
            // null to "".
            set { ServerClass = value ?? ""; }
        }

        Type _ServerDescriptor.GetType()
        {
            // base.GetType() is the non-virtual Object.GetType, so a derived instance reports its
            // own runtime type to COM.
            return base.GetType();
        }

        #endregion

        #region Public constants

        public const string OpcAEScheme = "opcae";
        /// <summary>
        /// The batch scheme has no "opc" prefix, unlike its siblings; Technology still classifies
        /// it as Com.
        /// </summary>
        public const string OpcBatchScheme = "batch";
        public const string OpcDAScheme = "opcda";

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Hda")]
        public const string OpcHdaScheme = "opchda";

        public const string OpcDXScheme = "opcdx";
        /// <summary>
        /// The only OPC-specific scheme that Technology classifies as Xml.
        /// </summary>
        public const string OpcXmlDAScheme = "opc.xmlda";
        /// <summary>
        /// Matches what Technology returns for the default scheme "opcda".
        /// </summary>
        public const OpcTechnologies DefaultTechnology = OpcTechnologies.Com;

        #endregion
    }
}
