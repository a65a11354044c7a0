namespace BriviNex.BaseLib.Utilities {
    /// <summary>
    /// Holds the documentation of the <c>BriviNex.BaseLib.Utilities</c> namespace.
    /// </summary>
    internal class NamespaceDoc {
    }
}
