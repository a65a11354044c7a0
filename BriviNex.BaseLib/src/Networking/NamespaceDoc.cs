/*
 * Declares an empty internal class, with no members, in the Networking namespace.
 */
namespace BriviNex.BaseLib.Networking
{

internal class NamespaceDoc
{
}

}
