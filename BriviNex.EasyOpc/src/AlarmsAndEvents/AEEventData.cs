/*
 * Holds one alarms-and-events notification as a mutable record that can be used from .NET code,
 * XML and COM. The public constructor and the checked setters reject nulls and out-of-range values
 * through Contract.Requires and AEUtilities. The local-time properties store nothing of their own:
 * they convert to and from the UTC values held in fields. The fields shared by every event type
 * are always compared and serialized, but the condition fields count in Equals, ReadXml and
 * WriteXml only when EventType is the Condition type, so those three methods must stay in step.
 * The explicit _AEEventData members adapt values for COM callers, and private
 * Reset/ShouldSerialize pairs serve designers by naming convention.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.DataAccess;


namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    // === Class AEEventData ===

    /// <summary>
    /// Contains event notification information.
    /// </summary>
    [Guid("54AC6592-B68F-4DC1-8586-597D200C266F")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AEEventData))]
    [ComVisible(true)]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib")]
    [Instances(typeof(AEEventData))]
    [Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AEEventDataInstances, BriviNex.EasyOpcClassicFactory")]
    [Designable]
    [Description("Contains event notification information.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Serializable]
    [CLSCompliant(true)]
    public sealed class AEEventData : _AEEventData, IXmlSerializable
    {
        // --- Constants ---

        // ReSharper disable InconsistentNaming
        private const string XmlNs = "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.AlarmsAndEvents";
        // ReSharper restore InconsistentNaming

        // --- Static properties ---

        /// <summary>
        /// Default value of the <see cref="ActiveTime" /> property (in UTC).
        /// </summary>
        public static DateTime DefaultActiveTime
        {
            get
            {
                // Zero ticks with Kind Utc is the DateTime.MinValue instant marked as UTC.
                // DateTime equality ignores Kind, so this still compares equal to
                // default(DateTime), which the parameterless constructor passes for both
                // timestamps.
                return new DateTime(0, DateTimeKind.Utc);
            }
        }

        private static DateTime DefaultActiveTimeLocal
        {
            get
            {
                // Converted on each read using the machine's current time zone, so the result can
                // differ between machines; ResetActiveTimeLocal and ShouldSerializeActiveTimeLocal
                // compare against it.
                return DefaultActiveTime.ToLocalTime();
            }
        }

        /// <summary>
        /// Default value of the <see cref="EventType" /> property.
        /// </summary>
        [NotNull]
        public static AEEventType DefaultEventType
        {
            get
            {
                // Built anew on every read, so each caller gets its own instance rather than a
                // shared one.
                return new AEEventType();
            }
        }

        /// <summary>
        /// Default value of the <see cref="Quality" /> property.
        /// </summary>
        [NotNull]
        public static DAQuality DefaultQuality
        {
            get
            {
                // Like DefaultEventType, this returns a fresh DAQuality on every read;
                // ResetQuality and ShouldSerializeQuality rely on it.
                return new DAQuality();
            }
        }

        /// <summary>
        /// Default value of the <see cref="Time" /> property.
        /// </summary>
        public static DateTime DefaultTime
        {
            get
            {
                // Same zero-tick UTC value as DefaultActiveTime; ResetTime and ShouldSerializeTime
                // use it.
                return new DateTime(0, DateTimeKind.Utc);
            }
        }

        private static DateTime DefaultTimeLocal
        {
            get
            {
                return DefaultTime.ToLocalTime();
            }
        }

        /// <summary>
        /// Returns a default instance of the <see cref="AEEventData"/> class.
        /// </summary>
        [NotNull]
        public static AEEventData Empty
        {
            get
            {
                // Each read yields a separate instance built by the parameterless constructor, so
                // changing one Empty result never affects another.
                return new AEEventData();
            }
        }


        // --- Static operators ---

        /// <summary>
        /// Tests whether the specified objects are equal.
        /// </summary>
        /// <param name="left">The first object to compare.</param>
        /// <param name="right">The second object to compare.</param>
        /// <returns>Returns <b>true</b> if the two objects are equal, <b>false</b> otherwise.</returns>
        public static bool operator ==([CanBeNull] AEEventData left, [CanBeNull] AEEventData right)
        {
            // The same reference, including both sides being null, counts as equal without calling
            // Equals.
            if (ReferenceEquals(left, right))
                return true;
            // Here exactly one side is null, so the two differ; this also keeps left.Equals below
            // from being called on null.
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;
            // Delegates to the override, which also requires both runtime types to match.
            return left.Equals(right);
        }

        /// <summary>
        /// Tests whether the specified objects are not equal.
        /// </summary>
        /// <param name="left">The first object to compare.</param>
        /// <param name="right">The second object to compare.</param>
        /// <returns>Returns <b>true</b> if the two objects are not equal, <b>false</b> otherwise.</returns>
        public static bool operator !=([CanBeNull] AEEventData left, [CanBeNull] AEEventData right)
        {
            // Defined through == so the two operators can never disagree.
            return !(left == right);
        }


        // --- Creation ---

        /// <summary>
        /// Initializes a new instance of the <see cref="AEEventData"/> class, with default data.
        /// </summary>
        public AEEventData()
            : this(
            "",
            default(DateTime),
            "",
            DefaultEventType,
            0,
            0,
            new AEAttributeValueDictionary(),
            "",
            "",
            false,
            false,
            false,
            DefaultQuality,
            false,
            default(DateTime),
            0,
            "")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <b>AEEventData</b> class.
        /// </summary>
        /// <param name="qualifiedSourceName">The source of event notification.</param>
        /// <param name="time">Time of the event occurrence, for conditions the time when the condition
        /// transitioned into the new state or sub-condition. In UTC.</param>
        /// <param name="message">Event notification message describing the event.</param>
        /// <param name="eventType">Simple, Condition-Related or Tracking event.</param>
        /// <param name="categoryId">Event category ID.</param>
        /// <param name="severity">Event severity, between 1 and 1000.</param>
        /// <param name="attributeValues">Vendor-specific event attributes.</param>
        /// <param name="conditionName">The name of the condition related to this event notification.</param>
        /// <param name="subconditionName">The name of the current sub-condition,
        /// for multi-state conditions. For single-state conditions, contains the condition name.</param>
        /// <param name="enabled">Flag indicating that the condition is enabled.</param>
        /// <param name="active">Flag indicating that the condition is active.</param>
        /// <param name="acknowledged">Flag indicating that the condition is acknowledged.</param>
        /// <param name="quality">Quality associated with the condition.</param>
        /// <param name="acknowledgeRequired">Flag indicating that the related condition requires acknowledgment
        /// of this event.</param>
        /// <param name="activeTime">Time that the condition became active (for single-state conditions), or
        /// the time of the transition into the current active sub-condition (for multi-state conditions). In UTC.</param>
        /// <param name="cookie">Server defined cookie associated with the event notification.</param>
        /// <param name="actorId">Actor ID.</param>
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        public AEEventData(
            [NotNull] string qualifiedSourceName,
            DateTime time,
            [NotNull] string message,
            [NotNull] AEEventType eventType,
            long categoryId,
            int severity,
            [NotNull] AEAttributeValueDictionary attributeValues,
            [NotNull] string conditionName,
            [NotNull] string subconditionName,
            bool enabled,
            bool active,
            bool acknowledged,
            [NotNull] DAQuality quality,
            bool acknowledgeRequired,
            DateTime activeTime,
            long cookie,
            [NotNull] string actorId)
        {
            // 1. Validate all arguments.
            {
                // Each Contract.Requires names the exception type and the parameter to report. All
                // checks run before any field is set, so a rejected call never leaves a partly
                // filled object. Severity is not checked in this block; its range is enforced by
                // the Severity setter in step 2.
                Contract.Requires<ArgumentNullException>(qualifiedSourceName != null, "qualifiedSourceName");
                // AEUtilities.IsValidTime decides which DateTime values count as UTC times; the
                // Time property's test attributes list local and unspecified-kind sample values as
                // rejected.
                Contract.Requires<ArgumentException>(AEUtilities.IsValidTime(time), "time");
                Contract.Requires<ArgumentNullException>(quality != null, "quality");
                Contract.Requires<ArgumentNullException>(message != null, "message");
                Contract.Requires<ArgumentNullException>(eventType != null, "eventType");
                // The CategoryId test attributes show the accepted range: 0 and 4294967295 pass,
                // while -1 and 4294967296 are rejected.
                Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidCategoryId(categoryId), "categoryId");
                Contract.Requires<ArgumentNullException>(attributeValues != null, "attributeValues");
                Contract.Requires<ArgumentNullException>(conditionName != null, "conditionName");
                Contract.Requires<ArgumentNullException>(subconditionName != null, "subconditionName");
                Contract.Requires<ArgumentNullException>(quality != null, "quality");
                Contract.Requires<ArgumentException>(AEUtilities.IsValidTime(activeTime), "activeTime");
                // Cookie has the same test values as CategoryId, from 0 to 4294967295.
                Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidCookie(cookie), "cookie");
                Contract.Requires<ArgumentNullException>(actorId != null, "actorId");
            }

            // 2. Store values.
            this._qualifiedSourceName = qualifiedSourceName;
            // Strings are written straight to their fields because step 1 already rejected nulls.
            // The other values go through their setters, which run their own checks again.
            this.Time = time;
            this._message = message;
            this.EventType = eventType;
            this.CategoryId = categoryId;
            // This is the only range check severity gets during construction. The setter accepts 0
            // as well as 1 to 1000, which is why the parameterless constructor can pass 0.
            this.Severity = severity;
            // The dictionary reference is stored as given, so later changes the caller makes to
            // that dictionary show up in this event.
            this.AttributeValues = attributeValues;
            this._conditionName = conditionName;
            this._subconditionName = subconditionName;
            this.Enabled = enabled;
            this.Active = active;
            this.Acknowledged = acknowledged;
            this.Quality = quality;
            this.AcknowledgeRequired = acknowledgeRequired;
            this.ActiveTime = activeTime;
            this.Cookie = cookie;
            this._actorId = actorId;
        }


        // --- Properties ---

        /// <summary>
        /// The source of event notification.
        /// </summary>
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("The source of event notification.")]
        [DefaultValue("")]
        public string QualifiedSourceName
        {
            get
            {
                return this._qualifiedSourceName;
            }
            set
            {
                // Null is refused, but an empty string is accepted and is the default.
                Contract.Requires<ArgumentNullException>(value != null, "value");

                this._qualifiedSourceName = value;
            }
        }

        /// <summary>
        /// Time of the event occurrence - for conditions, time that the condition transitioned into the new state or sub-condition. In UTC.
        /// </summary>
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
        [Description("Time of the event occurrence - for conditions, time that the condition transitioned into the new state or sub-condition. In UTC.")]
        public DateTime Time
        {
            get
            {
                return this._time;
            }
            set
            {
                // Rejects values that AEUtilities does not treat as UTC. Callers holding local
                // times should use TimeLocal, which converts before storing.
                Contract.Requires<ArgumentException>(AEUtilities.IsValidTime(value), "value");

                this._time = value;
            }
        }

        /// <summary>
        /// Time of the event occurrence - for conditions, time that the condition transitioned into the new state or sub-condition. In local time.
        /// </summary>
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        [Description("Time of the event occurrence - for conditions, time that the condition transitioned into the new state or sub-condition. In local time.")]
        public DateTime TimeLocal
        {
            // Nothing is stored for this property: the value is derived from Time on every read.
            // It is hidden from XML and designer serialization, so only the UTC value is
            // persisted.
            get
            {
                return this.Time.ToLocalTime();
            }
            set
            {
                // The value must pass IsValidTimeLocal before conversion, and the Time setter then
                // checks the converted value again. Example: in a UTC+2 zone, a local 14:00 is
                // stored in Time as 12:00 UTC.
                Contract.Requires<ArgumentException>(AEUtilities.IsValidTimeLocal(value), "value");
                this.Time = value.ToUniversalTime();
            }
        }

        /// <summary>
        /// Event notification message describing the event.
        /// </summary>
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("Event notification message describing the event.")]
        [DefaultValue("")]
        public string Message
        {
            get
            {
                return this._message;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");

                this._message = value;
            }
        }

        /// <summary>
        /// Simple, Condition-Related, or Tracking event.
        /// </summary>
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AEEventTypeInstances, BriviNex.EasyOpcClassicFactory")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("Simple, Condition-Related, or Tracking event.")]
        public AEEventType EventType
        {
            get
            {
                return this._eventType;
            }
            set
            {
                // Null is refused. This value later decides whether Equals, ReadXml and WriteXml
                // handle the condition fields.
                Contract.Requires<ArgumentNullException>(value != null, "value");

                this._eventType = value;
            }
        }

        /// <summary>
        /// Event category ID.
        /// </summary>
        [PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue(1000L)]
        [ValidValue(99999999L)]
        [ValidValue(4294967294L)]
        [ValidValue(4294967295L)]
        [InvalidValue(-9223372036854775808L, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(-2147483648, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(4294967296L, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(9223372036854775807L, typeof (ArgumentOutOfRangeException))]
        [Description("Event category ID.")]
        [DefaultValue(0)]
        public long CategoryId
        {
            get
            {
                return this._categoryId;
            }
            set
            {
                // A long holds the full unsigned 32-bit range that the COM view maps onto int; see
                // the explicit _AEEventData.CategoryId.
                Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidCategoryId(value), "value");
                this._categoryId = value;
            }
        }

        /// <summary>
        /// Event severity (1..1000).
        /// </summary>
        [PropertyBehavior(true)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2)]
        [ValidValue(500)]
        [ValidValue(999)]
        [ValidValue(1000)]
        [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-222222, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(1001, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(333333333, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(2147483647, typeof(ArgumentOutOfRangeException))]
        [Description("Event severity (1..1000).")]
        [DefaultValue(0)]
        public int Severity
        {
            get
            {
                return this._severity;
            }
            set
            {
                // Unlike the other checks, this one passes no parameter name. Because allowZero is
                // true, 0 is accepted alongside 1 to 1000: for example, 0 and 1000 pass, while
                // 1001 and -1 fail.
                Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidEventSeverity(value, allowZero: true));

                this._severity = value;
            }
        }

        /// <summary>
        /// Vendor-specific event attributes.
        /// </summary>
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValues(typeof(AEAttributeValueDictionary))]
        [ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AEAttributeValueDictionaryInstances, BriviNex.EasyOpcClassicFactory")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("Vendor-specific event attributes.")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public AEAttributeValueDictionary AttributeValues
        {
            get
            {
                return this._attributeValues;
            }
            set
            {
                // Only null is refused; an empty dictionary is valid and is what the parameterless
                // constructor supplies.
                Contract.Requires<ArgumentNullException>(value != null, "value");
                this._attributeValues = value;
            }
        }

        /// <summary>
        /// The name of the condition related to this event notification.
        /// </summary>
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("The name of the condition related to this event notification.")]
        [DefaultValue("")]
        public string ConditionName
        {
            get
            {
                return this._conditionName;
            }
            set
            {
                // ConditionName is kept for every event, but Equals and WriteXml ignore it unless
                // EventType is Condition.
                Contract.Requires<ArgumentNullException>(value != null, "value");

                this._conditionName = value;
            }
        }

        /// <summary>
        /// The name of the current sub-condition, for multi-state conditions. For a single-state condition, this contains the condition name.
        /// </summary>
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("The name of the current sub-condition, for multi-state conditions. For a single-state condition, this contains the condition name.")]
        [DefaultValue("")]
        public string SubconditionName
        {
            get
            {
                return this._subconditionName;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");

                this._subconditionName = value;
            }
        }

        /// <summary>
        /// New state of the condition: The condition is enabled.
        /// </summary>
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        [Description("New state of the condition: The condition is enabled.")]
        [DefaultValue(false)]
        public bool Enabled { get; set; }

        /// <summary>
        /// New state of the condition: The condition is active.
        /// </summary>
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        [Description("New state of the condition: The condition is active.")]
        [DefaultValue(false)]
        public bool Active { get; set; }

        /// <summary>
        /// New state of the condition: The condition is acknowledged.
        /// </summary>
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        [Description("New state of the condition: The condition is acknowledged.")]
        [DefaultValue(false)]
        public bool Acknowledged { get; set; }

        /// <summary>
        /// Quality associated with the condition.
        /// </summary>
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DAQualityInstances, BriviNex.EasyOpcClassicFactory")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("Quality associated with the condition.")]
        public DAQuality Quality
        {
            get
            {
                return this._quality;
            }
            set
            {
                // Like the other condition fields, Quality counts in Equals and the XML methods
                // only when EventType is Condition.
                Contract.Requires<ArgumentNullException>(value != null, "value");
                this._quality = value;
            }
        }

        /// <summary>
        /// This flag indicates that the related condition requires acknowledgment of this event.
        /// </summary>
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        [Description("This flag indicates that the related condition requires acknowledgment of this event.")]
        [DefaultValue(false)]
        public bool AcknowledgeRequired { get; set; }

        /// <summary>
        /// Time that the condition became active (for single-state conditions), or the time of the transition into the current sub-condition (for multi-state conditions). In UTC.
        /// </summary>
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
        [Description("Time that the condition became active (for single-state conditions), or the time of the transition into the current sub-condition (for multi-state conditions). In UTC.")]
        public DateTime ActiveTime
        {
            get
            {
                return this._activeTime;
            }
            set
            {
                // Same UTC rule as Time; the parameterless constructor passes default(DateTime)
                // here too.
                Contract.Requires<ArgumentException>(AEUtilities.IsValidTime(value), "value");
                this._activeTime = value;
            }
        }

        /// <summary>
        /// Time that the condition became active (for single-state conditions), or the time of the transition into the current sub-condition (for multi-state conditions). In local time.
        /// </summary>
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        [Description("Time that the condition became active (for single-state conditions), or the time of the transition into the current sub-condition (for multi-state conditions). In local time.")]
        public DateTime ActiveTimeLocal
        {
            get
            {
                // Derived from ActiveTime on each read and not persisted, mirroring TimeLocal.
                return this.ActiveTime.ToLocalTime();
            }
            set
            {
                // The value is checked as a local time, converted to UTC, and then checked again
                // by the ActiveTime setter.
                Contract.Requires<ArgumentException>(AEUtilities.IsValidTimeLocal(value), "value");
                this.ActiveTime = value.ToUniversalTime();
            }
        }

        /// <summary>
        /// Server defined cookie associated with the event notification.
        /// </summary>
        [PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue(1000L)]
        [ValidValue(99999999L)]
        [ValidValue(4294967294L)]
        [ValidValue(4294967295L)]
        [InvalidValue(-9223372036854775808L, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(4294967296L, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(9223372036854775807L, typeof(ArgumentOutOfRangeException))]
        [Description("Server defined cookie associated with the event notification.")]
        [DefaultValue(0)]
        public long Cookie
        {
            get
            {
                return this._cookie;
            }
            set
            {
                // Uses the same 0 to 4294967295 test range as CategoryId, and the COM side applies
                // the same int reinterpretation.
                Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidCookie(value), "value");
                this._cookie = value;
            }
        }

        /// <summary>
        /// Actor ID.
        /// </summary>
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("Actor ID.")]
        [DefaultValue("")]
        public string ActorId
        {
            get
            {
                return this._actorId;
            }
            set
            {
                // Unlike the condition fields, ActorId is compared and serialized for every event
                // type.
                Contract.Requires<ArgumentNullException>(value != null, "value");
                this._actorId = value;
            }
        }


        // --- Methods ---

        /// <summary>
        /// Tests whether this instance and a specified object are equal.
        /// </summary>
        /// <returns>Returns <b>true</b> if the value specified is equal to the current instance, <b>false</b> otherwise.</returns>
        /// <param name="obj">The object to be compared.</param>
        public override bool Equals(object obj)
        {
            // Check whether other object is null or it is not of the same type.
            if (obj == null || this.GetType() != obj.GetType())
                return false;

            // The exact-type check above guarantees that this cast succeeds.
            AEEventData other = (AEEventData) obj;

            // These are the fields shared by all event types. EventType and AttributeValues are
            // compared with their own == operators, so those types define what counts as equal for
            // them.
            bool result = other.QualifiedSourceName == this.QualifiedSourceName &&
                other.Time == this.Time &&
                other.Message == this.Message &&
                other.EventType == this.EventType &&
                other.CategoryId == this.CategoryId &&
                other.Severity == this.Severity &&
                other.ActorId == this.ActorId &&
                (other.AttributeValues == this.AttributeValues);
            if (!result)
                return false;

            // After the first block, both EventType values already compare equal, so testing
            // other's alone decides whether the condition fields matter. For any non-Condition
            // event, differing ConditionName, Quality or Cookie values do not make two instances
            // unequal.
            if (other.EventType != (AEEventType)AEEventTypes.Condition)
                return true;

            result = other.ConditionName == this.ConditionName &&
                other.SubconditionName == this.SubconditionName &&
                other.Enabled == this.Enabled &&
                other.Active == this.Active &&
                other.Acknowledged == this.Acknowledged &&
                other.Quality == this.Quality &&
                other.AcknowledgeRequired == this.AcknowledgeRequired &&
                other.ActiveTime == this.ActiveTime &&
                other.Cookie == this.Cookie;
            return result;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            // This type is mutable, so it must not override GetHashCode function [http://msdn.microsoft.com/en-us/library/ms173147.aspx]
            return 0;
        }

        /// <summary>
        /// Returns this value, translated into a human-readable string.
        /// </summary>
        public override string ToString()
        {
            // Example: severity 500 and message "Level high" give "500! Level high @", then Time
            // formatted in the current culture (still the UTC value, not converted), then "; " and
            // the text of Quality's own ToString.
            return string.Format(
                CultureInfo.CurrentCulture,
                "{0}! {1} @{2}; {3}",
                this.Severity,
                this.Message,
                this.Time,
                this.Quality);
        }

        /// <summary>
        /// This is a method required by the <see cref="IXmlSerializable"/> interface.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public XmlSchema GetSchema()
        {
            // Returning null is the usual answer for IXmlSerializable.GetSchema; this method
            // supplies no schema.
            return null;
        }

        /// <summary>
        /// This is a method required by the <see cref="IXmlSerializable"/> interface.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0")]
        public void ReadXml(XmlReader reader)
        {
            // MoveToContent skips whitespace and declarations to reach the wrapper element, and
            // ReadStartElement then consumes its start tag, leaving the reader on the first child.
            reader.MoveToContent();
            reader.ReadStartElement();
            // Child elements must appear in exactly the order WriteXml writes them, because each
            // ReadElementContentAs call expects the named element next and throws otherwise.
            // Values go through the property setters, so the same validation as in the constructor
            // applies.
            this.QualifiedSourceName = reader.ReadElementContentAsString("QualifiedSourceName", XmlNs) ?? "";
            this.Time = reader.ReadElementContentAsDateTime("Time", XmlNs);
            this.Message = reader.ReadElementContentAsString("Message", XmlNs) ?? "";
            // EventType must be read before the condition elements, because its value drives the
            // branch below.
            this.EventType = reader.DeserializeNotNull<AEEventType>("EventType", XmlNs);
            this.CategoryId = reader.ReadElementContentAsLong("CategoryId", XmlNs);
            this.Severity = reader.ReadElementContentAsInt("Severity", XmlNs);
            this.ActorId = reader.ReadElementContentAsString("ActorId", XmlNs) ?? "";
            this.AttributeValues = reader.DeserializeNotNull<AEAttributeValueDictionary>("AttributeValues", XmlNs);

            // Non-condition events carry no condition elements, so the wrapper's end tag comes
            // next. In that case the condition properties keep whatever values they held before
            // ReadXml was called.
            if (this.EventType != (AEEventType)AEEventTypes.Condition)
            {
                reader.ReadEndElement();
                return;
            }

            this.ConditionName = reader.ReadElementContentAsString("ConditionName", XmlNs) ?? "";
            this.SubconditionName = reader.ReadElementContentAsString("SubconditionName", XmlNs) ?? "";
            this.Enabled = reader.ReadElementContentAsBoolean("Enabled", XmlNs);
            this.Active = reader.ReadElementContentAsBoolean("Active", XmlNs);
            this.Acknowledged = reader.ReadElementContentAsBoolean("Acknowledged", XmlNs);
            this.Quality = reader.DeserializeNotNull<DAQuality>("Quality", XmlNs);
            this.AcknowledgeRequired = reader.ReadElementContentAsBoolean("AcknowledgeRequired", XmlNs);
            this.ActiveTime = reader.ReadElementContentAsDateTime("ActiveTime", XmlNs);
            this.Cookie = reader.ReadElementContentAsLong("Cookie", XmlNs);
            // Consumes the wrapper's end tag, so the caller's reader ends up after this element.
            reader.ReadEndElement();
        }

        /// <summary>
        /// This is a method required by the <see cref="IXmlSerializable"/> interface.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0")]
        public void WriteXml(XmlWriter writer)
        {
            // Only child elements are written here. The caller opens and closes the wrapper
            // element, which matches the ReadStartElement/ReadEndElement pair in ReadXml.
            writer.WriteElementString("QualifiedSourceName", XmlNs, this.QualifiedSourceName);
            // Utc mode writes the instant as UTC, and ActiveTime is written the same way.
            writer.WriteElementStringAsDateTime("Time", XmlNs, this.Time, XmlDateTimeSerializationMode.Utc);
            writer.WriteElementString("Message", XmlNs, this.Message);
            writer.Serialize("EventType", XmlNs, this.EventType);
            writer.WriteElementStringAsLong("CategoryId", XmlNs, this.CategoryId);
            writer.WriteElementStringAsInt("Severity", XmlNs, this.Severity);
            writer.WriteElementString("ActorId", XmlNs, this.ActorId);
            writer.Serialize("AttributeValues", XmlNs, this.AttributeValues);

            // This is the same condition test as in Equals and ReadXml. If it changed here but not
            // in ReadXml, the reader would expect elements that are not there.
            if (this.EventType != (AEEventType)AEEventTypes.Condition)
                return;

            writer.WriteElementString("ConditionName", XmlNs, this.ConditionName);
            writer.WriteElementString("SubconditionName", XmlNs, this.SubconditionName);
            writer.WriteElementStringAsBoolean("Enabled", XmlNs, this.Enabled);
            writer.WriteElementStringAsBoolean("Active", XmlNs, this.Active);
            writer.WriteElementStringAsBoolean("Acknowledged", XmlNs, this.Acknowledged);
            writer.Serialize("Quality", XmlNs, this.Quality);
            writer.WriteElementStringAsBoolean("AcknowledgeRequired", XmlNs, this.AcknowledgeRequired);
            writer.WriteElementStringAsDateTime("ActiveTime", XmlNs, this.ActiveTime, XmlDateTimeSerializationMode.Utc);
            writer.WriteElementStringAsLong("Cookie", XmlNs, this.Cookie);
        }


        // --- _AEEventData (local COM interface) ---

        string _AEEventData.DisplayString
        {
            // COM callers get the same text as ToString.
            get
            {
                return this.ToString();
            }
        }

        DateTime _AEEventData.ActiveTime
        {
            get
            {
                // OADateRoundtrip converts between the stored DateTime and the value exposed to
                // COM. On the way in, Take is told which Kind to apply, UTC here.
                return OADateRoundtrip.Give(this.ActiveTime);
            }
            set
            {
                this.ActiveTime = OADateRoundtrip.Take(value, DateTimeKind.Utc);
            }
        }

        DateTime _AEEventData.ActiveTimeLocal
        {
            get
            {
                return OADateRoundtrip.Give(this.ActiveTimeLocal);
            }
            set
            {
                // The incoming COM value is marked Local so the ActiveTimeLocal setter accepts it
                // and converts it to UTC.
                this.ActiveTimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local);
            }
        }

        string _AEEventData.ActorId
        {
            get
            {
                return this.ActorId;
            }
            set
            {
                // COM callers may pass null strings. Mapping them to an empty string keeps the
                // managed setter's null check from failing, and the other string members below do
                // the same.
                this.ActorId = value ?? "";
            }
        }

        int _AEEventData.CategoryId
        {
            get
            {
                // COM sees an int. With unchecked conversion, stored values above int.MaxValue
                // come out negative: for example, 4294967295 reads as -1.
                return (int)this.CategoryId;
            }
            set
            {
                // This reverses the getter: the int is reinterpreted as uint and then widened to
                // long, so -1 stores 4294967295, and every int lands inside the 0 to 4294967295
                // range.
                this.CategoryId = (uint)value;
            }
        }

        string _AEEventData.ConditionName
        {
            get
            {
                return this.ConditionName;
            }
            set
            {
                this.ConditionName = value ?? "";
            }
        }

        int _AEEventData.Cookie
        {
            get
            {
                // Cookie uses the same int/uint reinterpretation as CategoryId, in both
                // directions.
                return (int)this.Cookie;
            }
            set
            {
                this.Cookie = (uint)value;
            }
        }

        string _AEEventData.Message
        {
            get
            {
                return this.Message;
            }
            set
            {
                this.Message = value ?? "";
            }
        }

        string _AEEventData.QualifiedSourceName
        {
            get
            {
                return this.QualifiedSourceName;
            }
            set
            {
                this.QualifiedSourceName = value ?? "";
            }
        }

        string _AEEventData.SubconditionName
        {
            get
            {
                return this.SubconditionName;
            }
            set
            {
                this.SubconditionName = value ?? "";
            }
        }

        DateTime _AEEventData.Time
        {
            get
            {
                return OADateRoundtrip.Give(this.Time);
            }
            set
            {
                this.Time = OADateRoundtrip.Take(value, DateTimeKind.Utc);
            }
        }

        DateTime _AEEventData.TimeLocal
        {
            get
            {
                return OADateRoundtrip.Give(this.TimeLocal);
            }
            set
            {
                // Same pattern as ActiveTimeLocal: the value is marked Local on the way in and
                // stored as UTC.
                this.TimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local);
            }
        }

        Type _AEEventData.GetType()
        {
            // Forwards to object.GetType, returning the managed runtime type.
            return this.GetType();
        }


        // --- Reset and ShouldSerialize methods for the interfaces ---

        private void ResetActiveTime()
        {
            // System.ComponentModel finds Reset/ShouldSerialize pairs by name and uses them in
            // designers and property grids for properties that have no DefaultValue attribute.
            this.ActiveTime = DefaultActiveTime;
        }

        private bool ShouldSerializeActiveTime()
        {
            // DateTime != ignores Kind, so a stored default(DateTime) with unspecified kind also
            // counts as the default here.
            return this.ActiveTime != DefaultActiveTime;
        }

        private void ResetActiveTimeLocal()
        {
            // Goes through the local setter, which converts DefaultActiveTimeLocal back to UTC
            // before storing it.
            this.ActiveTimeLocal = DefaultActiveTimeLocal;
        }

        private bool ShouldSerializeActiveTimeLocal()
        {
            return this.ActiveTimeLocal != DefaultActiveTimeLocal;
        }

        private void ResetAttributeValues()
        {
            // Clears the current dictionary in place instead of assigning a new one, so anyone
            // else holding the same dictionary sees it emptied too.
            this.AttributeValues.Clear();
        }

        private bool ShouldSerializeAttributeValues()
        {
            // Any entry at all makes the attributes worth persisting; an empty dictionary is the
            // default.
            return this.AttributeValues.Count > 0;
        }

        private void ResetEventType()
        {
            // Assigns a fresh default instance through the setter, which also changes how Equals
            // and the XML methods treat the condition fields.
            this.EventType = DefaultEventType;
        }

        private bool ShouldSerializeEventType()
        {
            // Relies on AEEventType's != operator against a freshly built default instance.
            return this.EventType != DefaultEventType;
        }

        private void ResetQuality()
        {
            // Assigns a fresh default DAQuality through the checked setter.
            this.Quality = DefaultQuality;
        }

        private bool ShouldSerializeQuality()
        {
            return this.Quality != DefaultQuality;
        }

        private void ResetTime()
        {
            // Resets to the zero-tick UTC instant through the validating Time setter.
            this.Time = DefaultTime;
        }

        private bool ShouldSerializeTime()
        {
            return this.Time != DefaultTime;
        }

        private void ResetTimeLocal()
        {
            this.TimeLocal = DefaultTimeLocal;
        }

        private bool ShouldSerializeTimeLocal()
        {
            return this.TimeLocal != DefaultTimeLocal;
        }


        // --- Internal creation ---

        private AEEventData(object dummyVariable)
        {
        }


        // --- Instance fields ---

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private DateTime _activeTime;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private string _actorId;
        /// <summary>
        /// Held by reference: whatever the setter is given is kept, and ResetAttributeValues clears
        /// this same object.
        /// </summary>
        private AEAttributeValueDictionary _attributeValues;
        /// <summary>
        /// Kept as a long so the full 0 to 4294967295 range fits; the COM view reinterprets it as
        /// int.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private long _categoryId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private string _conditionName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private string _subconditionName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private long _cookie;
        /// <summary>
        /// Its value decides whether the condition fields are compared and serialized.
        /// </summary>
        private AEEventType _eventType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private string _message;
        private DAQuality _quality;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private string _qualifiedSourceName;
        /// <summary>
        /// Besides 1 to 1000, 0 is accepted, and it is the default.
        /// </summary>
        private int _severity;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private DateTime _time;
    }
}
