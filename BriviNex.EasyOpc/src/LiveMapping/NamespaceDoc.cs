namespace BriviNex.EasyOpc.LiveMapping
{
    // This dummy class cannot be removed because for some reason the namespace would not get documented.
    // ReSharper disable once InconsistentNaming
    /// Namespace documentation.
    internal class NamespaceDoc
    {
    }
}
