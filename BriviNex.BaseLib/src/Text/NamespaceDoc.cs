using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Text
{
    /// <summary>
    /// Classes and interfaces supporting advanced text and encoding conversion.
    /// </summary>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
