using System;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess;
using System.Xml.Serialization;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    // --- P R E D E F I N E D   F I L E - D O   N O T   M O D I F Y ---

    /// <summary>
    /// Contains event notification information.
    /// </summary>
    [Guid("F4249D93-CDB2-43F8-B24A-884548148CCF")]
    [InterfaceKind(ComInterfaceKind.Predefined)]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Description("Contains event notification information.")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [CLSCompliant(false)]
    public interface _AEEventData
    {
        // --- Object methods ---

        /// <override></override>
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        string ToString();

        /// <override></override>
        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        bool Equals([CanBeNull] object obj);

        /// <override></override>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <override></override>
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [CanBeNull]
        Type GetType();

        /// <override></override>
        [CanBeNull]
        [DispId(0)]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// The source of event notification.
        /// </summary>
        [NotNull]
        string QualifiedSourceName { [Description("The source of event notification.")] get; [CanBeNull] set; }

        /// <summary>
        /// Time of the event occurrence - for conditions, time that the condition transitioned into the new state or sub-condition. In UTC.
        /// </summary>
        DateTime Time { [Description("Time of the event occurrence - for conditions, time that the condition transitioned into the new state or sub-condition. In UTC.")] get; set; }

        /// <summary>
        /// Time of the event occurrence - for conditions, time that the condition transitioned into the new state or sub-condition. In local time.
        /// </summary>
        DateTime TimeLocal { [Description("Time of the event occurrence - for conditions, time that the condition transitioned into the new state or sub-condition. In local time.")] get; set; }

        /// <summary>
        /// Event notification message describing the event.
        /// </summary>
        [NotNull]
        string Message { [Description("Event notification message describing the event.")] get; [CanBeNull] set; }

        /// <summary>
        /// Simple, Condition-Related, or Tracking event.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        AEEventType EventType { [Description("Simple, Condition-Related, or Tracking event.")] get; set; }

        /// <summary>
        /// Event category ID.
        /// </summary>
        int CategoryId { [Description("Event category ID.")] get; set; }

        /// <summary>
        /// Event severity (1..1000).
        /// </summary>
        int Severity { [Description("Event severity (1..1000).")] get; set; }

        /// <summary>
        /// Vendor-specific event attributes.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        AEAttributeValueDictionary AttributeValues { [Description("Vendor-specific event attributes.")] get; set; }

        /// <summary>
        /// The name of the condition related to this event notification.
        /// </summary>
        [NotNull]
        string ConditionName { [Description("The name of the condition related to this event notification.")] get; [CanBeNull] set; }

        /// <summary>
        /// The name of the current sub-condition, for multi-state conditions. For a single-state condition,
        /// this contains the condition name.
        /// </summary>
        [NotNull]
        string SubconditionName { [Description("The name of the current sub-condition, for multi-state conditions. For a single-state condition, this contains the condition name.")] get; [CanBeNull] set; }

        /// <summary>
        /// New state of the condition: The condition is enabled.
        /// </summary>
        bool Enabled { [Description("New state of the condition: The condition is enabled.")] get; set; }

        /// <summary>
        /// New state of the condition: The condition is active.
        /// </summary>
        bool Active { [Description("New state of the condition: The condition is active.")] get; set; }

        /// <summary>
        /// New state of the condition: The condition is acknowledged.
        /// </summary>
        bool Acknowledged { [Description("New state of the condition: The condition is acknowledged.")] get; set; }

        /// <summary>
        /// Quality associated with the condition.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        DAQuality Quality { [Description("Quality associated with the condition.")] get; set; }

        /// <summary>
        /// This flag indicates that the related condition requires acknowledgment of this event.
        /// </summary>
        bool AcknowledgeRequired { [Description("This flag indicates that the related condition requires acknowledgment of this event.")] get; set; }

        /// <summary>
        /// Time that the condition became active (for single-state conditions), or the time of the transition into
        /// the current sub-condition (for multi-state conditions). In UTC.
        /// </summary>
        DateTime ActiveTime { [Description("Time that the condition became active (for single-state conditions), or the time of the transition into the current sub-condition (for multi-state conditions). In UTC.")] get; set; }

        /// <summary>
        /// Time that the condition became active (for single-state conditions), or the time of the transition into
        /// the current sub-condition (for multi-state conditions). In local time.
        /// </summary>
        DateTime ActiveTimeLocal { [Description("Time that the condition became active (for single-state conditions), or the time of the transition into the current sub-condition (for multi-state conditions). In local time.")] get; set; }

        /// <summary>
        /// Server defined cookie associated with the event notification.
        /// </summary>
        int Cookie { [Description("Server defined cookie associated with the event notification.")] get; set; }

        /// <summary>
        /// Actor ID.
        /// </summary>
        [NotNull]
        string ActorId { [Description("Actor ID.")] get; [CanBeNull] set; }
    }
}
