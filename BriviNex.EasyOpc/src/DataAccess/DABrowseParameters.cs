using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Xml;



namespace BriviNex.EasyOpc.DataAccess
{
// ================================================================================

/// <summary>Contains filtering conditions for OPC Data Access node browsing.</summary>
/// <seealso cref="DABrowseFilter"/>
[TypeConverter(typeof(ExpandableObjectConverter))]
[Description("Contains filtering conditions for OPC Data Access node browsing.")]
[Guid("662D7CC7-E83C-462E-90B4-6B4351466A5A")]
[ComDefaultInterface(typeof(_DABrowseParameters))]
[ClassInterface(ClassInterfaceType.None)]
[ComVisible(true)]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances(typeof(DABrowseParameters))]
[Instances("BriviNex.EasyOpcClassicFactory.DataAccess.DABrowseParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Designable]
[KnownType(typeof(DABrowseFilter))]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[MembersFrom(typeof(_Parameters))]
[Serializable()]
[CLSCompliant(true)]
public sealed class DABrowseParameters : Parameters, _DABrowseParameters, ICloneable, ISerializable, IXmlSerializable
{

	// Namespace shared by the XML element names in ReadXml and WriteXml. It matches the default
	// data-contract namespace for this CLR namespace, so both serializers agree on element names.
	private const string XmlNs = "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.DataAccess";

	/// <summary>Default value of the <see cref="BrowseFilter"/> property.</summary>
	public const DABrowseFilter DefaultBrowseFilter = DABrowseFilter.All;
	/// <summary>Default value of the <see cref="ElementNameFilter"/> property.</summary>
	public const string DefaultElementNameFilter = "";
	/// <summary>Default value of the <see cref="VendorFilter"/> property.</summary>
	public const string DefaultVendorFilter = "";

	/// <summary>Default value of the <see cref="AccessRightsFilter"/> property.</summary>
	[NotNull]
	public static DAAccessRight DefaultAccessRightsFilter
	{
		// Computed on each access instead of stored as a const, because DAAccessRight is a
		// reference type. "None" means no access-rights filtering.
		get { return DAAccessRights.None; }
	}

	private void ResetAccessRightsFilter()
	{
		// Found by the designer through the Reset<Property> naming pattern. A DefaultValue
		// attribute cannot express this reference-typed default.
		this.AccessRightsFilter = DefaultAccessRightsFilter;
	}

	private bool ShouldSerializeAccessRightsFilter()
	{
		// Found by the designer through the ShouldSerialize<Property> naming pattern. The designer
		// persists the value only when it differs from the default.
		return ( this.AccessRightsFilter != DefaultAccessRightsFilter );
	}

	/// <summary>Default value of the <see cref="DataTypeFilter"/> property.</summary>
    [NotNull]
    public static VarType DefaultDataTypeFilter
	{
        // The Empty data type means no data-type filtering.
        get { return VarTypes.Empty; }
	}

	private void ResetDataTypeFilter()
	{
		// Designer reset hook, used because this default is not a compile-time constant.
		this.DataTypeFilter = DefaultDataTypeFilter;
	}

	private bool ShouldSerializeDataTypeFilter()
	{
		// Designer persistence hook. It returns true only when the filter differs from Empty.
		return ( this.DataTypeFilter != DefaultDataTypeFilter );
	}

	/// <summary>Empty parameters.</summary>
	[NotNull]
	public static DABrowseParameters Empty
	{
		// Returns a new instance on each call, so callers can change the result without affecting
		// other users.
		get { return new DABrowseParameters(); }
	}

	/// <summary>Static equality test.</summary>
	/// <param name="nodeFilter1">The <see cref="DABrowseParameters"/> instance
	/// to perform the equality test on.</param>
	/// <param name="nodeFilter2">The <see cref="DABrowseParameters"/> instance
	/// to compare to.</param>
	/// <returns>
	///   <c>true</c> if both <see cref="DABrowseParameters"/> instances
	/// are equal; otherwise, <c>false</c>.
	/// </returns>
	public static bool operator ==([CanBeNull] DABrowseParameters nodeFilter1,
		[CanBeNull] DABrowseParameters nodeFilter2)
	{
		// This also covers both operands being null, which counts as equal.
		if ( object.ReferenceEquals( nodeFilter1, nodeFilter2 ) )
			return true;
		// Exactly one side is null at this point, so the two cannot be equal. Checking here keeps
		// Equals from being called on a null receiver.
		if ( object.ReferenceEquals( nodeFilter1, null ) || object.ReferenceEquals( nodeFilter2, null ) )
			return false;
		return nodeFilter1.Equals( nodeFilter2 );
	}

	/// <summary>Static inequality test.</summary>
	/// <param name="nodeFilter1">The <see cref="DABrowseParameters"/> instance
	/// to perform the inequality test on.</param>
	/// <param name="nodeFilter2">The <see cref="DABrowseParameters"/> instance
	/// to compare to.</param>
	/// <returns>
	///   <c>true</c> if both <see cref="DABrowseParameters"/> instances
	/// are not equal; otherwise, <c>false</c>.
	/// </returns>
	public static bool operator !=([CanBeNull] DABrowseParameters nodeFilter1,
		[CanBeNull] DABrowseParameters nodeFilter2)
	{
		// Defined through == so that the null handling stays in one place.
		return ! ( nodeFilter1 == nodeFilter2 );
	}

	/// <summary>A filter specifying which subset of nodes will be browsed (branches, leaves, or both).</summary>
	/// <seealso cref="DABrowseFilter"/>
	[Description("Specifies which subset of browse elements to return (branches, leaves, or both).")]
	[ValidValue(DABrowseFilter.All)]
	[ValidValue(DABrowseFilter.Branches)]
	[ValidValue(DABrowseFilter.Flat)]
	[ValidValue(DABrowseFilter.None)]
	[ValidValue(DABrowseFilter.Leaves)]
	[PropertyBehavior(true)]
	[DefaultValue(DABrowseFilter.All)]
	public DABrowseFilter BrowseFilter { get; set; }

	/// <summary>A filter for the element names of returned entries. In the filter string, you can use wildcard characters '*' and '?'.</summary>
	[Description("A wildcard string to filter the returned element names (empty string for no filtering).")]
	[ValidValues(typeof(string))]
	[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	[PropertyBehavior(true)]
	[DefaultValue("")]
	public string ElementNameFilter
	{
		// Never null, because both the setter and the constructors reject null. The empty string
		// means no filtering.
		get { return ( this._elementNameFilter ); }
		set
		{
			Contract.Requires<ArgumentNullException>( value != null );
			// Changing this value changes the hash code. See GetHashCode.
			this._elementNameFilter = value;
		}
	}

	[DebuggerBrowsable( DebuggerBrowsableState.Never )]
	[NotNull]
	private string _elementNameFilter;

	/// <summary>An optional filter, a server specific string, for element names of returned entries. In the filter string, you can use wildcard characters '*' and '?'.</summary>
	[Description("A server specific filter string (empty string for no filtering).")]
	[ValidValues(typeof(string))]
	[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	[PropertyBehavior(true)]
	[DefaultValue("")]
	public string VendorFilter
	{
		get { return ( this._vendorFilter ); }
		set
		{
			Contract.Requires<ArgumentNullException>( value != null );
			this._vendorFilter = value;
		}
	}

	[DebuggerBrowsable( DebuggerBrowsableState.Never )]
	[NotNull]
	private string _vendorFilter;

	/// <summary>A filter for VARTYPEs of returned items.</summary>
	[Description("Specifies to only return nodes of certain data type. Use Empty for no filtering.")]
	[ValidValues("BriviNex.BaseLibFactory.ComInterop.VarTypeInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[PropertyBehavior(true)]
    public VarType DataTypeFilter
	{
		get { return this._dataTypeFilter; }
		set
		{
			Contract.Requires<ArgumentNullException>( value != null );
			// Beyond being non-null, the type must pass the data-type check in DAUtilities.
			Contract.Requires<ArgumentException>( ( value == null ) || DAUtilities.IsValidDataType( value ) );
			this._dataTypeFilter = ( VarType ) value;
		}
	}

    private VarType _dataTypeFilter;

	/// <summary>A filter for access rights of returned nodes.</summary>
	[Description("Specifies to only return nodes with certain access rights. Use None for no filtering.")]
	[ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DAAccessRightInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[PropertyBehavior(true)]
	public DAAccessRight AccessRightsFilter
	{
		get { return ( this._accessRightsFilter ); }
		set
		{
			Contract.Requires<ArgumentNullException>( value != null );
			// None means no access-rights filtering.
			this._accessRightsFilter = value;
		}
	}

	private DAAccessRight _accessRightsFilter;

	/// <overloads>Initializes a new instance of the <see cref="DABrowseParameters"/> class.</overloads>
	/// <summary>Initializes a new instance of the <see cref="DABrowseParameters"/> class.</summary>
	public DABrowseParameters() :
		this(
			DABrowseFilter.All,
			"",
			"",
			DefaultDataTypeFilter,
			DefaultAccessRightsFilter )
	{
	}

	/// <summary>Initializes a new instance of the <see cref="DABrowseParameters"/> class.</summary>
	/// <param name="browseFilter">A <see cref="DABrowseFilter"/> to specify which subset of nodes will be browsed (branches, leaves, or both).</param>
	/// <param name="elementNameFilter">String to specify filter expression for element names.</param>
	/// <param name="vendorFilter">String to specify an optional filter, a server specific string, for element names.</param>
	/// <param name="dataTypeFilter">A <see cref="VarType"/> specifying data type of returned items.</param>
	/// <param name="accessRightsFilter">A <see cref="DAAccessRight"/> specifying access rights of returned items.</param>
	public DABrowseParameters(DABrowseFilter browseFilter, [NotNull] string elementNameFilter,
		[NotNull] string vendorFilter, [NotNull] VarType dataTypeFilter, [NotNull] DAAccessRight accessRightsFilter)
	{
		// Null strings are rejected. Callers wanting no filtering pass the empty string.
		Contract.Requires<ArgumentNullException>( elementNameFilter != null );
		Contract.Requires<ArgumentNullException>( vendorFilter != null );
		Contract.Requires<ArgumentNullException>( dataTypeFilter != null );
		// The data type must be one that DAUtilities.IsValidDataType accepts. Otherwise the
		// constructor throws ArgumentOutOfRangeException.
		Contract.Requires<ArgumentOutOfRangeException>( DAUtilities.IsValidDataType( dataTypeFilter ) );
		Contract.Requires( DAUtilities.IsValidDataType( dataTypeFilter ) );
		Contract.Requires<ArgumentNullException>( accessRightsFilter != null );

		// The data-type and access-rights values go through their setters, so their contracts run
		// again here.
		this.BrowseFilter = browseFilter;
		this._elementNameFilter = elementNameFilter;
		this._vendorFilter = vendorFilter;
		this.DataTypeFilter = dataTypeFilter;
		this.AccessRightsFilter = accessRightsFilter;
	}

	/// <summary>Initializes a new instance of the <see cref="DABrowseParameters"/> class.</summary>
	/// <param name="browseFilter">A <see cref="DABrowseFilter"/> to specify which subset of nodes will be browsed (branches, leaves, or both).</param>
	public DABrowseParameters(DABrowseFilter browseFilter) :
		this(
			browseFilter,
			"",
			"",
			DefaultDataTypeFilter,
			DefaultAccessRightsFilter )
	{
	}

	/// <summary>Initializes a new instance of the <see cref="DABrowseParameters"/> class.</summary>
	/// <param name="browseFilter">A <see cref="DABrowseFilter"/> to specify which subset of nodes will be browsed (branches, leaves, or both).</param>
	/// <param name="elementNameFilter">String to specify filter expression for element names.</param>
	/// <param name="vendorFilter">String to specify an optional filter, a server specific string, for element names.</param>
	public DABrowseParameters(DABrowseFilter browseFilter, [NotNull] string elementNameFilter, [NotNull] string vendorFilter) :
		this(
			browseFilter,
			elementNameFilter,
			vendorFilter,
			DefaultDataTypeFilter,
			DefaultAccessRightsFilter )
	{
	}

	// Deserialization constructor, used by the runtime for binary serialization. The key names
	// must match the ones written in GetObjectData. The string fields are assigned directly, while
	// the other values go through their setters, so their contracts still run.
	private DABrowseParameters([NotNull] SerializationInfo info, StreamingContext context)
	{
		// BrowseFilter is a value type, so it is read without the not-null check used for the
		// other entries.
		this.BrowseFilter = info.GetObject<DABrowseFilter>( "BrowseFilter" );
		this._elementNameFilter = info.GetStringNotNull( "ElementNameFilter" );
		this._vendorFilter = info.GetStringNotNull( "VendorFilter" );
		this.DataTypeFilter = info.GetObjectNotNull<VarType>( "DataTypeFilter" );
		this.AccessRightsFilter = info.GetObjectNotNull<DAAccessRight>( "AccessRightsFilter" );
	}


	/// <summary>Returns <c>true</c> if the specified object has exactly the same values as the current object.</summary>
	/// <remarks>The object specified by <paramref name="obj"/> must be of exact type <see cref="DABrowseParameters"/>,
	/// or <c>false</c> is returned.</remarks>
	/// <param name="obj">The object to compare to.</param>
	/// <returns>True if the specified object has exactly the same values as the current object.</returns>
	public override bool Equals(object obj)
	{
		// An exact type match is required, so a derived instance never equals a base one. This
		// keeps Equals symmetric.
		if ( ( obj == null ) || this.GetType() != obj.GetType() )
			return false;
		// This cast cannot fail, because the type check above passed.
		DABrowseParameters p = (DABrowseParameters) obj;
		return (
			( p.BrowseFilter == this.BrowseFilter ) &&
			( p.ElementNameFilter == this.ElementNameFilter ) &&
			( p.VendorFilter == this.VendorFilter ) &&
			( p.DataTypeFilter == this.DataTypeFilter ) &&
			( p.AccessRightsFilter == this.AccessRightsFilter )
			);
	}

	/// <summary>Returns hash code for this instance.</summary>
	/// <returns>Hash code for this instance.</returns>
	public override int GetHashCode()
	{
		// Combines the same five members that Equals compares, so equal instances always hash
		// alike. The fields are settable, so an instance used as a dictionary key must not be
		// changed while it is stored.
		return (
			this.BrowseFilter.GetHashCode() ^
			this.ElementNameFilter.GetHashCode() ^
			this.VendorFilter.GetHashCode() ^
			this.DataTypeFilter.GetHashCode() ^
			this.AccessRightsFilter.GetHashCode()
			);
	}

	/// <summary>Returns clone of this instance.</summary>
	/// <returns>A copy of this instance.</returns>
	[NotNull]
	public object Clone()
	{
		// Goes through the full constructor, so a clone passes the same argument checks as a new
		// instance. The filters are passed by reference, not copied.
		return (new DABrowseParameters(
			this.BrowseFilter,
			this.ElementNameFilter,
			this.VendorFilter,
			this.DataTypeFilter,
			this.AccessRightsFilter
			));
	}

	// COM clients cannot call ToString directly, so it is exposed through this property.
	string _DABrowseParameters.DisplayString { get { return this.ToString(); } }

	string _DABrowseParameters.StandardName
	{
		// Forwards to the base class's COM interface implementation, so the COM and .NET views
		// share one value.
		get { return ((_Parameters)this).StandardName; }
		set { ((_Parameters)this).StandardName = value; }
	}

	string _DABrowseParameters.ElementNameFilter
	{
		get { return this.ElementNameFilter; }
		// COM callers may pass a null string. Null is turned into the empty "no filtering" value
		// instead of hitting the non-null precondition.
		set { this.ElementNameFilter = ( value ?? "" ); }
	}

	string _DABrowseParameters.VendorFilter
	{
		get { return this.VendorFilter; }
		// Null from COM is mapped to the empty string here too, for the same reason as
		// ElementNameFilter.
		set { this.VendorFilter = ( value ?? "" ); }
	}

	#region ISerializable Members

	[SecurityCritical]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
	public void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
	{
		// Every key written below is read back by name in the private deserialization constructor.
		// Renaming a key breaks existing serialized data.
		Contract.Requires( info != null );

		info.AddValue( "BrowseFilter", this.BrowseFilter );
		info.AddValue( "ElementNameFilter", this.ElementNameFilter );
		info.AddValue( "VendorFilter", this.VendorFilter );
		info.AddValue( "DataTypeFilter", this.DataTypeFilter );
		info.AddValue( "AccessRightsFilter", this.AccessRightsFilter );
	}

	#endregion

	#region IXmlSerializable Members

	// IXmlSerializable requires null here. The schema is not described by this method.
	public XmlSchema GetSchema()
	{
		// Must return null
		return (null);
	}

	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
	public void ReadXml(XmlReader reader)
	{
		// Skips whitespace and declarations so that ReadStartElement lands on the wrapper element.
		reader.MoveToContent();
		// Consumes the wrapper element. The children must then appear in exactly the order
		// WriteXml emits them, because each read expects a specific element name.
		reader.ReadStartElement();

		this.BrowseFilter = reader.ReadElementContentAsEnum<DABrowseFilter>( "BrowseFilter", XmlNs );
		// A null result is coalesced to the empty string, so the non-null precondition on the
		// setter is not hit.
		this.ElementNameFilter = ( reader.ReadElementContentAsString( "ElementNameFilter", XmlNs ) ?? "" );
		this.VendorFilter = ( reader.ReadElementContentAsString( "VendorFilter", XmlNs ) ?? "" );
		this.DataTypeFilter = reader.DeserializeNotNull<VarType>( "DataTypeFilter", XmlNs );
		this.AccessRightsFilter = reader.DeserializeNotNull<DAAccessRight>( "AccessRightsFilter", XmlNs );

		// Consumes the wrapper's end tag, leaving the reader after this object as the
		// XmlSerializer expects.
		reader.ReadEndElement();
	}

	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
	public void WriteXml(XmlWriter writer)
	{
		// WriteXml emits only the child elements; the caller writes the wrapper. The order here
		// must match ReadXml.
		writer.WriteElementStringAsEnum( "BrowseFilter", XmlNs, this.BrowseFilter );
		writer.WriteElementString( "ElementNameFilter", XmlNs, this.ElementNameFilter );
		writer.WriteElementString( "VendorFilter", XmlNs, this.VendorFilter );
		writer.Serialize( "DataTypeFilter", XmlNs, this.DataTypeFilter );
		writer.Serialize( "AccessRightsFilter", XmlNs, this.AccessRightsFilter );
	}

	#endregion

    // Gives COM clients access to the runtime type. It calls base.GetType to reach the object's
    // real GetType instead of this interface member.
    Type _DABrowseParameters.GetType()
    {
        return (base.GetType());
    }
}

// ================================================================================

} // namespace BriviNex.EasyOpc.DataAccess
