using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Threading.Tasks
{
    /// <summary>
    /// This class exists to have a place to attach namespace level documentation and attributes.
    /// </summary>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
