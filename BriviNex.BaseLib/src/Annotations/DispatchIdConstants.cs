namespace BriviNex.BaseLib.Annotations
{
    /// <summary>
    /// COM dispatch identifiers of the members that COM interfaces repeat from <see cref="object"/>,
    /// and the first identifier of their own members.
    /// </summary>
    public enum DispatchIdConstants
    {
        /// <summary>
        /// The dispatch identifier of ToString.
        /// </summary>
        ToString = 0x60020000,

        /// <summary>
        /// The dispatch identifier of GetType.
        /// </summary>
        GetType = 0x60020003,

        /// <summary>
        /// The first dispatch identifier of the interface's own members.
        /// </summary>
        DynamicProperties = 0x60030000,
    }
}
