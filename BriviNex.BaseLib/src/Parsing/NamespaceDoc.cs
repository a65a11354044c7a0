namespace BriviNex.BaseLib.Parsing
{
    /// <summary>
    /// Namespace-level documentation. This class is not intended to be used directly from your code.
    /// </summary>

    internal class NamespaceDoc
    {
    }
}
