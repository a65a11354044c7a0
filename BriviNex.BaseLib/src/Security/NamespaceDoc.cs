namespace BriviNex.BaseLib.Security
{
    /// <summary>
    /// Not for user code.
    /// </summary>
    internal class NamespaceDoc {}
}
