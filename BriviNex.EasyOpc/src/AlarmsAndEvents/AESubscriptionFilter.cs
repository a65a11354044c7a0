using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Annotations;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Contains the filtering criteria to be used for the event subscription.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    [Serializable]
    [ComVisible(true)]
    [Guid("EB62D579-F210-4ACB-BFB9-AA10FA6A8790")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AESubscriptionFilter))]
    [Description("Contains the filtering criteria to be used for the event subscription.")]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Instances(typeof(AESubscriptionFilter))]
    [Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AESubscriptionFilterInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [CLSCompliant(true)]
    public sealed class AESubscriptionFilter : _AESubscriptionFilter, IXmlSerializable
    {
        // Constants
        /// <summary>
        /// The default value of the <see cref="AESubscriptionFilter.LowSeverity"/> property, which is 1.
        /// </summary>
        public const int DefaultLowSeverity = 1; // 0x00000001
        /// <summary>
        /// The default value of the <see cref="AESubscriptionFilter.HighSeverity"/> property, which is 1000.
        /// </summary>
        public const int DefaultHighSeverity = 1000; // 0x000003E8
        // For XML support.
        private const string XmlNs = "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.AlarmsAndEvents";
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private AENodeDescriptor[] _areas;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private long[] _categories;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private AENodeDescriptor[] _sources;
        private AEEventType _eventTypes;
        private int _highSeverity;
        private int _lowSeverity;

        // Construction
        /// <summary>
        /// Creates an instance of the <c>AESubscriptionFilter</c> class.
        /// </summary>
        public AESubscriptionFilter()
            : this(DefaultEventTypes, DefaultCategories, DefaultLowSeverity, DefaultHighSeverity, DefaultAreas,
                DefaultSources)
        {
        }

        /// <summary>
        /// Creates an instance of the <c>AESubscriptionFilter</c> class.
        /// </summary>
        /// <param name="eventTypes">An <see cref="AEEventType"/> value specifying the criterion for event types.</param>
        /// <param name="categories">Array of event category IDs of interest.</param>
        /// <param name="lowSeverity">Lowest severity of interest (inclusive).</param>
        /// <param name="highSeverity">Highest severity of interest (inclusive).</param>
        /// <param name="areas">Array of process area strings of interest - only events or conditions in these areas will be reported.</param>
        /// <param name="sources">Array of event sources of interest - only events from these sources will be reported.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="eventTypes"/> is a <see langword="null"/> reference (<c>Nothing</c> in Visual Basic).</para>
        /// <para><paramref name="categories"/> is a <see langword="null"/> reference (<c>Nothing</c> in Visual Basic).</para>
        /// <para><paramref name="areas"/> is a <see langword="null"/> reference (<c>Nothing</c> in Visual Basic).</para>
        /// <para><paramref name="sources"/> is a <see langword="null"/> reference (<c>Nothing</c> in Visual Basic).</para>
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para><paramref name="lowSeverity"/> has to be 1 - 1000.</para>
        /// <para><paramref name="highSeverity"/> has to be 1 - 1000.</para>
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <para><paramref name="eventTypes"/> is an empty <see cref="AEEventType"/> value.</para>
        /// <para><paramref name="areas"/> contains at least one element that is a <see langword="null"/> reference (<c>Nothing</c> in Visual Basic).</para>
        /// <para><paramref name="sources"/> contains at least one element that is a <see langword="null"/> reference (<c>Nothing</c> in Visual Basic).</para>
        /// </exception>
        public AESubscriptionFilter(
            [NotNull] AEEventType eventTypes,
            [NotNull] long[] categories,
            int lowSeverity,
            int highSeverity,
            [NotNull] AENodeDescriptor[] areas,
            [NotNull] AENodeDescriptor[] sources)
        {
            // These preconditions are enforced only when the Code Contracts rewriter is applied to
            // the build. Without it, Contract.Requires<TException> fails rather than throwing the
            // listed exceptions.
            Contract.Requires<ArgumentNullException>(eventTypes != null, "eventTypes");
            Contract.Requires<ArgumentNullException>(categories != null, "categories");
            // Each severity is checked alone against the valid range. The code places no
            // requirement that lowSeverity be at most highSeverity.
            Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidEventSeverity(lowSeverity), "lowSeverity");
            Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidEventSeverity(highSeverity), "highSeverity");
            Contract.Requires<ArgumentNullException>(areas != null, "areas");
            // The null guard inside the condition keeps ForAll from dereferencing null areas if
            // contracts are evaluated out of order.
            Contract.Requires<ArgumentException>((areas == null) || Contract.ForAll(0, areas.Length, i => areas[i] != null), "At least one AENodeDescriptor in 'areas' is a null reference.");
            Contract.Requires<ArgumentNullException>(sources != null, "sources");
            Contract.Requires<ArgumentException>((sources == null) || Contract.ForAll(0, sources.Length, i => sources[i] != null), "At least one AENodeDescriptor in 'sources' is a null reference.");

            // The assignments go through the public setters, so each one re-runs its own contract.
            // For a default-constructed filter this means DefaultEventTypes must pass the
            // non-empty event type check in the EventTypes setter.
            EventTypes = eventTypes;
            Categories = categories;
            LowSeverity = lowSeverity;
            HighSeverity = highSeverity;
            Areas = areas;
            Sources = sources;
        }

        /// <summary>
        /// Array of process area strings of interest - only events or conditions in these areas will be reported.
        /// </summary>
        /// <remarks>
        /// <note type="inheritinfo">
        /// <para><b>For VB.NET (and obviously also VB6) developers:</b></para>
        /// <para>If you received a <see langword="null"/> value (<c>Nothing</c> in VB) from this method, you should use
        /// this method to set the property (for example <c>subscriptionFilter.Areas = ...</c>), prior to
        /// passing the filter object to the subscription constructor.</para>
        /// </note>
        /// </remarks>
        [Description("Array of process area strings of interest - only events or conditions in these areas will be reported.")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        [NotNull]
        public AENodeDescriptor[] Areas
        {
            get
            {
                // The element check runs only in debug builds. It holds because both setters
                // reject null elements.
                AENodeDescriptor[] result = _areas;
                Debug.Assert(Contract.ForAll(0, result.Length, i => result[i] != null));
                return result;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                Contract.Requires<ArgumentException>((value == null) || Contract.ForAll(0, value.Length, i => value[i] != null));
                // The caller's array is stored by reference, not copied. Changing its elements
                // later changes this filter, and with it the results of Equals and GetHashCode.
                AENodeDescriptor[] result = value;
                _areas = result;
            }
        }

        /// <summary>
        /// Array of event category IDs of interest.
        /// </summary>
        /// <remarks>
        /// <note type="inheritinfo">
        /// <para><b>For VB.NET (and obviously also VB6) developers:</b></para>
        /// <para>If you received a <see langword="null"/> value (<c>Nothing</c> in VB) from this method, you should use
        /// this method to set the property (for example <c>subscriptionFilter.Categories = ...</c>), prior to
        /// passing the filter object to the subscription constructor.</para>
        /// </note>
        /// </remarks>
        [Description("Array of event category IDs of interest.")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        [NotNull]
        public long[] Categories
        {
            get
            {
                return _categories;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                // Like the other arrays, the caller's category array is stored as given, and any
                // ID value is accepted.
                _categories = value;
            }
        }

        /// <summary>
        /// An <see cref="AEEventType"/> value specifying which event types are of interest (essentially,
        /// a bit mask).
        /// </summary>
        [Description(
            "An AEEventType value specifying which event types are of interest (essentially, a bit mask).")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_AEEventType")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public AEEventType EventTypes
        {
            get
            {
                return _eventTypes;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                // The second argument, false, rejects an empty event type filter, so a filter
                // always names at least one event type.
                Contract.Requires<ArgumentException>(AEUtilities.IsValidEventTypeFilter(value, /*allowEmpty:*/ false));
                _eventTypes = value;
            }
        }

        /// <summary>
        /// Highest severity of interest (inclusive).
        /// </summary>
        [Description("Highest severity of interest (inclusive).")]
        [DefaultValue(DefaultHighSeverity)]
        [PropertyBehavior(true)]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [ValidValue(500)]
        [ValidValue(DefaultLowSeverity)] // Must be always allowed or the default-constructed value would not be valid
        [ValidValue(DefaultHighSeverity)]
        [InvalidValue(DefaultHighSeverity + 1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MaxValue, typeof(ArgumentOutOfRangeException))]
        public int HighSeverity
        {
            get
            {
                return _highSeverity;
            }
            set
            {
                // The range is checked against the same rule as the constructor and against
                // nothing else. The attributes above list 1 and 1000 as valid and 0 and 1001 as
                // invalid.
                Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidEventSeverity(value));
                _highSeverity = value;
            }
        }

        /// <summary>
        /// Lowest severity of interest (inclusive).
        /// </summary>
        [Description("Lowest severity of interest (inclusive).")]
        [DefaultValue(DefaultLowSeverity)]
        [PropertyBehavior(true)]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [ValidValue(DefaultLowSeverity)]
        [ValidValue(500)]
        [ValidValue(DefaultHighSeverity)]
        [InvalidValue(DefaultHighSeverity + 1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MaxValue, typeof(ArgumentOutOfRangeException))]
        public int LowSeverity
        {
            get
            {
                return _lowSeverity;
            }
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidEventSeverity(value));
                _lowSeverity = value;
            }
        }

        /// <summary>
        /// Array of event sources of interest - only events from these sources will be reported.
        /// </summary>
        /// <remarks>
        /// <note type="inheritinfo">
        /// <para><b>For VB.NET (and obviously also VB6) developers:</b></para>
        /// <para>If you received a <see langword="null"/> value (<c>Nothing</c> in VB) from this method, you should use
        /// this method to set the property (for example <c>subscriptionFilter.Sources = ...</c>), prior to
        /// passing the filter object to the subscription constructor.</para>
        /// </note>
        /// </remarks>
        [Description("Array of event sources of interest - only events from these sources will be reported.")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        [NotNull]
        public AENodeDescriptor[] Sources
        {
            get
            {
                AENodeDescriptor[] result = _sources;
                Debug.Assert(Contract.ForAll(0, result.Length, i => result[i] != null));
                return result;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                Contract.Requires<ArgumentException>((value == null) || Contract.ForAll(0, value.Length, i => value[i] != null));
                AENodeDescriptor[] result = value;
                _sources = result;
            }
        }

        /// <summary>
        /// An <c>AESubscriptionFilter</c> object with all parameters that have default values.
        /// </summary>
        /// <seealog cref="AESubscriptionFilter.AESubscriptionFilter()"/>
        [NotNull]
        // ReSharper disable once InconsistentNaming
        public static AESubscriptionFilter Empty
        {
            get
            {
                // This returns a new instance on every call. Callers can mutate the result without
                // affecting later calls to Empty.
                return new AESubscriptionFilter();
            }
        }

        /// <summary>
        /// Array of the default value of the <see cref="Areas"/> property, which is an empty array.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        [NotNull]
        public static AENodeDescriptor[] DefaultAreas
        {
            get
            {
                // A fresh array is created each time, so a caller that mutates a filter's Areas
                // never alters the default seen by other instances.
                AENodeDescriptor[] result = new AENodeDescriptor[] {};
                Debug.Assert(Contract.ForAll(0, result.Length, i => result[i] != null));
                return result;
            }
        }

        /// <summary>
        /// Array of the default value of the <see cref="Categories"/> property, which is an empty array.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public static long[] DefaultCategories
        {
            get
            {
                // A fresh array is created each time for the same reason as DefaultAreas.
                return new long[] {};
            }
        }

        /// <summary>
        /// The default value of the <see cref="EventTypes"/> property.
        /// </summary>
        [NotNull]
        public static AEEventType DefaultEventTypes
        {
            get
            {
                // A new instance is created each time. ShouldSerializeEventTypes depends on
                // AEEventType equality, not on reference identity, to detect the default.
                return new AEEventType();
            }
        }

        /// <summary>
        /// Array of the default value of the <see cref="Sources"/> property, which is an empty array.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        [NotNull]
        public static AENodeDescriptor[] DefaultSources
        {
            get
            {
                AENodeDescriptor[] result = new AENodeDescriptor[] {};
                Debug.Assert(Contract.ForAll(0, result.Length, i => result[i] != null));
                return result;
            }
        }

        /// <summary>
        /// Determines if the given <c>AESubscriptionFilter</c> values are equal.
        /// </summary>
        /// <param name="subscriptionFilter1">The first value, or a <see langword="null"/> reference (<c>Nothing</c> in Visual Basic).</param>
        /// <param name="subscriptionFilter2">The second value, or a <see langword="null"/> reference (<c>Nothing</c> in Visual Basic).</param>
        /// <returns>
        /// <para><see langword="true"/> - two references are equal.</para>
        /// <para>
        /// <see langword="false"/> - the references are not equal, or at least one of the references is a
        /// <see langword="null"/> reference (<c>Nothing</c> in Visual Basic).
        /// </para>
        /// <para><b>Thread safety:</b> This method is thread safe.</para>
        /// </returns>
        public static bool operator ==([CanBeNull] AESubscriptionFilter subscriptionFilter1,
            [CanBeNull] AESubscriptionFilter subscriptionFilter2)
        {
            // This covers two identical references and two nulls, before either operand is
            // dereferenced.
            if (ReferenceEquals(subscriptionFilter1, subscriptionFilter2))
            {
                return true;
            }
            if (ReferenceEquals(subscriptionFilter1, null) || ReferenceEquals(subscriptionFilter2, null))
            {
                return false;
            }
            // The comparison is by value through Equals, not by reference as the summary above
            // suggests.
            return subscriptionFilter1.Equals(subscriptionFilter2);
        }

        /// <summary>
        /// Determines if the given <c>AESubscriptionFilter</c> values are inequal (not equal).
        /// </summary>
        /// <param name="subscriptionFilter1">The first value, or a <see langword="null"/> reference (<c>Nothing</c> in Visual Basic).</param>
        /// <param name="subscriptionFilter2">The second value, or a <see langword="null"/> reference (<c>Nothing</c> in Visual Basic).</param>
        /// <returns>
        /// <para>
        /// <see langword="true"/> - the references are not equal, or at least one of the references is a
        /// <see langword="null"/> reference (<c>Nothing</c> in Visual Basic).
        /// </para>
        /// <para><see langword="false"/> - the references are equal.</para>
        /// <para><b>Thread safety:</b> This method is thread safe.</para>
        /// </returns>
        public static bool operator !=([CanBeNull] AESubscriptionFilter subscriptionFilter1,
            [CanBeNull] AESubscriptionFilter subscriptionFilter2)
        {
            return !(subscriptionFilter1 == subscriptionFilter2);
        }

        #region Equals, GetHashCode

        /// <summary>
        /// Determines whether the given object is equal to the current object.
        /// </summary>
        /// <param name="obj">
        /// Object to compare with. If <see langword="null"/> (<c>Nothing</c> in Visual Basic) is supplied,
        /// the method returns <see langword="false"/>.
        /// </param>
        /// <returns>
        /// <para><see langword="true"/> - the given object is equal to the current object.</para>
        /// <para><see langword="false"/> - the given object is not equal to the current object.</para>
        /// <para><b>Thread safety:</b> This method is thread safe.</para>
        /// </returns>
        public override bool Equals(object obj)
        {
            // An exact type match is required rather than an 'is' check. The class is sealed, so
            // this only matters for null and unrelated types.
            if ((obj == null) || (GetType() != obj.GetType()))
            {
                return false;
            }
            var other = (AESubscriptionFilter) obj;
            // The arrays are compared element by element in order. The same IDs or descriptors in
            // a different order therefore give unequal filters, even if they describe the same
            // subscription.
            bool result = (other.EventTypes == EventTypes) &&
                other.Categories.SequenceEqual(Categories) &&
                (other.LowSeverity == LowSeverity) &&
                (other.HighSeverity == HighSeverity) &&
                other.Areas.SequenceEqual(Areas) &&
                other.Sources.SequenceEqual(Sources);
            return result;
        }

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        /// <returns>A hash code for the current object.</returns>
        /// <remarks>
        /// <para>
        /// Suitable for use in hashing algorithms and data structures like a hash table.
        /// </para>
        /// <para><b>Thread safety:</b> This method is thread safe.</para>
        /// </remarks>
        /// <seealso cref="Equals"/>
        public override int GetHashCode()
        {
            // XOR-combining means that swapping the Areas and Sources arrays, or the low and high
            // severities, gives the same hash. This weakens hashing only; Equals still tells such
            // filters apart. The hash follows the current contents, so mutating a filter while it
            // is a key in a hash table loses it.
            return EventTypes.GetHashCode() ^
                Categories.HashCodeOfElements() ^
                LowSeverity.GetHashCode() ^
                HighSeverity.GetHashCode() ^
                Areas.HashCodeOfElements() ^
                Sources.HashCodeOfElements();
        }

        #endregion

        #region IXmlSerializable implementation

        /// <summary>
        /// This method is reserved and should not be used. When implementing the IXmlSerializable interface,
        /// you should return a <see langword="null"/> reference (<c>Nothing</c> in Visual Basic) from this method,
        /// and instead, if specifying a custom schema is required, apply the
        /// <see cref="XmlSchemaProviderAttribute"/> to the class.
        /// </summary>
        /// <returns>A <see cref="XmlSchema"/> that describes the XML representation of the object that is produced
        /// by the <see cref="IXmlSerializable.WriteXml"/> method and consumed by the
        /// <see cref="IXmlSerializable.ReadXml"/> method.</returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the XML from a <see cref="XmlReader"/>.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <exception cref="XmlException"><paramref name="reader"/> contains invalid XML.</exception>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void ReadXml(XmlReader reader)
        {
            // Only debug builds check for a null reader. In release builds a null reader throws
            // from the first call on it.
            Debug.Assert(reader != null);
            reader.MoveToContent();
            // This consumes the wrapper element that the serializer started before calling this
            // method. ReadEndElement then consumes its close tag.
            reader.ReadStartElement();
            // The elements are read in the same fixed order that WriteXml writes them,
            // alphabetical by name. Each read consumes its element, so reordering either method
            // breaks the other.
            Areas = reader.DeserializeNotNull<AENodeDescriptor[]>("Areas", XmlNs);
            Categories = reader.DeserializeNotNull<long[]>("Categories", XmlNs);
            // The EventTypes setter rejects an empty event type filter. Depending on what the
            // default AEEventType value holds, XML that round-trips a default-constructed filter
            // may have to pass this check.
            EventTypes = reader.DeserializeNotNull<AEEventType>("EventTypes", XmlNs);
            // HighSeverity is assigned before LowSeverity, and neither setter compares the two. A
            // document with low greater than high is accepted, and so is one built through the
            // constructor.
            HighSeverity = reader.ReadElementContentAsInt("HighSeverity", XmlNs);
            LowSeverity = reader.ReadElementContentAsInt("LowSeverity", XmlNs);
            Sources = reader.DeserializeNotNull<AENodeDescriptor[]>("Sources", XmlNs);
            reader.ReadEndElement();
        }

        /// <summary>
        /// Writes the XML to a <see cref="XmlWriter"/>.
        /// </summary>
        /// <param name="writer">The writer.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void WriteXml(XmlWriter writer)
        {
            Debug.Assert(writer != null);
            // Only the child elements are written. The enclosing element is written by the calling
            // XmlSerializer, which is why ReadXml reads a start and end element that this method
            // never writes.
            writer.Serialize("Areas", XmlNs, Areas);
            writer.Serialize("Categories", XmlNs, Categories);
            writer.Serialize("EventTypes", XmlNs, EventTypes);
            // Severities are written as plain integer content, in a form ReadElementContentAsInt
            // can read back.
            writer.WriteElementStringAsInt("HighSeverity", XmlNs, HighSeverity);
            writer.WriteElementStringAsInt("LowSeverity", XmlNs, LowSeverity);
            writer.Serialize("Sources", XmlNs, Sources);
        }

        #endregion

        #region _AESubscriptionFilter Members

        #region Automation support

        string _AESubscriptionFilter.DisplayString
        {
            // COM clients get the same text as ToString for display purposes.
            get { return ToString(); }
        }

        object[] _AESubscriptionFilter.Areas
        {
            // The descriptors are boxed into object[] for COM. A new array is built on every get,
            // so changing it does not affect the filter.
            get { return Areas.Cast<object>().ToArray(); }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                Contract.Requires<ArgumentException>((value == null) || Contract.ForAll(0, value.Length, i => value[i] != null));
                // Each element must be an AENodeDescriptor, or Cast throws InvalidCastException
                // while enumerating, before Areas is changed.
                Areas = value.Cast<AENodeDescriptor>().ToArray();
            }
        }

        [Description("Array of event category IDs of interest.")]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        object[] _AESubscriptionFilter.Categories
        {
            // Each long is narrowed to int before boxing for COM, and the high 32 bits are
            // discarded. Example: a stored category 4294967295L is returned as -1. Setting that
            // boxed int back through this interface stores 4294967295L again.
            get { return Categories.Select(l => (object) ((int) l)).ToArray(); }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                Contract.Requires<ArgumentException>((value == null) || Contract.ForAll(0, value.Length, i => value[i] != null));
                // COM hands categories over as boxed 32-bit values. Each one is converted,
                // reinterpreted as uint and widened to long, so the stored IDs are never negative.
                // Example: a boxed 0xFFFFFFFF or a boxed -1 becomes 4294967295L, not -1.
                Categories = value.Select(i => (long) unchecked((uint) Convert.ToInt64(i))).ToArray();
            }
        }

        // The array is passed by ref only for COM calling convention reasons; it is never
        // reassigned here. A null element passes the cast and is then rejected by the Areas
        // setter.
        void _AESubscriptionFilter.SetAreas(ref object[] nodeDescriptorArray)
        {
            Contract.Requires<ArgumentNullException>(nodeDescriptorArray != null, "nodeDescriptorArray");
            Areas = nodeDescriptorArray.Cast<AENodeDescriptor>().ToArray();
        }

        void _AESubscriptionFilter.SetCategories(ref object[] categoryArray)
        {
            Contract.Requires<ArgumentNullException>(categoryArray != null, "categoryArray");
            // This uses the same uint-then-long conversion as the Categories setter, so each
            // element must be a boxed numeric value.
            Categories = categoryArray.Select(i => (long) unchecked((uint) Convert.ToInt64(i))).ToArray();
        }

        void _AESubscriptionFilter.SetSources(ref object[] nodeDescriptorArray)
        {
            Contract.Requires<ArgumentNullException>(nodeDescriptorArray != null, "nodeDescriptorArray");
            // As with SetAreas, null elements are caught by the Sources setter after the cast.
            Sources = nodeDescriptorArray.Cast<AENodeDescriptor>().ToArray();
        }

        object[] _AESubscriptionFilter.Sources
        {
            get { return Sources.Cast<object>().ToArray(); }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                Contract.Requires<ArgumentException>((value == null) || Contract.ForAll(0, value.Length, i => value[i] != null));
                Sources = value.Cast<AENodeDescriptor>().ToArray();
            }
        }

        #endregion

        #region Designer Support

        private void ResetAreas()
        {
            Areas = DefaultAreas;
        }

        // Length is used as the test for the default because the default Areas value is an empty
        // array.
        private bool ShouldSerializeAreas()
        {
            return Areas.Length != 0;
        }

        private void ResetCategories()
        {
            Categories = DefaultCategories;
        }

        private bool ShouldSerializeCategories()
        {
            return Categories.Length != 0;
        }

        private void ResetEventTypes()
        {
            EventTypes = DefaultEventTypes;
        }

        // This needs AEEventType to compare by value; reference equality would always report a
        // non-default value here.
        private bool ShouldSerializeEventTypes()
        {
            return EventTypes != DefaultEventTypes;
        }

        private void ResetSources()
        {
            Sources = DefaultSources;
        }

        private bool ShouldSerializeSources()
        {
            return Sources.Length != 0;
        }

        #endregion

        #endregion

		// For ComVisible
		#pragma warning disable 108
        Type _AESubscriptionFilter.GetType() { return GetType(); }
		#pragma warning restore 108
    }
}
