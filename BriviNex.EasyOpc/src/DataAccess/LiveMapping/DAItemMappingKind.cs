namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// Specifies which part of the result of an OPC Data Access item operation is mapped to the target member.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum DAItemMappingKind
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

        #region DA item properties

        /// <summary>
        /// The value, timestamp and quality of the item together.
        /// </summary>
        Vtq,

        /// <summary>
        /// The value of the item.
        /// </summary>
        Value,

        /// <summary>
        /// The timestamp of the item value (UTC).
        /// </summary>
        Timestamp,

        /// <summary>
        /// The timestamp of the item value (local time).
        /// </summary>
        TimestampLocal,

        /// <summary>
        /// The quality of the item value.
        /// </summary>
        Quality,

        #endregion
    }
}
