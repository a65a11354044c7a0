using System;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.DataAccess;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    // --- P R E D E F I N E D   F I L E - D O   N O T   M O D I F Y ---

    /// <summary>
    /// Contains current state information about an OPC condition instance.
    /// </summary>
    [Guid("A2307389-54A9-4B4A-AFBD-93687184C59A")]
    [InterfaceKind(ComInterfaceKind.Predefined)]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Description("Contains current state information about an OPC condition instance.")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [CLSCompliant(false)]
    public interface _AEConditionState
    {
        // --- Object methods ---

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

        // --- Fields ---

        /// <override></override>
        [CanBeNull]
        [DispId(0)]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Sub-conditions defined for this condition.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        AESubconditionElementCollection SubconditionElements { [Description("Sub-conditions defined for this condition.")] get; set; }

        /// <summary>
        /// Attributes associated with latest event notification for this condition.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        AEAttributeValueDictionary AttributeValues { [Description("Attributes associated with latest event notification for this condition.")] get; set; }

        /// <summary>
        /// Currently active sub-condition, for multi-state conditions which are active.
        /// For a single-state condition, this contains the information about the condition itself.
        /// </summary>
        [CanBeNull]
        AESubconditionElement ActiveSubcondition { [Description("Currently active sub-condition, for multi-state conditions which are active. For a single-state condition, this contains the information about the condition itself.")] get; set; }

        /// <summary>
        /// The condition is enabled.
        /// </summary>
        bool Enabled { [Description("The condition is enabled.")] get; set; }

        /// <summary>
        /// The condition is active.
        /// </summary>
        bool Active { [Description("The condition is active.")] get; set; }

        /// <summary>
        /// The condition is acknowledged.
        /// </summary>
        bool Acknowledged { [Description("The condition is acknowledged.")] get; set; }

        /// <summary>
        /// Quality associated with the condition state.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        DAQuality Quality { [Description("Quality associated with the condition state.")] get; set; }

        /// <summary>
        /// Time of the most recent transition into the condition. There may be transitions among the sub-conditions
        /// which are more recent. In UTC.
        /// </summary>
        DateTime ActiveTime { [Description("Time of the most recent transition into the condition. There may be transitions among the sub-conditions which are more recent. In UTC.")] get; set; }

        /// <summary>
        /// Time of the most recent transition into the condition. There may be transitions among the sub-conditions
        /// which are more recent. In local time.
        /// </summary>
        DateTime ActiveTimeLocal { [Description("Time of the most recent transition into the condition. There may be transitions among the sub-conditions which are more recent. In local time.")] get; set; }

        /// <summary>
        /// Time of the most recent transition into active subcondition. This is the time value which must be specified
        /// when acknowledging the condition. In UTC.
        /// </summary>
        DateTime SubconditionActiveTime { [Description("Time of the most recent transition into active subcondition. This is the time value which must be specified when acknowledging the condition. In UTC.")] get; set; }

        /// <summary>
        /// Time of the most recent transition into active subcondition. This is the time value which must be specified
        /// when acknowledging the condition. In local time.
        /// </summary>
        DateTime SubconditionActiveTimeLocal { [Description("Time of the most recent transition into active subcondition. This is the time value which must be specified when acknowledging the condition. In local time.")] get; set; }

        /// <summary>
        /// Time of the most recent transition out of this condition. In UTC.
        /// </summary>
        DateTime InactiveTime { [Description("Time of the most recent transition out of this condition. In UTC.")] get; set; }

        /// <summary>
        /// Time of the most recent transition out of this condition. In local time.
        /// </summary>
        DateTime InactiveTimeLocal { [Description("Time of the most recent transition out of this condition. In local time.")] get; set; }

        /// <summary>
        /// The time of the most recent acknowledgment of this condition (of any sub-condition). In UTC.
        /// </summary>
        DateTime AcknowledgeTime { [Description("The time of the most recent acknowledgment of this condition (of any sub-condition). In UTC.")] get; set; }

        /// <summary>
        /// The time of the most recent acknowledgment of this condition (of any sub-condition). In local time.
        /// </summary>
        DateTime AcknowledgeTimeLocal { [Description("The time of the most recent acknowledgment of this condition (of any sub-condition). In local time.")] get; set; }

        /// <summary>
        /// This is the ID of the client who last acknowledged this condition.
        /// </summary>
        [NotNull]
        string AcknowledgerId { [Description("This is the ID of the client who last acknowledged this condition.")] get; [CanBeNull] set; }

        /// <summary>
        /// The comment string passed in by the client who last acknowledged this condition.
        /// </summary>
        [NotNull]
        string Comment { [Description("The comment string passed in by the client who last acknowledged this condition.")] get; [CanBeNull] set; }
    }
}
