namespace BriviNex.BaseLib.Security.Cryptography
{
    /// <summary>
    /// Not for user code.
    /// </summary>
    internal class NamespaceDoc {}
}
