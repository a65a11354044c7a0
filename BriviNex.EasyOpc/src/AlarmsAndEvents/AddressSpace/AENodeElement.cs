using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Testing;
using ObjectModel = System.Collections.ObjectModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
	// ==========================

	/// <summary>
	/// Contains information gathered about an OPC node (area or source in OPC event server's area space).
	/// </summary>
	/// <seealso cref="BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace._AENodeElement"/>
	[Serializable]
	[Description("Contains information gathered about an OPC node (area or source in OPC event server's area space).")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[ComDefaultInterface(typeof(_AENodeElement))]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	[BriviNex.BaseLib.Annotations.Designable]
	[Guid("2FC5F0C9-31B0-47FD-A75B-A06DF93F3327")]
	[Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AENodeElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances(typeof(AENodeElement))]
	[CLSCompliant(true)]
	[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
	public sealed class AENodeElement : NodeElement, _AENodeElement
	{
		// Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <remarks>
		/// <para>
		/// This constructor exists primarily because of
		/// the <see cref="System.Runtime.Serialization.ISerializable"/> interface
		/// (deserialization) and COM interoperability. Do not use in
		/// other contexts.
		/// </para>
		/// </remarks>
		public AENodeElement()
			: this(name: "", browsePath: null, qualifiedName: "", isArea: false, isSource: false, hasChildren: false)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <remarks>
		/// All properties are set by the constructor parameters.
		/// </remarks>
		public AENodeElement([NotNull] string name, [CanBeNull] BrowsePath browsePath,
			[CanBeNull] string qualifiedName, bool isArea, bool isSource, bool hasChildren)
			: base(name, browsePath, null, qualifiedName,
				isArea, isSource, hasChildren)
		{
			// The check runs after the base constructor has already received the name, so a null
			// name reaches the base before this contract rejects it.
			Contract.Requires<ArgumentNullException>(name != null, "name");
		}

		/// <summary>
		/// Copy constructor; the browse path is copied too.
		/// </summary>
		/// <param name="nodeElement">Instance to create a copy of.</param>
		public AENodeElement([NotNull] AENodeElement nodeElement)
			: base(nodeElement.Name, nodeElement.BrowsePath?.Clone(), nodeElement.NodePath, nodeElement.NodeId,
				nodeElement.IsBranch, nodeElement.IsLeaf, nodeElement.HasChildren)
		{
		}


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="info">The SerializationInfo object containing the data.</param>
		/// <param name="context">The source this operation.</param>
		private AENodeElement([NotNull] System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// The constant DefaultIsArea.
		/// </summary>
		public const bool DefaultIsArea = false;

		/// <summary>
		/// The constant DefaultIsBranch.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public const bool DefaultIsBranch = false;

		/// <summary>
		/// The constant DefaultIsLeaf.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public const bool DefaultIsLeaf = false;

		/// <summary>
		/// The constant DefaultIsSource.
		/// </summary>
		public const bool DefaultIsSource = false;

		/// <summary>
		/// The constant DefaultNodeId.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public new const string DefaultNodeId = null;

		/// <summary>
		/// The constant DefaultQualifiedName.
		/// </summary>
		public const string DefaultQualifiedName = "";


		// ==========================

		/// <summary>
		/// Root element of the object.
		/// </summary>
		[NotNull]
		public static AENodeElement Root
		{
			// Each read builds a new instance, so callers may mutate the returned root without
			// affecting later reads, and two reads are equal by value but never the same
			// reference.
			get
			{
				AENodeElement result = new AENodeElement();
				result.QualifiedName = "";
				// The root is the only node built here with the root browse path; it is marked as
				// an area with children so browsing starts by expanding it.
				result.BrowsePath = BrowsePath.Root;
				result.HasChildren = true;
				result.IsArea = true;
				return result;
			}
		}

		// ==========================

		/// <summary>
		/// Checks for equality of the two nodes.
		/// </summary>
		/// <param name="nodeElement1">The node element 1.</param>
		/// <param name="nodeElement2">The node element 2.</param>
		/// <returns>True if both objects are equal, false otherwise.</returns>
		public static bool operator ==([CanBeNull] AENodeElement nodeElement1, [CanBeNull] AENodeElement nodeElement2)
		{
			// If both are null, or both are same instance, return true.
			if (ReferenceEquals(nodeElement1, nodeElement2))
				return true;

			// If one is null, but not both, return false.
			if (ReferenceEquals(nodeElement1, null) || ReferenceEquals(nodeElement2, null))
				return false;

			// Otherwise, do the default comparison implemented for this class.
			return nodeElement1.Equals(nodeElement2);
		}

		/// <summary>
		/// Checks for inequality of the two nodes.
		/// </summary>
		/// <param name="nodeElement1">The node element 1.</param>
		/// <param name="nodeElement2">The node element 2.</param>
		/// <returns>True if both objects are not equal, false otherwise.</returns>
		public static bool operator !=([CanBeNull] AENodeElement nodeElement1, [CanBeNull] AENodeElement nodeElement2)
		{
			// Defined through the equality operator so the null and reference rules stay in one
			// place.
			return !(nodeElement1 == nodeElement2);
		}

		/// <summary>
		/// Hides the base static method so callers get a sequence typed as this class rather than
		/// the base node type.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
		public new static IEnumerable<AENodeElement> MakePathElements([NotNull] IEnumerable<string> browseNames)
		{
			Contract.Requires<ArgumentNullException>(browseNames != null, "browseNames");

			// The generic base helper builds one element per browse name, in the order given.
			IEnumerable<AENodeElement> result = NodeElement.MakePathElements<AENodeElement>(browseNames);
			return result;
		}
		/// <summary>
		/// IsArea and IsSource are alternative names for IsBranch and IsLeaf; all four read and
		/// write the same base flags, and only the two alarms-and-events names are shown in
		/// designers.
		/// </summary>
		[XmlIgnore]
		[ValidValue(false)]
		[ValidValue(true)]
		[Category("Classification")]
		[DefaultValue(false)]
		[Description("The node is an event area (a \"folder\" the can contain other nodes).")]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		public bool IsArea
		{
			// Goes through the hiding IsBranch property, which forwards to the base, so any change
			// there also affects IsArea.
			get { return IsBranch; }
			set { IsBranch = value; }
		}

		/// <summary>
		/// The node is a branch (an event area).
		/// </summary>
		[ValidValue(true)]
		[XmlIgnore]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValue(false)]
		public new bool IsBranch
		{
			// Re-declared only to attach designer and test attributes; the value lives in the base
			// class.
			get { return base.IsBranch; }
			set { base.IsBranch = value; }
		}


		/// <summary>
		/// The node is a source of alarms and events.
		/// </summary>
		[ValidValue(true)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlIgnore]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[PropertyBehavior(true)]
		[ValidValue(false)]
		public new bool IsLeaf
		{
			// Re-declared only to attach designer and test attributes; the value lives in the base
			// class.
			get { return base.IsLeaf; }
			set { base.IsLeaf = value; }
		}

		/// <summary>
		/// The node is an event source that can provide OPC events.
		/// </summary>
		[DefaultValue(false)]
		[XmlIgnore]
		[Category("Classification")]
		[ValidValue(false)]
		[ValidValue(true)]
		[RefreshProperties(RefreshProperties.All)]
		[PropertyBehavior(true)]
		[Description("The node is an event source that can provide OPC events.")]
		public bool IsSource
		{
			// Goes through the hiding IsLeaf property, which forwards to the base, so any change
			// there also affects IsSource.
			get { return IsLeaf; }
			set { IsLeaf = value; }
		}


		/// <summary>
		/// Short user friendly portion of the namespace pointing to the element.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[NotNull]
		[DefaultValue("")]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[Description("Short user friendly portion of the namespace pointing to the element.")]
		public new string Name
		{
			// Hidden so this class can add a non-null contract on the setter; reading still
			// returns the base value.
			get { return base.Name; }
			set
			{
				// The collection uses Name as its key, so a null name here would make the element
				// unusable as a collection key.
				Contract.Requires<ArgumentNullException>(value != null, "value");
				base.Name = value;
			}
		}


		/// <summary>
		/// Identifies the node within the OPC server's namespace.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DefaultValue(null)]
		[DataMember(EmitDefaultValue = false)]
		[CanBeNull]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValue(null)]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[XmlIgnore]
		[PropertyBehavior(true)]
		public new string NodeId
		{
			// QualifiedName reads and writes this same value, so setting either one changes both.
			get { return base.NodeId; }
			set { base.NodeId = value; }
		}

		/// <summary>
		/// The full name for this area or source.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(null)]
		[XmlIgnore]
		[DataMember(EmitDefaultValue = false)]
		[CanBeNull]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValue(null)]
		[PropertyBehavior(true)]
		public new string NodePath
		{
			// Forwards to the base with no checks, so null is accepted and stored as is.
			get { return base.NodePath; }
			set { base.NodePath = value; }
		}

		/// <summary>
		/// The fully qualified name for this area or source.
		/// </summary>
		/// <remarks>
		/// For historical reasons, the QualifiedName property is actually stored in the <c>NodeId</c> property.
		/// As such, the two properties return the same value. The name <c>QualifiedName</c> is more appropriate
		/// for alarms and events, since this type of address space uses the qualified pathname concept.
		/// This value should not be confused with <see cref="BrowsePath"/>.
		/// </remarks>
		/// <seealso cref="BrowsePath"/>
		[XmlIgnore]
		[DefaultValue("")]
		[ValidValue(null)]
		[DataMember(EmitDefaultValue = false)]
		[ValidValues("BriviNex.BaseLibFactory.Browsing.BrowsePathInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValues(typeof(BrowsePath))]
		[PropertyBehavior(true)]
		[Description("The fully qualified name for this area or source.")]
		public string QualifiedName
		{
			// The qualified name is kept in NodeId; there is no separate field, so both properties
			// always agree.
			get { return NodeId; }
			set { NodeId = value; }
		}

		// ==========================

		/// <summary>
		/// Sees if two node element are "equal".
		/// </summary>
		/// <returns>
		/// True if objects are "equal", false otherwise.
		/// </returns>
		/// <param name="obj">Another NodeElement object.</param>
		public override bool Equals([CanBeNull] object obj)
		{
			// Exact type match means a base NodeElement with the same data never equals an
			// instance of this class, which keeps Equals symmetric.
			if (obj == null || GetType() != obj.GetType())
				return false;
			AENodeElement otherObj = (AENodeElement) obj;
			// All compared state lives in the base; this class adds no fields of its own.
			return base.Equals(otherObj);
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>A hash code for the current NodeElement.</returns>
		public override int GetHashCode()
		{
			// Kept consistent with Equals, which also defers entirely to the base.
			return base.GetHashCode();
		}

		/// <summary>
		/// Populates a SerializationInfo with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The SerializationInfo to populate with data.</param>
		/// <param name="context">The destination for this serialization.</param>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		[SecurityCritical]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public override void GetObjectData([NotNull] System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
		{
			// Adds no data of its own; overriding keeps the SecurityCritical attribute on the
			// entry point for this type.
			Contract.Requires(info != null);
			base.GetObjectData(info, context);
		}

		// ==========================

		string _AENodeElement.DisplayString
		{
			// COM clients cannot call ToString directly, so it is exposed as a property.
			get { return ToString(); }
		}
		string _AENodeElement.Name
		{
			get { return Name; }
			// COM clients may pass a null string; it is turned into an empty name so the non-null
			// contract on Name is never broken from COM.
			set { Name = value ?? ""; }
		}

		/// <summary>
		/// Exposes the runtime type to COM clients, which otherwise do not see the managed GetType.
		/// </summary>
		Type _AENodeElement.GetType()
		{
			return GetType();
		}
	}
}
