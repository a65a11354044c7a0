using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Extensions
{
    /// <summary>
    /// Format of a type name
    /// </summary>
    [ComVisible(false)]
    public enum TypeNameFormat
    {
        /// <summary>
        /// None.
        /// </summary>
        None,

        /// <summary>
        /// Fully qualified name.
        /// </summary>
        FullyQualified,

        /// <summary>
        /// Unqualified type name.
        /// </summary>
        Unqualified,

        /// <summary>
        /// Qualified as needed.
        /// </summary>
        QualifiedAsNeeded,
    }
}
