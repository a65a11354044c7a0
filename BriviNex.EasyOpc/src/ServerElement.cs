namespace BriviNex.EasyOpc
{
#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using JetBrains.Annotations;

using Annotations = BriviNex.BaseLib.Annotations;
using Testing = BriviNex.BaseLib.Testing;

using System.ComponentModel;

using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Xml;

#endregion

/// <summary>
/// Contains information gathered about an OPC server.
/// </summary>
[Serializable]
#if RELEASE
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_ServerElement))]
[ComVisible(true)]
[Guid("A1CE98D7-BA96-4572-9E44-BC2655161D14")]
#endif
[CLSCompliant(true)]
[Description("Contains information gathered about an OPC server.")]
[KnownType(typeof(OpcTechnologies))]
[KnownType(typeof(ServerCategories))]
[Annotations.Designable]
[Facet("BriviNex.EasyOpc.Forms.ServerElementContent, BriviNex.EasyOpcClassicForms, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
    typeof(BriviNex.BaseLib.IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
[Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.InstancesAttribute("BriviNex.EasyOpcClassicFactory.ServerElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof(ExpandableObjectConverter))]
#if RELEASE
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
#endif
public sealed class ServerElement: _ServerElement, ISerializable, IXmlSerializable
{
    #region Constants

    /// <summary>
    ///   Default value for the <see cref="Clsid" /> property.
    /// </summary>
    public static readonly Guid DefaultClsid = Guid.Empty;

    /// <summary>
    ///   Default value for the <see cref="ClsidString" /> property.
    /// </summary>
    public const string DefaultClsidString = "";

    /// <summary>
    ///   Default value for the <see cref="Description" /> property.
    /// </summary>
    public const string DefaultDescription = "";

    /// <summary>
    ///   Default value for the <see cref="Location" /> property.
    /// </summary>
    public const string DefaultLocation = "";

    /// <summary>
    ///   Default value for the <see cref="ProgId" /> property.
    /// </summary>
    public const string DefaultProgId = "";

    /// <summary>
    ///   Default value for the <see cref="Technology" /> property.
    /// </summary>
    public const OpcTechnologies DefaultTechnology = OpcTechnologies.None;

    /// <summary>
    ///   Default value for the <see cref="UrlString" /> property.
    /// </summary>
    public const string DefaultUrlString = "";

    /// <summary>
    ///   Default value for the <see cref="Vendor" /> property.
    /// </summary>
    public const string DefaultVendor = "";

    /// <summary>
    ///   Default value for the <see cref="VersionIndependentProgId" /> property.
    /// </summary>
    public const string DefaultVersionIndependentProgId = "";

    #endregion

    #region Private Fields

    private const string XmlNs = "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc";

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _clsidString;

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _description;

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _location;

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _progId;

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ServerCategories _serverCategories;

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _urlString;

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _vendor;

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _versionIndependentProgId;

    #endregion

    #region Constructors and destructors

    /// <summary>
    ///   Initializes a new instance of the ServerElement class with default values of properties.
    /// </summary>
    public ServerElement()
        : this(DefaultTechnology, DefaultUrlString, DefaultLocation, DefaultClsid, DefaultClsidString, DefaultProgId,
            DefaultVersionIndependentProgId, DefaultDescription, DefaultVendor, DefaultServerCategories)
    {
    }

    /// <summary>
    ///   Initializes a new instance of the ServerElement class with the specified values of properties.
    /// </summary>
    /// <param name="technology">OPC technology implemented by the server.</param>
    /// <param name="urlString">URL string of the OPC server.</param>
    /// <param name="location">OPC server's location.</param>
    /// <param name="clsid">CLSID of the server.</param>
    /// <param name="clsidString">String representation of the CLSID of the server.</param>
    /// <param name="progId">Current programmatic name of the server.</param>
    /// <param name="versionIndependentProgId">Version independent programmatic name of the server.</param>
    /// <param name="description">Description of the server.</param>
    /// <param name="vendor">Name of the server vendor.</param>
    /// <param name="serverCategories">Information about OPC server claimed categories.</param>
    [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "1#")]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
    public ServerElement(
        OpcTechnologies technology,
        [NotNull] string urlString,
        [NotNull] string location,
        Guid clsid,
        [NotNull] string clsidString,
        [NotNull] string progId,
        [NotNull] string versionIndependentProgId,
        [NotNull] string description,
        [NotNull] string vendor,
        [NotNull] ServerCategories serverCategories)
    {
        Contract.Requires<ArgumentNullException>(urlString != null, "urlString");
        Contract.Requires<ArgumentNullException>(location != null, "location");
        Contract.Requires<ArgumentNullException>(clsidString != null, "clsidString");
        Contract.Requires<ArgumentNullException>(progId != null, "progId");
        Contract.Requires<ArgumentNullException>(versionIndependentProgId != null, "versionIndependentProgId");
        Contract.Requires<ArgumentNullException>(description != null, "description");
        Contract.Requires<ArgumentNullException>(vendor != null, "vendor");
        Contract.Requires<ArgumentNullException>(serverCategories != null, "serverCategories");

        Technology = technology;
        UrlString = urlString;
        Location = location;
        Clsid = clsid;
        ClsidString = clsidString;
        ProgId = progId;
        VersionIndependentProgId = versionIndependentProgId;
        Description = description;
        Vendor = vendor;
        ServerCategories = serverCategories;
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="serverElement">The server element to copy.</param>
    public ServerElement([NotNull] ServerElement serverElement)
        : this(serverElement.Technology, serverElement.UrlString, serverElement.Location, serverElement.Clsid,
            serverElement.ClsidString, serverElement.ProgId, serverElement.VersionIndependentProgId,
            serverElement.Description, serverElement.Vendor, serverElement.ServerCategories)
    {
    }

    /// <summary>
    ///   Initializes a new instance of the ServerElement class from serialized data.
    /// </summary>
    /// <param name="info">Serialization information.</param>
    /// <param name="context">Serialization context.</param>
    private ServerElement([NotNull] SerializationInfo info, StreamingContext context)
        : this()
    {
        Technology = info.GetValue("Technology", typeof(OpcTechnologies)) as OpcTechnologies? ?? OpcTechnologies.None;
        UrlString = info.GetStringNotNull("UrlString");
        Location = info.GetStringNotNull("Location");
        Clsid = info.GetObject<Guid>("Clsid");
        ClsidString = info.GetStringNotNull("ClsidString");
        ProgId = info.GetStringNotNull("ProgId");
        Description = info.GetStringNotNull("Description");
        Vendor = info.GetStringNotNull("Vendor");
        ServerCategories = info.GetObjectNotNull<ServerCategories>("ServerCategories");
        VersionIndependentProgId = info.GetStringNotNull("VersionIndependentProgId");
    }

    #endregion

    #region Public Static Properties

    /// <summary>
    ///   Gets the default value for the <see cref="ServerCategories" /> property.
    /// </summary>
    [NotNull]
    public static ServerCategories DefaultServerCategories
    {
        get { return BriviNex.EasyOpc.ServerCategories.Empty; }
    }

    #endregion

    #region Public Static Operators

    /// <summary>
    ///   Equality operator.
    /// </summary>
    /// <param name="serverElement1">First element (or null).</param>
    /// <param name="serverElement2">Second element (or null).</param>
    /// <returns>Whether the servers are equal.</returns>
    public static bool operator ==([CanBeNull] ServerElement serverElement1, [CanBeNull] ServerElement serverElement2)
    {
        if (ReferenceEquals(serverElement1, serverElement2))
            return true;

        if (ReferenceEquals(serverElement1, null) || ReferenceEquals(serverElement2, null))
            return false;

        return serverElement1.Equals(serverElement2);
    }

    /// <summary>
    ///   "Not equal" operator.
    /// </summary>
    /// <param name="serverElement1">First element (or null).</param>
    /// <param name="serverElement2">Second element (or null).</param>
    /// <returns>Whether the servers are not equal.</returns>
    public static bool operator !=([CanBeNull] ServerElement serverElement1, [CanBeNull] ServerElement serverElement2)
    {
        return (!(serverElement1 == serverElement2));
    }

    /// <summary>
    ///   Implicit cast from a <see cref="ServerElement" /> to a string (of the <see cref="UrlString" /> property).
    /// </summary>
    /// <param name="serverElement">Instance to cast from.</param>
    /// <returns>string - Cast result.</returns>
    [CanBeNull]
    public static implicit operator String([CanBeNull] ServerElement serverElement)
    {
        if (serverElement == null)
            return null;

        return serverElement.UrlString;
    }

    #endregion

    #region Private Static Methods

    [NotNull]
    private static String MakeUrlString(
        [NotNull] string scheme, [NotNull] string location, [NotNull] string progId, Guid clsid)
    {
        var urlItems = new List<string>();
        if (!String.IsNullOrEmpty(progId))
            urlItems.Add(progId);
        urlItems.Add(clsid.ToString("B"));
        string urlPath = String.Join("/", urlItems);

        string urlString = new UriBuilder(scheme, location, -1, urlPath).ToString();
        return urlString;
    }

    #endregion

    #region Public Properties

    /// <summary>
    ///   OPC server's class identifier (CLSID).
    /// </summary>
    [Testing.PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [Description("OPC server's class identifier (CLSID).")]
    [DefaultValue(typeof(Guid), "{00000000-0000-0000-0000-000000000000}")]
    public Guid Clsid { get; set; }

    /// <summary>
    ///   Contains the CLSID string of the server.
    /// </summary>
    /// <value>CLSID string of the server, for example "{F8582CF2-88FB-11d0-B850-00C0F0104305}".</value>
    /// <exception cref="ArgumentNullException">
    ///   <para>The <paramref name="value" /> argument is null.</para>
    /// </exception>
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [Testing.PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [Description("Contains the CLSID string of the server.")]
    [DefaultValue("")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [NotNull]
    public string ClsidString
    {
        get { return _clsidString; }
        set
        {
            Contract.Requires<ArgumentNullException>(value != null, "value");

            _clsidString = value;
        }
    }

    /// <summary>
    ///   User readable description of an OPC server.
    /// </summary>
    [Testing.ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.PropertyBehavior(true)]
    [Testing.ValidValues(typeof(string))]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [Testing.ValidValue("")]
    [Testing.ValidValue("Acme OPC Server")]
    [Description("User readable name for the OPC server.")]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    [NotNull]
    public string Description
    {
        get { return _description; }
        set
        {
            Contract.Requires<ArgumentNullException>(value != null, "value");

            _description = value;
        }
    }

    /// <summary>
    ///   Determines the OPC server's location.
    /// </summary>
    [Testing.ValidValue("192.168.1.1")]
    [Testing.ValidValue("acomputer.acme.example")]
    [Testing.ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.ValidValue("ACOMPUTER")]
    [Testing.ValidValue("")]
    [Description("The server's location.")]
    [Testing.ValidValues(typeof(string))]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [Testing.PropertyBehavior(true)]
    [DefaultValue("")]
    [NotNull]
    public string Location
    {
        get { return _location; }
        set
        {
            Contract.Requires<ArgumentNullException>(value != null, "value");

            _location = value;
        }
    }

    /// <summary>
    ///   A string value indicating the programmatic identifier (ProgID) of the OPC server.
    /// </summary>
    /// <value>A string value indicating the programmatic identifier (ProgID) of the OPC server.</value>
    /// <exception cref="ArgumentNullException">
    ///   <para>The <paramref name="value" /> argument is null.</para>
    /// </exception>
    [Testing.ValidValue("Acme.OpcServer.1")]
    [Testing.ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
    [Description("A string value indicating the programmatic identifier (ProgID) of the OPC server.")]
    [Testing.ValidValues(typeof(string))]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [Testing.PropertyBehavior(true)]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    [NotNull]
    public string ProgId
    {
        get { return _progId; }
        set
        {
            Contract.Requires<ArgumentNullException>(value != null, "value");

            _progId = value;
        }
    }

    /// <summary>
    ///   Information about which specifications the OPC server claims to support.
    /// </summary>
    [Testing.ValidValues("BriviNex.EasyOpcClassicFactory.ServerCategoriesInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.ValidValues(typeof(ServerCategories))]
    [Testing.PropertyBehavior(true)]
    [Description("Information about which specifications the OPC server claims to support.")]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
#if RELEASE
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
#endif
    public ServerCategories ServerCategories
    {
        get { return _serverCategories; }
        set
        {
            Contract.Requires<ArgumentNullException>(value != null, "value");

            _serverCategories = value;
        }
    }

    /// <summary>
    ///   A string usable for identification of the OPC server when passed to other methods.
    /// </summary>
    /// <value>
    ///   <para>String identification of the OPC server, based on ProgID if available.</para>
    ///   <para>Typically the same string as the <see cref="ProgId" /> property.</para>
    /// </value>
    [XmlIgnore]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [Description("A string usable for identification of the OPC server when passed to other methods.")]
    [RefreshProperties(RefreshProperties.All)]
    [DefaultValue("")]
    public string ServerClass
    {
        get
        {
            if (ProgId.Length != 0)
                return ProgId;

            if (VersionIndependentProgId.Length != 0)
                return VersionIndependentProgId;

            // Finally, the CLSID
            return Clsid.ToString("B");
        }
    }

    /// <summary>
    ///   Determines the OPC technology used.
    /// </summary>
    /// <value>Kind of OPC technology used by the OPC server: Data Access(DA) or XML.</value>
    [Testing.ValidValue(OpcTechnologies.Com)]
    [Testing.ValidValue(OpcTechnologies.Xml)]
    [Testing.PropertyBehavior(true)]
    [Description("Determines the OPC technology used.")]
    [DefaultValue(OpcTechnologies.None)]
    public OpcTechnologies Technology { get; set; }

    /// <summary>
    ///   Determines the URL string of the OPC server.
    /// </summary>
    [Testing.ValidValue("http://acme.example/opcserver")]
    [Testing.ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Description("A URL string of the server.")]
    [Testing.ValidValues(typeof(string))]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [Testing.PropertyBehavior(true)]
    [DefaultValue("")]
#if RELEASE
    [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
#endif
    [NotNull]
    public string UrlString
    {
        get { return _urlString; }
        set
        {
            Contract.Requires<ArgumentNullException>(value != null, "value");

            _urlString = value;
        }
    }

    /// <summary>
    ///   Determines the vendor name.
    /// </summary>
    /// <value>Name of the OPC server vendor (can be empty).</value>
    [Testing.ValidValues(typeof(string))]
    [Testing.ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [Testing.PropertyBehavior(true)]
    [Description("Vendor name.")]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    [NotNull]
    public string Vendor
    {
        get { return _vendor; }
        set
        {
            Contract.Requires<ArgumentNullException>(value != null, "value");

            _vendor = value;
        }
    }

    /// <summary>
    ///   A string value indicating the version-independent programmatic identifier (ProgID) of the OPC server.
    /// </summary>
    /// <value>A string value indicating the version-independent programmatic identifier (ProgID) of the OPC server.</value>
    /// <exception cref="ArgumentNullException">
    ///   <para>The <paramref name="value" /> argument is null.</para>
    /// </exception>
    [Testing.ValidValues(typeof(string))]
    [Testing.ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Description(
        "Version-independent programmatic identifier of the OPC server application."
        )]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [Testing.PropertyBehavior(true)]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    [Testing.ValidValue("Acme.OpcServer")]
    [NotNull]
    public string VersionIndependentProgId
    {
        get { return _versionIndependentProgId; }
        set
        {
            Contract.Requires<ArgumentNullException>(value != null, "value");

            _versionIndependentProgId = value;
        }
    }

    #endregion

    #region Public Methods

    /// <summary>
    ///   Determines whether the specified <see cref="ServerElement" /> is equal to the current
    ///   <see cref="ServerElement" />.
    /// </summary>
    /// <param name="obj">Instance of the type <see cref="ServerElement" /> to compare with.</param>
    /// <returns>
    ///   True if servers are equal, otherwise false.
    /// </returns>
    public override bool Equals(object obj)
    {
        if (obj == null || GetType() != obj.GetType())
            return false;

        var rhs = (ServerElement) obj;
        return (rhs.Technology == Technology) && (rhs.UrlString == UrlString) && (rhs.Location == Location) &&
            (rhs.Clsid == Clsid) && (rhs.ClsidString == ClsidString) && (rhs.ProgId == ProgId) &&
            (rhs.VersionIndependentProgId == VersionIndependentProgId) && (rhs.Description == Description) &&
            (rhs.Vendor == Vendor) && (rhs.ServerCategories == ServerCategories);
    }

    /// <summary>
    ///   Serves as hash function for fast lookup in Dictionaries.
    /// </summary>
    /// <returns>
    ///   A hash code for the current <see cref="ServerElement" />.
    /// </returns>
    public override int GetHashCode()
    {
        Debug.Assert(UrlString != null);
        return UrlString.GetHashCode();
    }

    /// <summary>
    ///   Returns a string that represents the current <see cref="ServerElement" />.
    /// </summary>
    /// <returns>
    ///   A string that represents the current <see cref="ServerElement" />.
    /// </returns>
    [JetBrains.Annotations.NotNull]
    public override string ToString()
    {
        return UrlString;
    }

    #endregion

    #region Interface ISerializable Implementation

    /// <summary>
    ///   Serializes the <see cref="ServerElement" /> to serialization information.
    /// </summary>
    /// <param name="info">Serialization information.</param>
    /// <param name="context">Serialization context.</param>
#if RELEASE
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
#endif
    [SecurityCritical]
    public void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        Contract.Requires(info != null);

        info.AddValue("Technology", Technology);
        info.AddValue("UrlString", UrlString);
        info.AddValue("Location", Location);
        info.AddValue("Clsid", Clsid);
        info.AddValue("ClsidString", ClsidString);
        info.AddValue("ProgId", ProgId);
        info.AddValue("Description", Description);
        info.AddValue("Vendor", Vendor);
        info.AddValue("ServerCategories", ServerCategories);
        info.AddValue("VersionIndependentProgId", VersionIndependentProgId);
    }

    #endregion

    #region Interface IXmlSerializable

    /// <summary>
    ///  Implemented per the <see cref="IXmlSerializable" /> interface.
    /// </summary>
    /// <returns>Schema information.</returns>
    public XmlSchema GetSchema()
    {
        return null;
    }

    /// <summary>
    ///   Implemented per the <see cref="IXmlSerializable" /> interface.
    /// </summary>
    /// <param name="reader">Source of serialized data.</param>
#if RELEASE
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
#endif
    public void ReadXml(XmlReader reader)
    {
        reader.MoveToContent();
        reader.ReadStartElement();

        Technology = reader.ReadElementContentAsEnum<OpcTechnologies>("Technology", XmlNs);
        UrlString = reader.ReadElementContentAsString("UrlString", XmlNs) ?? "";
        Location = reader.ReadElementContentAsString("Location", XmlNs) ?? "";
        Clsid = reader.ReadElementContentAsGuid("Clsid", XmlNs);
        ClsidString = reader.ReadElementContentAsString("ClsidString", XmlNs) ?? "";
        ProgId = reader.ReadElementContentAsString("ProgId", XmlNs) ?? "";
        Description = reader.ReadElementContentAsString("Description", XmlNs) ?? "";
        Vendor = reader.ReadElementContentAsString("Vendor", XmlNs) ?? "";
        ServerCategories = reader.DeserializeNotNull<ServerCategories>("ServerCategories", XmlNs);
        VersionIndependentProgId = reader.ReadElementContentAsString("VersionIndependentProgId", XmlNs) ?? "";

        reader.ReadEndElement();
    }

    /// <summary>
    ///   Implemented per the <see cref="IXmlSerializable" /> interface.
    /// </summary>
    /// <param name="writer">Target for serialized data.</param>
#if RELEASE
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
#endif
    public void WriteXml(XmlWriter writer)
    {
        writer.WriteElementStringAsEnum("Technology", XmlNs, Technology);
        writer.WriteElementString("UrlString", XmlNs, UrlString);
        writer.WriteElementString("Location", XmlNs, Location);
        writer.WriteElementStringAsGuid("Clsid", XmlNs, Clsid);
        writer.WriteElementString("ClsidString", XmlNs, ClsidString);
        writer.WriteElementString("ProgId", XmlNs, ProgId);
        writer.WriteElementString("Description", XmlNs, Description);
        writer.WriteElementString("Vendor", XmlNs, Vendor);
        writer.Serialize("ServerCategories", XmlNs, ServerCategories);
        writer.WriteElementString("VersionIndependentProgId", XmlNs, VersionIndependentProgId);
    }

    #endregion

    #region ServerElement Interface Implementation

    string _ServerElement.DisplayString
    {
        get { return ToString(); }
    }

    string _ServerElement.ClsidString
    {
        get { return ClsidString; }
        set { ClsidString = value ?? ""; }
    }

    string _ServerElement.Description
    {
        get { return Description; }
        set { Description = value ?? ""; }
    }

    string _ServerElement.Location
    {
        get { return Location; }
        set { Location = value ?? ""; }
    }

    string _ServerElement.ProgId
    {
        get { return ProgId; }
        set { ProgId = value ?? ""; }
    }

    string _ServerElement.UrlString
    {
        get { return UrlString; }
        set { UrlString = value ?? ""; }
    }

    string _ServerElement.Vendor
    {
        get { return Vendor; }
        set { Vendor = value ?? ""; }
    }

    string _ServerElement.VersionIndependentProgId
    {
        get { return VersionIndependentProgId; }
        set { VersionIndependentProgId = value ?? ""; }
    }

#endregion


    private void ResetServerCategories()
    {
        ServerCategories = DefaultServerCategories;
    }

    private bool ShouldSerializeServerCategories()
    {
        return ServerCategories != DefaultServerCategories;
    }

    Type _ServerElement.GetType()
    {
        return GetType();
    }
}
}
