namespace BriviNex.EasyOpc.AlarmsAndEvents.LiveMapping
{
    /// <summary>
    /// Specifies categories of properties that can be bound to an event.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum AEEventMappingKind
    {
        #region Common properties

        /// <summary>
        /// Result of the operation (success or failure).
        /// </summary>
        Result,

        /// <summary>
        /// The error code if the operation failed.
        /// </summary>
        ErrorCode,

        /// <summary>
        /// The exception if the operation failed with it, or <see langword="null"/>.
        /// </summary>
        Exception,

        /// <summary>
        /// The error message if the operation failed, or <see cref="System.String.Empty"/>.
        /// </summary>
        ErrorMessage,

        /// <summary>
        /// Human-readable information about operation status.
        /// </summary>
        StatusInfo,

        #endregion

        #region AE event properties
        /// <summary>
        /// Fully qualified source name.
        /// </summary>
        QualifiedSourceName,

        /// <summary>
        /// Timestamp of the event.
        /// </summary>
        Time,

        /// <summary>
        /// Message associated with the event.
        /// </summary>
        Message,

        /// <summary>
        /// Type of event.
        /// </summary>
        EventType,

        /// <summary>
        /// Category of the event.
        /// </summary>
        CategoryId,

        /// <summary>
        /// Severity of event.
        /// </summary>
        Severity,

        /// <summary>
        /// Attributes of the event.
        /// </summary>
        AttributeValues,

        /// <summary>
        /// Attributes of the event.
        /// </summary>
        Value,

        /// <summary>
        /// Condition name.
        /// </summary>
        ConditionName,

        /// <summary>
        /// Subcondition name.
        /// </summary>
        SubconditionName,

        /// <summary>
        /// Enabled flag.
        /// </summary>
        Enabled,

        /// <summary>
        /// Active flag.
        /// </summary>
        Active,

        /// <summary>
        /// Acknowledged flag.
        /// </summary>
        Acknowledged,

        /// <summary>
        /// Quality.
        /// </summary>
        Quality,

        /// <summary>
        /// Acknowledge required.
        /// </summary>
        AcknowledgeRequired,

        /// <summary>
        /// Active time.
        /// </summary>
        ActiveTime,

        /// <summary>
        /// Cookie
        /// </summary>
        Cookie,

        /// <summary>
        /// ActorID
        /// </summary>
        ActorId,

        #endregion
    }
}
