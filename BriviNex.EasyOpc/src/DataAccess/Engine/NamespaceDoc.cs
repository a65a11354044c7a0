using System.Diagnostics.CodeAnalysis;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    // This class supplies NAmespace documentation.
    // See http://www.codeproject.com/Articles/49631/Code-Documentation-Man-Your-Project-Needs-One-Today

    /// <summary>
    /// Engine for OPC DA transactions.
    /// </summary>
    /// <remarks>
    /// <para>The <see cref="BriviNex.EasyOpc.DataAccess.Engine"/> namespace contains engine components for
    /// OPC DA transactions.</para>
    /// </remarks>
    /// <example>
    /// The following examples show how to use the types in this namespace.
    /// </example>
    /// <seealso cref="DaEngine"/>
    class NamespaceDoc
    {
    }
}
