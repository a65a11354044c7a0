namespace BriviNex.BaseLib.Security.Cryptography.X509Certificates.Extensions
{
    /// <summary>
    /// Not for user code.
    /// </summary>
    internal class NamespaceDoc {}
}
