using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Threading
{
    /// <summary>
    /// Classes supporting advanced threading scenarios.
    /// </summary>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
