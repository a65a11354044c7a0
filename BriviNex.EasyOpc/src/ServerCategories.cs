/*
 * Records which of five OPC specification flags a server claims to support. An instance is created
 * empty, from a collection of category GUIDs, or from serialized data. After that the flags are
 * plain settable properties. Families derives a coarser set of server families from the flags, and
 * Equals, GetHashCode and the operators compare all five flags. GetObjectData and the private
 * serialization constructor write and read the same five named booleans, so their key strings must
 * stay identical.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc
{
	[Serializable]
	[ComVisible(true)]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_ServerCategories))]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	[Guid("19B240C8-9F3A-43EF-97ED-EBCFD8A0A583")]
	[Description("Contains information about which specifications " +
		"the OPC server claims to support.")]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, " +
			"Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, " +
			"Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, " +
			"Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, " +
			"Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, " +
			"Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, " +
			"Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, " +
			"Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, " +
			"Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances(typeof(ServerCategories))]
	[Instances("BriviNex.EasyOpcClassicFactory.ServerCategoriesInstances, BriviNex.EasyOpcClassicFactory, " +
			"Version=5.35.442.1, " +
			"Culture=neutral, " +
			"PublicKeyToken=6faddca41dacb409")]
	[Designable]
	public sealed class ServerCategories : _ServerCategories, ISerializable
	{
		#region Construction

		// Leaves all five flags false, which gives the same state as Empty.
		public ServerCategories()
		{
		}

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public ServerCategories([NotNull] ICollection<Guid> categoryCollection)
		{
			// A null collection is rejected before any Contains call. GUIDs that match no constant
			// are ignored, and duplicates have no extra effect. For example, a collection holding
			// CATID_OPCDAServer20 and CATID_OPCAEServer10 sets only OpcDataAccess20 and
			// OpcAlarmsAndEvents10.
			ContractUtils.RequiresNotNull(categoryCollection, "categoryCollection");

			if (categoryCollection.Contains(CATID_OPCDAServer10))
				OpcDataAccess10 = true;
			if (categoryCollection.Contains(CATID_OPCDAServer20))
				OpcDataAccess20 = true;
			if (categoryCollection.Contains(CATID_OPCDAServer30))
				OpcDataAccess30 = true;
			if (categoryCollection.Contains(CATID_OPCAEServer10))
				OpcAlarmsAndEvents10 = true;
			if (categoryCollection.Contains(CATID_XMLDAServer10))
				OpcXmlDataAccess10 = true;
		}

		// Called by the serializer for ISerializable types. The keys read here must match those
		// written in GetObjectData, and a missing key makes GetBoolean throw a
		// SerializationException.
		private
			ServerCategories([NotNull] SerializationInfo info, StreamingContext context)
			: this()
		{
			OpcAlarmsAndEvents10 = info.GetBoolean("OpcAlarmsAndEvents10");
			OpcDataAccess10 = info.GetBoolean("OpcDataAccess10");
			OpcDataAccess20 = info.GetBoolean("OpcDataAccess20");
			OpcDataAccess30 = info.GetBoolean("OpcDataAccess30");
			OpcXmlDataAccess10 = info.GetBoolean("OpcXmlDataAccess10");
		}

		#endregion
		#region Public Static Methods

		[NotNull]
		public static ServerCategories Empty
		{
			// Builds a new instance on every get. Because the type is mutable, one shared instance
			// would carry a caller's changes to every other user.
			get { return new ServerCategories(); }
		}

		#endregion
		#region Operators

		// Gives value equality by delegating to Equals once the null and same-reference cases are
		// settled.
		public static bool operator ==(
			[CanBeNull] ServerCategories left,
			[CanBeNull] ServerCategories right)
		{
			// If both are null, or both are same instance, return true.
			if (ReferenceEquals(left, right))
				return true;

			// If one is null, but not both, return false.
			if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
				return false;

			// Return true if the fields match.
			return left.Equals(right);
		}

		public static bool operator !=(
			[CanBeNull] ServerCategories left,
			[CanBeNull] ServerCategories right)
		{
			// Defined as the negation of ==, so the two operators cannot disagree.
			return !(left == right);
		}

		#endregion
		#region ISerializable Members

		[SecurityCritical]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			// Guards the AddValue calls below against a null info.
			System.Diagnostics.Contracts.Contract.Requires(info != null);

			// These key strings are the serialized names of the flags, and the private constructor
			// reads them back by the same names.
			info.AddValue("OpcAlarmsAndEvents10", OpcAlarmsAndEvents10);
			info.AddValue("OpcDataAccess10", OpcDataAccess10);
			info.AddValue("OpcDataAccess20", OpcDataAccess20);
			info.AddValue("OpcDataAccess30", OpcDataAccess30);
			info.AddValue("OpcXmlDataAccess10", OpcXmlDataAccess10);
		}

		#endregion
		#region Public Properties

		[Description("The server families that correspond to server categories represented by " +
			"this object.")]
		[DefaultValue(ServerFamilies.None)]
		[XmlIgnore]
		public ServerFamilies Families
		{
			// Computed on every get rather than stored, which is why it is excluded from XML
			// serialization. If only OpcXmlDataAccess10 is true, the result is OpcDataAccess. If
			// only OpcAlarmsAndEvents10 is true, it is OpcAlarmsAndEvents. With no flag set it is
			// None.
			get
			{
				ServerFamilies families = ServerFamilies.None;

				if (OpcDataAccess10 || OpcDataAccess20 || OpcDataAccess30 || OpcXmlDataAccess10)
					families |= ServerFamilies.OpcDataAccess;

				if (OpcAlarmsAndEvents10)
					families |= ServerFamilies.OpcAlarmsAndEvents;

				return families;
			}
		}

		// These five auto-properties have no validation. Changing one after construction changes
		// the results of Equals, GetHashCode, Families and ToString.
		[Description("Gets or sets information about OPC server's support of OPC Alarms and Events 1.0 specification.")]
		[DefaultValue(false)]
		[PropertyBehavior(true)]
		public bool OpcAlarmsAndEvents10 { get; set; }

		[Description("Gets information about OPC server's support of OPC Data Access 1.0 specification.")]
		[DefaultValue(false)]
		[PropertyBehavior(true)]
		public bool OpcDataAccess10 { get; set; }

		[Description("Gets information about OPC server's support of OPC Data Access 2.0 specification.")]
		[DefaultValue(false)]
		[PropertyBehavior(true)]
		public bool OpcDataAccess20 { get; set; }

		[Description("Gets information about OPC server's support of OPC Data Access 2.0 specification.")]
		[DefaultValue(false)]
		[PropertyBehavior(true)]
		public bool OpcDataAccess30 { get; set; }

		[Description("Gets information about OPC server's support of OPC XML Data Access 1.0 specification.")]
		[DefaultValue(false)]
		[PropertyBehavior(true)]
		public bool OpcXmlDataAccess10 { get; set; }

		#endregion
		#region Object Overrides

		// Returns false for null or any other type, and otherwise requires all five flags to
		// match. Equality is based on mutable state, so an instance used as a hash key must not be
		// changed while it is stored.
		public override bool Equals(object obj)
		{
			var value = (obj as ServerCategories);
			if (value == null)
				return false;

			return (value.OpcAlarmsAndEvents10 == OpcAlarmsAndEvents10) &&
				(value.OpcDataAccess10 == OpcDataAccess10) &&
				(value.OpcDataAccess20 == OpcDataAccess20) &&
				(value.OpcDataAccess30 == OpcDataAccess30) &&
				(value.OpcXmlDataAccess10 == OpcXmlDataAccess10);
		}

		public override int GetHashCode()
		{
			// Each flag maps to its own bit (0, 7, 9, 11, 17), so every combination of flags gives
			// a distinct hash. For example, OpcAlarmsAndEvents10 and OpcDataAccess20 together give
			// 1 | 512 = 513.
			return
				(OpcAlarmsAndEvents10 ? 1 << 0 : 0) |
				(OpcDataAccess10 ? 1 << 7 : 0) |
				(OpcDataAccess20 ? 1 << 9 : 0) |
				(OpcDataAccess30 ? 1 << 11 : 0) |
				(OpcXmlDataAccess10 ? 1 << 17 : 0);
		}

		[NotNull]
		public override string ToString()
		{
			// Names are listed in a fixed order: the three Data Access versions, then Alarms and
			// Events, then XML Data Access. With no flags set the result is "()". OpcDataAccess30
			// plus OpcAlarmsAndEvents10 gives "(OpcDataAccess30, OpcAlarmsAndEvents10)".
			var list = new List<string>();

			if (OpcDataAccess10)
				list.Add("OpcDataAccess10");
			if (OpcDataAccess20)
				list.Add("OpcDataAccess20");
			if (OpcDataAccess30)
				list.Add("OpcDataAccess30");
			if (OpcAlarmsAndEvents10)
				list.Add("OpcAlarmsAndEvents10");
			if (OpcXmlDataAccess10)
				list.Add("OpcXmlDataAccess10");

			return String.Format(CultureInfo.InvariantCulture, "({0})", String.Join(", ", list));
		}

		#endregion
		#region VB Interop

		// Explicit member of the COM-visible interface, reusing ToString so both paths show
		// identical text.
		string _ServerCategories.DisplayString
		{
			get { return ToString(); }
		}

		// Returns the runtime type through the COM interface by calling Object.GetType.
		Type _ServerCategories.GetType()
		{
			return GetType();
		}

		#endregion

		#region Private Static Data

		// These GUIDs are compared by value against the collection passed to the constructor. Each
		// constant drives exactly one flag.
		private static readonly Guid CATID_OPCAEServer10 = new Guid("58E13251-AC87-11d1-84D5-00608CB8A7E9");
		private static readonly Guid CATID_OPCDAServer10 = new Guid("63D5F430-CFE4-11d1-B2C8-0060083BA1FB");
		private static readonly Guid CATID_OPCDAServer20 = new Guid("63D5F432-CFE4-11d1-B2C8-0060083BA1FB");
		private static readonly Guid CATID_OPCDAServer30 = new Guid("CC603642-66D7-48f1-B69A-B625E73652D7");
		private static readonly Guid CATID_XMLDAServer10 = new Guid("3098EDA4-A006-48b2-A27F-247453959408");

		#endregion
	}
}
