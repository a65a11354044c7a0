using System.Diagnostics.CodeAnalysis;

#if BRIVINEX_SUPPRESS_DEBUGGER_BROWSABLE
using System.Diagnostics;
#endif

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Namespace doc.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1052:StaticHolderTypesShouldBeSealed")]
#if BRIVINEX_SUPPRESS_DEBUGGER_BROWSABLE
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
#endif
    internal class NamespaceDoc
    {
    }
}
