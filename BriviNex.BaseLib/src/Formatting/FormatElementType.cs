using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Formatting
{
    /// <summary>
    /// A type of format element.
    /// </summary>
    [ComVisible(false)]
    public enum FormatElementType
    {
        /// <summary>
        /// Literal.
        /// </summary>
        Literal,

        /// <summary>
        /// A custom format.
        /// </summary>
        CustomFormat
    }
}
