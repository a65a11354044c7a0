namespace BriviNex.BaseLib.Connectivity.Point.Composition
{
    // Include namespace into the documentation even if only containing internal elements.
    class NamespaceDoc
    {
    }
}
