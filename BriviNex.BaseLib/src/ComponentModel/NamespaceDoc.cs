// "Dummy" class to hange namespace documenatation

namespace BriviNex.BaseLib.ComponentModel
{
    /// <summary>
    /// Exists only to hold the namespace documentation; it has no members and is never created.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
