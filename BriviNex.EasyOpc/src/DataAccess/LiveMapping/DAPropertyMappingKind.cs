namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// Specifies which part of the result of an OPC Data Access property operation is mapped to the target member.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum DAPropertyMappingKind
    {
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

        /// <summary>
        /// The value of the property.
        /// </summary>
        Value,
    }
}
