using System.Diagnostics.CodeAnalysis;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
    // This class supplies NAmespace documentation.
    // See http://www.codeproject.com/Articles/49631/Code-Documentation-Man-Your-Project-Needs-One-Today

    /// <summary>
    /// OPC DA Address Space.
    /// </summary>
    /// <remarks>
    /// <para>The <see cref="BriviNex.EasyOpc.DataAccess.AddressSpace"/> namespace contains types that can be used
    /// to work with the OPC DA Address Space (AS) interface.</para>
    /// </remarks>
    /// <example>
    /// The following examples show how to use the types in this namespace.
    /// </example>
    /// <seealso cref="AddressSpaceExplorer"/>
    class NamespaceDoc
    {
    }
}
