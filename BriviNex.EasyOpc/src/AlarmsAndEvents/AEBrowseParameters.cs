/*
 * Holds the filter settings for browsing OPC Alarms&Events nodes: a browse filter enum and a
 * vendor filter string. The string is kept non-null on every write path: the constructors, the
 * property setter, binary deserialization, XML reading and the COM setter. Equality and hashing
 * compare both values, so two separately built instances with the same settings count as equal.
 * Binary serialization and XML serialization each store the same two named values. In XML,
 * WriteXml and ReadXml must agree on element names, namespace and order. The explicit
 * _AEBrowseParameters members forward to the public members for COM callers.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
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
using BriviNex.BaseLib.Exceptions;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

#endregion

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    #region class AEBrowseParameters

    /// <summary>
    /// Contains filtering conditions for OPC Alarms&amp;Events node browsing.
    /// </summary>
    [Serializable]
    [DesignableAttribute]
    [ComVisible(true)]
    [Guid("138AA4DD-01EF-487F-8385-6A42F7ACA3F6")]
    [ComDefaultInterface(typeof(_AEBrowseParameters))]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [KnownType(typeof(AEBrowseFilter))]
    [MembersFrom(typeof(_Parameters))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Description("Contains filtering conditions for OPC Alarms&Events node browsing.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AEBrowseParametersInstances, BriviNex.EasyOpcClassicFactory")]
    [Instances(typeof(AEBrowseParameters))]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib")]
    // ReSharper disable once RedundantExtendsListEntry
    public sealed class AEBrowseParameters : Parameters, _AEBrowseParameters, ISerializable, IXmlSerializable
    {
        #region Private Constants

        // Follows the default data-contract naming for this CLR namespace, so the XML elements
        // read and written here carry the same namespace as elsewhere for this type; ReadXml and
        // WriteXml must both use it or reading fails.
        private const string XmlNs = "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.AlarmsAndEvents";

        #endregion

        #region Public Constants

        /// <summary>
        /// Default value of the <see cref="BrowseFilter"/> property.
        /// </summary>
        public const AEBrowseFilter DefaultBrowseFilter = AEBrowseFilter.All;

        /// <summary>
        /// Default value of the <see cref="VendorFilter"/> property.
        /// </summary>
        public const string DefaultVendorFilter = "";

        #endregion

        #region Private Fields

        // Never null; every path that assigns it either requires a non-null value or substitutes
        // DefaultVendorFilter.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _vendorFilter;

        #endregion

        #region Public Static Properties

        /// <summary>
        /// Gets the empty instance of <see cref="AEBrowseParameters"/>.
        /// </summary>
        [NotNull]
        public static AEBrowseParameters Empty
        {
            // Builds a new instance on each call, so a caller that mutates the result cannot
            // affect later users of Empty.
            get
            {
                Contract.Ensures(Contract.Result<AEBrowseParameters>() != null);
                return new AEBrowseParameters();
            }
        }

        #endregion

        #region Overloaded Equality and Inequality Operators

        // ReSharper disable once CodeAnalysisPure.BriviNex.WithoutContractsAssemblySource

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        public static bool operator ==([CanBeNull] AEBrowseParameters nodeFilter1, [CanBeNull] AEBrowseParameters nodeFilter2)
        {
            // Same reference, including both null, is equal without calling Equals.
            if (ReferenceEquals(nodeFilter1, nodeFilter2))
                return true;
            // Exactly one null is unequal; this also keeps Equals from being called on a null
            // receiver.
            if (ReferenceEquals(nodeFilter1, null) || ReferenceEquals(nodeFilter2, null))
                return false;
            return nodeFilter1.Equals(nodeFilter2);
        }


        // ReSharper disable once CodeAnalysisPure.BriviNex.WithoutContractsAssemblySource

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        public static bool operator !=([CanBeNull] AEBrowseParameters nodeFilter1, [CanBeNull] AEBrowseParameters nodeFilter2)
        {
            // Defined through == so both operators always agree.
            return !(nodeFilter1 == nodeFilter2);
        }

        #endregion

        /// <summary>
        /// The default constructor.
        /// </summary>
        public AEBrowseParameters()
            : this(DefaultBrowseFilter, DefaultVendorFilter)
        {
        }

        /// <summary>
        /// The browse-filter and vendor-filter constructor.
        /// </summary>
        public AEBrowseParameters(AEBrowseFilter browseFilter, [NotNull] string vendorFilter)
        {
            // Throws before any state is set; BrowseFilter itself is not range-checked here.
            Contract.Requires<ArgumentNullException>(vendorFilter != null, "vendorFilter");

            BrowseFilter = browseFilter;
            _vendorFilter = vendorFilter;
        }

        /// <summary>
        /// The browse-filter constructor.
        /// </summary>
        public AEBrowseParameters(AEBrowseFilter browseFilter)
            : this(browseFilter, DefaultVendorFilter)
        {
        }

        /// <summary>
        /// Constructor for deserialization.
        /// </summary>
        private AEBrowseParameters([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Get the values from info, one by one as form of safeguarding against version changes etc.
            BrowseFilter = info.GetObject<AEBrowseFilter>("BrowseFilter");
            // Key names must match those written in GetObjectData, otherwise previously serialized
            // data cannot be read back.
            _vendorFilter = info.GetStringNotNull("VendorFilter");
        }

        #region Long-term public properties

        /// <summary>
        /// Specifies which subset of browse elements to return (areas, sources, or both).
        /// </summary>
        [DefaultValue(DefaultBrowseFilter)]
        [PropertyBehavior(true)]
        [Description("Specifies which subset of browse elements to return (areas, sources, or both).")]
        [ValidValue(AEBrowseFilter.NoFilter)]
        [ValidValue(AEBrowseFilter.All)]
        [ValidValue(AEBrowseFilter.Areas)]
        [ValidValue(AEBrowseFilter.Sources)]
        public AEBrowseFilter BrowseFilter { get; set; }


        /// <summary>
        /// A server specific filter string (empty string for no filtering).
        /// </summary>
        /// <remarks>Value cannot be <see langword='null'/>.</remarks>
        [DefaultValue(DefaultVendorFilter)]
        [PropertyBehavior(true)]
        [Description("A server specific filter string (empty string for no filtering).")]
        [ValidValue(DefaultVendorFilter)]
        [ValidValue("*")]
        [ValidValue("aFilter")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        public string VendorFilter
        {
            get { return _vendorFilter; }
            // Null is rejected here, while the COM setter converts null to the default instead of
            // throwing.
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");

                _vendorFilter = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Is this <see cref="AEBrowseParameters"/> equal to another object?
        /// </summary>
        /// <param name="obj">The object to be compared with.</param>
        /// <returns>Returns comparison result.</returns>
        public override bool Equals(object obj)
        {
            // Comparing exact runtime types rejects null and any other type; because the class is
            // sealed, this amounts to requiring an AEBrowseParameters.
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;

            AEBrowseParameters parameters = (AEBrowseParameters)obj;
            // String == is ordinal and case-sensitive: "*" equals "*", but "aFilter" does not
            // equal "AFilter".
            return parameters.BrowseFilter == BrowseFilter &&
                parameters.VendorFilter == VendorFilter;
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            // Uses the same two values Equals compares, so equal instances hash alike; changing
            // either property after the instance is in a hashed collection changes its hash.
            return BrowseFilter.GetHashCode() ^ VendorFilter.GetHashCode();
        }

        #endregion

        #region ISerializable Members Implementation

        /// <summary>
        /// Populates a <see cref="T:SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Values are stored under the fixed keys read back by the private deserialization
            // constructor.
            Contract.Requires(info != null);

            // Add the value in the standard way
            info.AddValue("BrowseFilter", BrowseFilter);
            // The string is stored as-is; it is non-null by the field's invariant.
            info.AddValue("VendorFilter", VendorFilter);
        }
        #endregion

        #region IXmlSerializable Members Implementation

        // Supplies no schema; the element layout is defined only by ReadXml and WriteXml.
        public XmlSchema GetSchema()
        {
            return null;
        }

        // Expects the wrapper element containing BrowseFilter then VendorFilter, in the order
        // WriteXml emits them; elements in another order or namespace cause a read failure.
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void ReadXml(XmlReader reader)
        {
            // Skips whitespace and declarations so the reader sits on the wrapper element.
            reader.MoveToContent();
            // Consumes the wrapper start tag, which is written around WriteXml's output by the
            // caller rather than by WriteXml.
            reader.ReadStartElement();

            BrowseFilter = reader.ReadElementContentAsEnum<AEBrowseFilter>("BrowseFilter", XmlNs);
            // Assigns through the property so the non-null check applies; the fallback keeps the
            // empty-string default.
            VendorFilter = reader.ReadElementContentAsString("VendorFilter", XmlNs) ?? DefaultVendorFilter;

            // Consumes the wrapper end tag so the reader is left just after this object's element.
            reader.ReadEndElement();
        }

        // Writes only the two child elements, in the order ReadXml expects them.
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementStringAsEnum("BrowseFilter", XmlNs, BrowseFilter);
            writer.WriteElementString("VendorFilter", XmlNs, VendorFilter);
        }
        #endregion

        #region _AEBrowseParameters Members Implementation

        string _AEBrowseParameters.DisplayString
        {
            get { return ToString(); }
        }

        // Casting to _Parameters reaches the base class's explicit implementation, since the
        // member is not accessible on this type directly.
        string _AEBrowseParameters.StandardName
        {
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        string _AEBrowseParameters.VendorFilter
        {
            get { return VendorFilter; }
            // COM callers may pass null; it becomes the empty default rather than reaching the
            // throwing public setter.
            set { VendorFilter = value ?? DefaultVendorFilter; }
        }

        // Exposes the runtime type to COM callers through the interface, forwarding to
        // Object.GetType.
        Type _AEBrowseParameters.GetType()
        {
            return GetType();
        }

        #endregion
    }

    #endregion
}
