/*
 * Holds a mutable snapshot of one alarm condition's state: its sub-condition list, attribute
 * values, flags, quality, four timestamps, and the acknowledger and comment strings. Both
 * constructors and every deserialization path assign through the public property setters. Those
 * setters reject null references and times that fail AEUtilities.IsValidTime, so every route into
 * the object enforces the same rules. The local-time properties store nothing of their own: they
 * convert to and from the UTC fields and delegate to the UTC setters. Binary serialization
 * (GetObjectData with the private constructor) and XML serialization (WriteXml with ReadXml) must
 * list the same values under the same names, and XML must also keep the same order. The explicit
 * interface members adapt the object for COM clients, and the private Reset/ShouldSerialize pairs
 * compare each property with the static defaults.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents
{
// ReSharper disable once RedundantUsingDirective
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
// ReSharper disable once RedundantUsingDirective
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;


/// <summary>
/// Contains current state information about an OPC condition instance.
/// </summary>
/// <seealso cref="T:BriviNex.EasyOpc.AlarmsAndEvents.AEConditionState"/>
/// <conditionalref path="CLASSIC"/>
[ComVisible(true), ComDefaultInterface(typeof(_AEConditionState)), ClassInterface(ClassInterfaceType.None)]
[Guid("2FF5B789-FCF1-4321-A4D5-2D5BB2E0B341")]
[Description("Contains current state information about an OPC condition instance.")]
[Serializable]
[Designable]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[KnownType(typeof(AESubconditionElement))]
[KnownType(typeof(AESubconditionElementCollection))]
[KnownType(typeof(AEAttributeValueDictionary))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AEConditionStateInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[CLSCompliant(true)]
public sealed class AEConditionState :
    _AEConditionState, ISerializable
#pragma warning disable 618
    , IXmlSerializable
#pragma warning restore 618
{

    /// <summary>
    /// Default acknowledge time for new instances. For local time use <see cref="DefaultAcknowledgeTimeLocal"/>.
    /// </summary>
    public static DateTime DefaultAcknowledgeTime
    {
        // Tick zero marked as UTC, which is midnight on 1 January of year 1. Each get builds a new
        // value. DateTime equality compares ticks only, so a zero-tick time of any kind equals
        // this default.
        get { return new DateTime(0L, DateTimeKind.Utc); }
    }

    /// <summary>
    /// Default active time for new instances. For local time use <see cref="DefaultActiveTimeLocal"/>.
    /// </summary>
    public static DateTime DefaultActiveTime
    {
        get { return new DateTime(0L, DateTimeKind.Utc); }
    }

    /// <summary>
    /// Default inactive time for new instances. For local time use <see cref="DefaultInactiveTimeLocal"/>.
    /// </summary>
    public static DateTime DefaultInactiveTime
    {
        get { return new DateTime(0L, DateTimeKind.Utc); }
    }

    /// <summary>
    /// Default quality for new instances.
    /// </summary>
    [NotNull]
    public static DAQuality DefaultQuality
    {
        // Each get returns a new DAQuality, so no caller can change a shared default. Whether two
        // such instances compare equal is decided by DAQuality itself.
        get { return new DAQuality(); }
    }

    /// <summary>
    /// Default subcondition active time for new instances. For local time use
    /// <see cref="DefaultSubconditionActiveTimeLocal"/>.
    /// </summary>
    public static DateTime DefaultSubconditionActiveTime
    {
        // Same zero-tick UTC value as the other time defaults; each default is kept separate so
        // its Reset/ShouldSerialize pair can refer to it by name.
        get { return new DateTime(0L, DateTimeKind.Utc); }
    }

    /// <summary>
    /// Test two values for equality.
    /// </summary>
    /// <param name="conditionState1">
    /// The first object.
    /// </param>
    /// <param name="conditionState2">
    /// The second object.
    /// </param>
    /// <returns>
    /// <c>true</c> if the objects are equal.
    /// </returns>
    public static bool operator ==([CanBeNull] AEConditionState conditionState1, [CanBeNull] AEConditionState conditionState2)
    {
        // Covers the same instance and the case where both sides are null; both count as equal.
        if (ReferenceEquals(conditionState1, conditionState2))
            return true;
        // Exactly one side is null at this point, because the both-null case returned above.
        if (ReferenceEquals(conditionState1, null) || ReferenceEquals(conditionState2, null))
            return false;
        // Both sides are non-null, so the member-by-member comparison in Equals decides.
        return conditionState1.Equals(conditionState2);
    }

    /// <summary>
    /// Test two values for inequality.
    /// </summary>
    /// <param name="conditionState1">
    /// The first object.
    /// </param>
    /// <param name="conditionState2">
    /// The second object.
    /// </param>
    /// <returns>
    /// <c>true</c> if the objects are unequal.
    /// </returns>
    public static bool operator !=([CanBeNull] AEConditionState conditionState1, [CanBeNull] AEConditionState conditionState2)
    {
        // Defined as the negation of ==, so the two operators can never disagree.
        return !(conditionState1 == conditionState2);
    }

    /// <summary>
    /// Default acknowledge time for new instances, in local time.
    /// </summary>
    private static DateTime DefaultAcknowledgeTimeLocal
    {
        // Local view of tick zero. In zones ahead of UTC the result moves forward by the offset.
        // In zones behind UTC it would fall before DateTime.MinValue, and ToLocalTime clamps it
        // there instead of throwing.
        get { return DefaultAcknowledgeTime.ToLocalTime(); }
    }

    /// <summary>
    /// Default active time for new instances, in local time.
    /// </summary>
    private static DateTime DefaultActiveTimeLocal
    {
        get { return DefaultActiveTime.ToLocalTime(); }
    }

    /// <summary>
    /// Default inactive time for new instances, in local time.
    /// </summary>
    private static DateTime DefaultInactiveTimeLocal
    {
        get { return DefaultInactiveTime.ToLocalTime(); }
    }

    /// <summary>
    /// Default subcondition active time for new instances, in local time.
    /// </summary>
    private static DateTime DefaultSubconditionActiveTimeLocal
    {
        get { return DefaultSubconditionActiveTime.ToLocalTime(); }
    }


    // Namespace used for every element that ReadXml and WriteXml touch. Changing it makes
    // previously written XML unreadable, because ReadXml matches elements by name and namespace.
    private const string XmlNs = "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.AlarmsAndEvents";

    #region Members

    // UTC backing fields. They are only written through setters that require IsValidTime, so each
    // holds a value that passed that check.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DateTime _activeTime;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DateTime _subconditionActiveTime;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DateTime _inactiveTime;
    // Never null. The constructor and the public setters reject null, and the COM setters turn
    // null into "" before it gets here.
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _acknowledgerId;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DateTime _acknowledgeTime;
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _comment;
    // These references are stored exactly as passed in, not copied. The state shares the
    // collections and quality object with whoever supplied them, so outside changes show up here.
    private AESubconditionElementCollection _subconditionElements;
    private AEAttributeValueDictionary _attributeValues;
    private DAQuality _quality;

    #endregion


    #region Construction

    /// <summary>
    /// Parameterless constructor.
    /// </summary>
    public AEConditionState()
        : this(new AESubconditionElementCollection(), new AEAttributeValueDictionary(), null, false, false, false, DefaultQuality,
            default(DateTime), default(DateTime), default(DateTime), default(DateTime), "", "")
    {
    }

    /// <summary>
    /// Constructor accepting the initial property values.
    /// </summary>
    /// <param name="subconditionElements">
    /// A value for the <see cref="SubconditionElements"/> property.
    /// </param>
    /// <param name="attributeValues">
    /// A value for the <see cref="AttributeValues"/> property.
    /// </param>
    /// <param name="activeSubcondition">
    /// A value for the <see cref="ActiveSubcondition"/> property.
    /// </param>
    /// <param name="enabled">
    /// A value for the <see cref="Enabled"/> property.
    /// </param>
    /// <param name="active">
    /// A value for the <see cref="Active"/> property.
    /// </param>
    /// <param name="acknowledged">
    /// A value for the <see cref="Acknowledged"/> property.
    /// </param>
    /// <param name="quality">
    /// A value for the <see cref="Quality"/> property.
    /// </param>
    /// <param name="activeTime">
    /// A value for the <see cref="ActiveTime"/> property.
    /// </param>
    /// <param name="subconditionActiveTime">
    /// A value for the <see cref="SubconditionActiveTime"/> property.
    /// </param>
    /// <param name="inactiveTime">
    /// A value for the <see cref="InactiveTime"/> property.
    /// </param>
    /// <param name="acknowledgeTime">
    /// A value for the <see cref="AcknowledgeTime"/> property.
    /// </param>
    /// <param name="acknowledgerId">
    /// A value for the <see cref="AcknowledgerId"/> property.
    /// </param>
    /// <param name="comment">
    /// A value for the <see cref="Comment"/> property.
    /// </param>
    public AEConditionState(
        [NotNull] AESubconditionElementCollection subconditionElements,
        [NotNull] AEAttributeValueDictionary attributeValues,
        [CanBeNull] AESubconditionElement activeSubcondition,
        bool enabled,
        bool active,
        bool acknowledged,
        [NotNull] DAQuality quality,
        DateTime activeTime,
        DateTime subconditionActiveTime,
        DateTime inactiveTime,
        DateTime acknowledgeTime,
        [NotNull] string acknowledgerId,
        [NotNull] string comment)
    {
        #region Contracts
        // All preconditions run before any assignment. A null collection, a null quality, a null
        // string or an invalid time throws before the object is used.
        Contract.Requires<ArgumentNullException>(subconditionElements != null, "subconditionElements");
        Contract.Requires<ArgumentNullException>(attributeValues != null, "attributeValues");
        Contract.Requires<ArgumentNullException>(quality != null, "quality");
        // Each time must pass IsValidTime. The UTC setters called below repeat the same check.
        Contract.Requires<ArgumentException>(AEUtilities.IsValidTime(activeTime), "activeTime");
        Contract.Requires<ArgumentException>(AEUtilities.IsValidTime(subconditionActiveTime), "subconditionActiveTime");
        Contract.Requires<ArgumentException>(AEUtilities.IsValidTime(inactiveTime), "inactiveTime");
        Contract.Requires<ArgumentException>(AEUtilities.IsValidTime(acknowledgeTime), "acknowledgeTime");
        Contract.Requires<ArgumentNullException>(acknowledgerId != null, "acknowledgerId");
        Contract.Requires<ArgumentNullException>(comment != null, "comment");
        #endregion

        // Assigned through the properties, so the setter checks also run; the order of these
        // assignments does not matter because no setter reads another property.
        SubconditionElements = subconditionElements;
        AttributeValues = attributeValues;
        ActiveSubcondition = activeSubcondition;
        Enabled = enabled;
        Active = active;
        Acknowledged = acknowledged;
        Quality = quality;
        ActiveTime = activeTime;
        SubconditionActiveTime = subconditionActiveTime;
        InactiveTime = inactiveTime;
        AcknowledgeTime = acknowledgeTime;
        // The two strings go straight into their fields because the contracts above have already
        // rejected null.
        _acknowledgerId = acknowledgerId;
        _comment = comment;
    }

    /// <summary>
    /// Constructor for serialization.
    /// </summary>
    /// <param name="info">
    /// The <see cref="SerializationInfo"/> to populate with data.
    /// </param>
    /// <param name="context">
    /// The destination (see <see cref="StreamingContext"/>) for this serialization.
    /// </param>
    private AEConditionState([NotNull] SerializationInfo info, StreamingContext context)
        : this()
    {
        // This runs after this(), so every field first holds the parameterless defaults and is
        // then overwritten. The key names must match those written in GetObjectData exactly.
        SubconditionElements = info.GetObjectNotNull<AESubconditionElementCollection>("SubconditionElements");
        AttributeValues = info.GetObjectNotNull<AEAttributeValueDictionary>("AttributeValues");
        // Read with the plain GetObject rather than the not-null variant, because a stored null is
        // allowed for this property.
        ActiveSubcondition = info.GetObject<AESubconditionElement>("ActiveSubcondition");
        Enabled = info.GetBoolean("Enabled");
        Active = info.GetBoolean("Active");
        Acknowledged = info.GetBoolean("Acknowledged");
        Quality = info.GetObjectNotNull<DAQuality>("Quality");
        // Stored times pass through the UTC setters, so a stream holding a time that fails
        // IsValidTime throws here instead of producing an invalid object.
        ActiveTime = info.GetDateTime("ActiveTime");
        SubconditionActiveTime = info.GetDateTime("SubconditionActiveTime");
        InactiveTime = info.GetDateTime("InactiveTime");
        AcknowledgeTime = info.GetDateTime("AcknowledgeTime");
        // Strings also go through their setters, so the null rule holds for deserialized instances
        // too.
        AcknowledgerId = info.GetStringNotNull("AcknowledgerId");
        Comment = info.GetStringNotNull("Comment");
    }

    #endregion


    #region Properties

    /// <summary>
    /// Sub-conditions defined for this condition.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
    [Description("Sub-conditions defined for this condition.")]
    [PropertyBehavior(true)]
    [ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AESubconditionElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public AESubconditionElementCollection SubconditionElements
    {
        get
        {
            // Returns the live collection, not a copy, so changes a caller makes to it change this
            // state.
            return _subconditionElements;
        }
        set
        {
            // Replacing the collection swaps the reference only. The previous collection is left
            // untouched and may still be held elsewhere.
            Contract.Requires<ArgumentNullException>(value != null, "value");
            _subconditionElements = value;
        }
    }

    /// <summary>
    /// Attributes associated with latest event notification for this condition.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
    [Description("Attributes associated with latest event notification for this condition.")]
    [PropertyBehavior(true)]
    [ValidValues(typeof(AEAttributeValueDictionary))]
    [ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AEAttributeValueDictionaryInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public AEAttributeValueDictionary AttributeValues
    {
        get
        {
            return _attributeValues;
        }
        set
        {
            Contract.Requires<ArgumentNullException>(value != null, "value");
            // Stores the caller's dictionary itself; Equals and GetHashCode read it element by
            // element, so its content, not its identity, matters.
            _attributeValues = value;
        }
    }

    /// <summary>
    /// Currently active sub-condition, for multi-state conditions which are active. For a single-state condition,
    /// this contains the information about the condition itself.
    /// </summary>
    [DefaultValue(null)]
    [Description("Currently active sub-condition, for multi-state conditions which are active. For a single-state condition, this contains the information about the condition itself.")]
    [PropertyBehavior(true)]
    [ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AESubconditionElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValue(null)]
    public AESubconditionElement ActiveSubcondition { get; set; }

    /// <summary>
    /// The condition is enabled.
    /// </summary>
    [DefaultValue(false)]
    [Description("The condition is enabled.")]
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    public bool Enabled { get; set; }

    /// <summary>
    /// The condition is active.
    /// </summary>
    [DefaultValue(false)]
    [Description("The condition is active.")]
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    public bool Active { get; set; }

    /// <summary>
    /// The condition is acknowledged.
    /// </summary>
    [DefaultValue(false)]
    [Description("The condition is acknowledged.")]
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    public bool Acknowledged { get; set; }

    /// <summary>
    /// Quality associated with the condition state.
    /// </summary>
    [Description("Quality associated with the condition state.")]
    [PropertyBehavior(true)]
    [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DAQualityInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public DAQuality Quality
    {
        get
        {
            return _quality;
        }
        set
        {
            Contract.Requires<ArgumentNullException>(value != null, "value");
            // Null is rejected; a non-null quality is stored by reference like the collections.
            _quality = value;
        }
    }

    /// <summary>
    /// Time of the most recent transition into the condition. There may be transitions among the sub-conditions
    /// which are more recent. In UTC.
    /// </summary>
    [Description("Time of the most recent transition into the condition. There may be transitions among the sub-conditions which are more recent. In UTC.")]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(true)]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    public DateTime ActiveTime
    {
        get { return _activeTime; }
        set
        {
            // A value that fails IsValidTime throws ArgumentException and leaves the stored time
            // unchanged.
            Contract.Requires<ArgumentException>(AEUtilities.IsValidTime(value), "value");
            _activeTime = value;
        }
    }

    /// <summary>
    /// Time of the most recent transition into the condition. There may be transitions among the sub-conditions
    /// which are more recent. In local time.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Description("Time of the most recent transition into the condition. There may be transitions among the sub-conditions which are more recent. In local time.")]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(false)]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    [XmlIgnore]
    public DateTime ActiveTimeLocal
    {
        // Derived on every read from the UTC field. There is no local-time storage, so this can
        // never drift from ActiveTime.
        get { return ActiveTime.ToLocalTime(); }
        set
        {
            // The local value is checked with IsValidTimeLocal, converted to UTC, and then checked
            // again by the UTC setter. For example, 10:00 local in a UTC+2 zone is stored as 08:00
            // UTC and read back as 10:00.
            Contract.Requires<ArgumentException>(AEUtilities.IsValidTimeLocal(value), "value");
            ActiveTime = value.ToUniversalTime();
        }
    }

    /// <summary>
    /// Time of the most recent transition into active subcondition. This is the time value which must be
    /// specified when acknowledging the condition.
    /// In UTC.
    /// </summary>
    [Description("Time of the most recent transition into active subcondition. This is the time value which must be specified when acknowledging the condition. In UTC.")]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(true)]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    public DateTime SubconditionActiveTime
    {
        get { return _subconditionActiveTime; }
        set
        {
            Contract.Requires<ArgumentException>(AEUtilities.IsValidTime(value), "value");
            // Same UTC-only rule as ActiveTime; the local counterpart below feeds this setter
            // after conversion.
            _subconditionActiveTime = value;
        }
    }

    /// <summary>
    /// Time of the most recent transition into active subcondition. This is the time value which must be
    /// specified when acknowledging the condition.
    /// In local time.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Description("Time of the most recent transition into active subcondition. This is the time value which must be specified when acknowledging the condition. In local time.")]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(false)]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    [XmlIgnore]
    public DateTime SubconditionActiveTimeLocal
    {
        // Converted on each read, so the result follows the machine's current time zone rules.
        get { return SubconditionActiveTime.ToLocalTime(); }
        set
        {
            Contract.Requires<ArgumentException>(AEUtilities.IsValidTimeLocal(value), "value");
            // Goes through SubconditionActiveTime, so both the local and the UTC validity checks
            // apply.
            SubconditionActiveTime = value.ToUniversalTime();
        }
    }

    /// <summary>
    /// Time of the most recent transition out of this condition.
    /// In UTC.
    /// </summary>
    [Description("Time of the most recent transition out of this condition. In UTC.")]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(true)]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    public DateTime InactiveTime
    {
        get { return _inactiveTime; }
        set
        {
            Contract.Requires<ArgumentException>(AEUtilities.IsValidTime(value), "value");
            // Rejects anything IsValidTime refuses; only the UTC value is ever stored.
            _inactiveTime = value;
        }
    }

    /// <summary>
    /// Time of the most recent transition out of this condition.
    /// In local time.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Description("Time of the most recent transition out of this condition. In local time.")]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(false)]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    [XmlIgnore]
    public DateTime InactiveTimeLocal
    {
        // Read-only view computed from InactiveTime; setting it writes InactiveTime.
        get { return InactiveTime.ToLocalTime(); }
        set
        {
            Contract.Requires<ArgumentException>(AEUtilities.IsValidTimeLocal(value), "value");
            // Converts to UTC before storing; the UTC setter validates the converted value again.
            InactiveTime = value.ToUniversalTime();
        }
    }

    /// <summary>
    /// The time of the most recent acknowledgment of this condition (of any sub-condition).
    /// In UTC.
    /// </summary>
    [Description("The time of the most recent acknowledgment of this condition (of any sub-condition). In UTC.")]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(true)]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    public DateTime AcknowledgeTime
    {
        get { return _acknowledgeTime; }
        set
        {
            Contract.Requires<ArgumentException>(AEUtilities.IsValidTime(value), "value");
            // Same validation rule as the other UTC times; Reset and ShouldSerialize compare this
            // value with DefaultAcknowledgeTime.
            _acknowledgeTime = value;
        }
    }

    /// <summary>
    /// The time of the most recent acknowledgment of this condition (of any sub-condition).
    /// In local time.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Description("The time of the most recent acknowledgment of this condition (of any sub-condition). In local time.")]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(false)]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    [XmlIgnore]
    public DateTime AcknowledgeTimeLocal
    {
        // Local view derived from AcknowledgeTime on each read.
        get { return AcknowledgeTime.ToLocalTime(); }
        set
        {
            Contract.Requires<ArgumentException>(AEUtilities.IsValidTimeLocal(value), "value");
            // Local input is validated, converted to UTC and passed to the UTC setter.
            AcknowledgeTime = value.ToUniversalTime();
        }
    }

    /// <summary>
    /// This is the ID of the client who last acknowledged this condition.
    /// </summary>
    [DefaultValue("")]
    [NotNull]
    [Description("This is the ID of the client who last acknowledged this condition.")]
    [PropertyBehavior(true)]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public string AcknowledgerId
    {
        get
        {
            return _acknowledgerId;
        }
        set
        {
            // Null is refused here. Empty text is accepted and is also the default.
            Contract.Requires<ArgumentNullException>(value != null, "value");
            _acknowledgerId = value;
        }
    }

    /// <summary>
    /// The comment string passed in by the client who last acknowledged this condition.
    /// </summary>
    [DefaultValue("")]
    [NotNull]
    [Description("The comment string passed in by the client who last acknowledged this condition.")]
    [PropertyBehavior(true)]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public string Comment
    {
        get
        {
            return _comment;
        }
        set
        {
            // Same rule as AcknowledgerId: any string except null, including "".
            Contract.Requires<ArgumentNullException>(value != null, "value");
            _comment = value;
        }
    }

    #endregion


    #region Standard interface

    /// <summary>
    /// This member overrides <see cref="object.Equals(object)"/>.
    /// </summary>
    /// <conditionalref path="CLASSIC"/>
    public override bool Equals(object obj)
    {
        // Requires the exact same runtime type, so null or any other type gives false before the
        // cast below.
        if (obj == null || GetType() != obj.GetType())
            return false;
        var instance = (AEConditionState) obj;

        // Both collections are compared element by element in enumeration order with
        // SequenceEqual, so the same elements in a different order count as unequal. The times
        // compare ticks only and ignore DateTime.Kind. The other members use their own ==
        // operators.
        var result =
            instance.SubconditionElements.SequenceEqual(SubconditionElements) &&
            instance.AttributeValues.SequenceEqual(AttributeValues) &&
            instance.ActiveSubcondition == ActiveSubcondition &&
            instance.Enabled == Enabled &&
            instance.Active == Active &&
            instance.Acknowledged == Acknowledged &&
            instance.Quality == Quality &&
            instance.ActiveTime == ActiveTime &&
            instance.SubconditionActiveTime == SubconditionActiveTime &&
            instance.InactiveTime == InactiveTime &&
            instance.AcknowledgeTime == AcknowledgeTime &&
            instance.AcknowledgerId == AcknowledgerId &&
            instance.Comment == Comment;

        return result;
    }

    /// <summary>
    /// This member overrides <see cref="object.GetHashCode"/>.
    /// </summary>
    /// <conditionalref path="CLASSIC"/>
    public override int GetHashCode()
    {
        // Combines member hashes with XOR, and the collections are hashed by content to match the
        // element-wise Equals. XOR lets equal parts cancel out. true hashes to 1, so Enabled and
        // Active both true give 1^1=0, the same as both false. The hash changes whenever a
        // property changes, so an instance must not be mutated while it is a key in a hashed
        // collection.
        return
            SubconditionElements.HashCodeOfElements() ^
            AttributeValues.HashCodeOfElements() ^
            (ActiveSubcondition == null ? 0 : ActiveSubcondition.GetHashCode()) ^
            Enabled.GetHashCode() ^
            Active.GetHashCode() ^
            Acknowledged.GetHashCode() ^
            Quality.GetHashCode() ^
            ActiveTime.GetHashCode() ^
            SubconditionActiveTime.GetHashCode() ^
            InactiveTime.GetHashCode() ^
            AcknowledgeTime.GetHashCode() ^
            AcknowledgerId.GetHashCode() ^
            Comment.GetHashCode();
    }

    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize this object.
    /// </summary>
    /// <conditionalref path="CLASSIC"/>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [SecurityCritical]
    public void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        #region Contracts
        // Only non-null info is accepted; the entries below are then added in the same order the
        // serialization constructor reads them, although the keys, not the order, are what must
        // match.
        Contract.Requires(info != null);
        #endregion

        info.AddValue("SubconditionElements", SubconditionElements);
        info.AddValue("AttributeValues", AttributeValues);
        // May store null, which the serialization constructor reads back with the plain GetObject.
        info.AddValue("ActiveSubcondition", ActiveSubcondition);
        info.AddValue("Enabled", Enabled);
        info.AddValue("Active", Active);
        info.AddValue("Acknowledged", Acknowledged);
        // The cast to object selects the AddValue(string, object) overload, so Quality is stored
        // as an object graph.
        info.AddValue("Quality", (object)Quality);
        // Times are stored as DateTime values, and the serialization constructor reads them back
        // through the validating setters.
        info.AddValue("ActiveTime", ActiveTime);
        info.AddValue("SubconditionActiveTime", SubconditionActiveTime);
        info.AddValue("InactiveTime", InactiveTime);
        info.AddValue("AcknowledgeTime", AcknowledgeTime);
        info.AddValue("AcknowledgerId", AcknowledgerId);
        info.AddValue("Comment", Comment);
    }

    #endregion


    #region IXmlSerializable Members

    /// <summary>
    /// This member implements the <see cref="IXmlSerializable"/> interface.
    /// </summary>
    /// <conditionalref path="CLASSIC"/>
    public XmlSchema GetSchema()
    {
        // No schema is supplied; the XML layout is defined only by the order of elements in
        // WriteXml and ReadXml.
        return null;
    }

    /// <summary>
    /// This member implements the <see cref="IXmlSerializable"/> interface.
    /// </summary>
    /// <conditionalref path="CLASSIC"/>
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public void ReadXml(XmlReader reader)
    {
        // MoveToContent skips any leading whitespace or declarations to reach the wrapper element,
        // and ReadStartElement consumes it. The children must then arrive in exactly the order
        // WriteXml writes them; a missing or misplaced element makes the reader throw.
        reader.MoveToContent();
        reader.ReadStartElement();
        SubconditionElements = reader.DeserializeNotNull<AESubconditionElementCollection>("SubconditionElements", XmlNs);
        AttributeValues = reader.DeserializeNotNull<AEAttributeValueDictionary>("AttributeValues", XmlNs);
        // This element is optional because WriteXml leaves it out when the value is null. If it is
        // absent, the property keeps whatever value it had before this call.
        if (reader.IsStartElement("ActiveSubcondition", XmlNs))
        {
            ActiveSubcondition = reader.Deserialize<AESubconditionElement>("ActiveSubcondition", XmlNs);
        }
        // The three flags are read as xsd:boolean content in a fixed sequence.
        Enabled = reader.ReadElementContentAsBoolean("Enabled", XmlNs);
        Active = reader.ReadElementContentAsBoolean("Active", XmlNs);
        Acknowledged = reader.ReadElementContentAsBoolean("Acknowledged", XmlNs);
        Quality = reader.DeserializeNotNull<DAQuality>("Quality", XmlNs);
        // Each time goes through its UTC setter, so a value that fails IsValidTime throws while
        // reading.
        ActiveTime = reader.ReadElementContentAsDateTime("ActiveTime", XmlNs);
        SubconditionActiveTime = reader.ReadElementContentAsDateTime("SubconditionActiveTime", XmlNs);
        InactiveTime = reader.ReadElementContentAsDateTime("InactiveTime", XmlNs);
        AcknowledgeTime = reader.ReadElementContentAsDateTime("AcknowledgeTime", XmlNs);
        // Goes through the setter, and ?? guarantees a non-null value reaches it; an empty element
        // yields "".
        AcknowledgerId = reader.ReadElementContentAsString("AcknowledgerId", XmlNs) ?? "";
        Comment = reader.ReadElementContentAsString("Comment", XmlNs) ?? "";
        // Consumes the wrapper's end tag, which leaves the reader positioned after this object for
        // the next sibling.
        reader.ReadEndElement();
    }

    /// <summary>
    /// This member implements the <see cref="IXmlSerializable"/> interface.
    /// </summary>
    /// <conditionalref path="CLASSIC"/>
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public void WriteXml(XmlWriter writer)
    {
        // Writes only the child elements; the enclosing start and end tags are written by the
        // caller, which is why ReadXml consumes a wrapper that this method never writes.
        writer.Serialize("SubconditionElements", XmlNs, SubconditionElements);
        writer.Serialize("AttributeValues", XmlNs, AttributeValues);
        // A null ActiveSubcondition produces no element at all, which is what ReadXml's
        // IsStartElement test relies on.
        if (ActiveSubcondition != null)
        {
            writer.Serialize("ActiveSubcondition", XmlNs, ActiveSubcondition);
        }
        // Flags are written as xsd:boolean text in the same sequence ReadXml expects.
        writer.WriteElementStringAsBoolean("Enabled", XmlNs, Enabled);
        writer.WriteElementStringAsBoolean("Active", XmlNs, Active);
        writer.WriteElementStringAsBoolean("Acknowledged", XmlNs, Acknowledged);
        writer.Serialize("Quality", XmlNs, Quality);
        // Times are written in UTC mode, matching the UTC values the setters allow; ReadXml then
        // feeds them back through the same setters.
        writer.WriteElementStringAsDateTime("ActiveTime", XmlNs, ActiveTime, XmlDateTimeSerializationMode.Utc);
        writer.WriteElementStringAsDateTime("SubconditionActiveTime", XmlNs, SubconditionActiveTime, XmlDateTimeSerializationMode.Utc);
        writer.WriteElementStringAsDateTime("InactiveTime", XmlNs, InactiveTime, XmlDateTimeSerializationMode.Utc);
        writer.WriteElementStringAsDateTime("AcknowledgeTime", XmlNs, AcknowledgeTime, XmlDateTimeSerializationMode.Utc);
        // Strings are written as plain element text; an empty string becomes an empty element,
        // which reads back as "".
        writer.WriteElementString("AcknowledgerId", XmlNs, AcknowledgerId);
        writer.WriteElementString("Comment", XmlNs, Comment);
    }

    #endregion


    #region Explicit _AEConditionState members

    // The COM display string is whatever ToString returns. This class does not override ToString,
    // so that is the full type name.
    string _AEConditionState.DisplayString
    {
        // The string is marshalled to COM as a BSTR.
        [return: MarshalAs(UnmanagedType.BStr)]
        get
        {
            return ToString();
        }
    }

    string _AEConditionState.AcknowledgerId
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        get { return AcknowledgerId; }
        // A null BSTR from COM becomes "", so the public setter's null check never throws for COM
        // callers.
        [param: In, MarshalAs(UnmanagedType.BStr)]
        set { AcknowledgerId = value ?? ""; }
    }

    DateTime _AEConditionState.ActiveTime
    {
        // COM dates pass through OADateRoundtrip. Take is given UTC kind here so the value suits
        // the UTC setter's validity check.
        get { return OADateRoundtrip.Give(ActiveTime); }
        set { ActiveTime = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
    }

    DateTime _AEConditionState.ActiveTimeLocal
    {
        get { return OADateRoundtrip.Give(ActiveTimeLocal); }
        // Local variants pass Local kind to Take, so the value matches what the local setter's
        // IsValidTimeLocal check expects.
        set { ActiveTimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
    }

    DateTime _AEConditionState.SubconditionActiveTime
    {
        get { return OADateRoundtrip.Give(SubconditionActiveTime); }
        // Same pattern as ActiveTime: Give on read, Take with UTC kind on write.
        set { SubconditionActiveTime = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
    }

    DateTime _AEConditionState.SubconditionActiveTimeLocal
    {
        get { return OADateRoundtrip.Give(SubconditionActiveTimeLocal); }
        // Local kind on write; the local setter converts to UTC before storing.
        set { SubconditionActiveTimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
    }

    DateTime _AEConditionState.InactiveTime
    {
        get { return OADateRoundtrip.Give(InactiveTime); }
        // Routed through InactiveTime, so validation still applies to COM input.
        set { InactiveTime = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
    }

    DateTime _AEConditionState.InactiveTimeLocal
    {
        get { return OADateRoundtrip.Give(InactiveTimeLocal); }
        // Stores nothing here; the local setter converts and stores the UTC value.
        set { InactiveTimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
    }

    DateTime _AEConditionState.AcknowledgeTime
    {
        get { return OADateRoundtrip.Give(AcknowledgeTime); }
        // UTC kind, then the validating AcknowledgeTime setter.
        set { AcknowledgeTime = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
    }

    DateTime _AEConditionState.AcknowledgeTimeLocal
    {
        get { return OADateRoundtrip.Give(AcknowledgeTimeLocal); }
        // Local kind, then the local setter that converts to UTC.
        set { AcknowledgeTimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
    }

    string _AEConditionState.Comment
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        get { return Comment; }
        // Null from COM is mapped to "" to satisfy the Comment setter's non-null rule.
        [param: In, MarshalAs(UnmanagedType.BStr)]
        set { Comment = value ?? ""; }
    }

    #endregion


    #region Property reset & should serialize methods

    // These private Reset and ShouldSerialize methods follow the System.ComponentModel naming
    // convention that designers find by reflection. Reset restores the default, and
    // ShouldSerialize returns true only when the value differs from that default.
    private void ResetAcknowledgeTime()
    {
        AcknowledgeTime = DefaultAcknowledgeTime;
    }

    private bool ShouldSerializeAcknowledgeTime()
    {
        // DateTime != compares ticks only, so any zero-tick time, whatever its kind, counts as the
        // default and is not serialized.
        return AcknowledgeTime != DefaultAcknowledgeTime;
    }

    private void ResetAcknowledgeTimeLocal()
    {
        AcknowledgeTimeLocal = DefaultAcknowledgeTimeLocal;
    }

    private bool ShouldSerializeAcknowledgeTimeLocal()
    {
        // Both sides are converted with ToLocalTime in the same way, so a stored default always
        // compares equal to the local default.
        return AcknowledgeTimeLocal != DefaultAcknowledgeTimeLocal;
    }

    private void ResetActiveTime()
    {
        ActiveTime = DefaultActiveTime;
    }

    private bool ShouldSerializeActiveTime()
    {
        return ActiveTime != DefaultActiveTime;
    }

    private void ResetActiveTimeLocal()
    {
        // Goes through the local setter, so the default's local view must pass IsValidTimeLocal
        // before it is converted back to UTC.
        ActiveTimeLocal = DefaultActiveTimeLocal;
    }

    private bool ShouldSerializeActiveTimeLocal()
    {
        return ActiveTimeLocal != DefaultActiveTimeLocal;
    }

    private void ResetAttributeValues()
    {
        // Clears the existing dictionary in place instead of replacing it, so anyone else holding
        // the same dictionary also sees it emptied.
        AttributeValues.Clear();
    }

    private bool ShouldSerializeAttributeValues()
    {
        // Content-based, not default-based: any entry at all makes the dictionary worth
        // serializing.
        return AttributeValues.Count > 0;
    }

    private void ResetInactiveTime()
    {
        InactiveTime = DefaultInactiveTime;
    }

    private bool ShouldSerializeInactiveTime()
    {
        return InactiveTime != DefaultInactiveTime;
    }

    private void ResetInactiveTimeLocal()
    {
        InactiveTimeLocal = DefaultInactiveTimeLocal;
    }

    private bool ShouldSerializeInactiveTimeLocal()
    {
        return InactiveTimeLocal != DefaultInactiveTimeLocal;
    }

    private void ResetQuality()
    {
        // Assigns a new DAQuality rather than a shared instance.
        Quality = DefaultQuality;
    }

    private bool ShouldSerializeQuality()
    {
        // Whether a quality equal in content to the default counts as unchanged depends on how
        // DAQuality defines !=.
        return Quality != DefaultQuality;
    }

    private void ResetSubconditionActiveTime()
    {
        SubconditionActiveTime = DefaultSubconditionActiveTime;
    }

    private bool ShouldSerializeSubconditionActiveTime()
    {
        // Tick comparison as for the other times, so a zero-tick value is treated as unset.
        return SubconditionActiveTime != DefaultSubconditionActiveTime;
    }

    private void ResetSubconditionActiveTimeLocal()
    {
        // Resets through the local setter, which converts the local default back to UTC.
        SubconditionActiveTimeLocal = DefaultSubconditionActiveTimeLocal;
    }

    private bool ShouldSerializeSubconditionActiveTimeLocal()
    {
        return SubconditionActiveTimeLocal != DefaultSubconditionActiveTimeLocal;
    }

    private void ResetSubconditionElements()
    {
        // Clears in place, like ResetAttributeValues, affecting every holder of the same
        // collection.
        SubconditionElements.Clear();
    }

    private bool ShouldSerializeSubconditionElements()
    {
        // True as soon as the collection holds one element.
        return SubconditionElements.Count > 0;
    }

    #endregion


    #region ModelSafeObject

#pragma warning disable 618
    // The interface declares its own GetType so COM clients can ask for the runtime type.
    Type _AEConditionState.GetType()
#pragma warning restore 618
    {
        // Forwards to object.GetType, so COM callers receive the same Type object as managed code.
        return GetType();
    }

    #endregion

}
}
