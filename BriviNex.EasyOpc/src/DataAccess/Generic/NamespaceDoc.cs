/*
 * Declares an empty internal class in the generic namespace, with no members or behavior.
 */
namespace BriviNex.EasyOpc.DataAccess.Generic
{
    internal class NamespaceDoc
    {
    }
}
