namespace BriviNex.BaseLib.ComInterop
{
    /// <summary>
    /// Contains definitions related to COM interoperability.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
