namespace BriviNex.BaseLib.Persistence
{
    /// <summary>
    /// Not for user code.
    /// </summary>
    internal class NamespaceDoc {}
}
