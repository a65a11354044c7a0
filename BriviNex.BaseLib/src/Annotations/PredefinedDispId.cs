namespace BriviNex.BaseLib.Annotations
{
    /// <summary>
    /// Predefined COM dispatch identifiers.
    /// </summary>
    public static class PredefinedDispId
    {
        /// <summary>
        /// The dispatch identifier of the default member (DISPID_VALUE).
        /// </summary>
        public const int Value = 0;
    }
}
