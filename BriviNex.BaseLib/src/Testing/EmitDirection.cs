namespace BriviNex.BaseLib.Testing
{
    /// <summary>
    /// The direction in which a property value is passed when the property is emitted.
    /// </summary>
    public enum EmitDirection
    {
        /// <summary>
        /// The value is passed in.
        /// </summary>
        In,

        /// <summary>
        /// The value is passed out.
        /// </summary>
        Out,

        /// <summary>
        /// The value is passed in and out.
        /// </summary>
        InOut,
    }
}
