/*
 * Declares an empty internal class with no members in the Connectivity.Point namespace.
 */
namespace BriviNex.BaseLib.Connectivity.Point
{
    internal class NamespaceDoc
    {
    }
}
