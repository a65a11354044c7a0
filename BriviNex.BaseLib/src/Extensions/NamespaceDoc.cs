namespace BriviNex.BaseLib.Extensions
{
    /// <summary>
    /// <para>
    /// The <see cref="N:BriviNex.BaseLib.Extensions"/> namespace (<c>BriviNex.BaseLibExtensions</c> assembly)
    /// provides extender methods for various common .NET Framework tasks. </para>
    /// <para>
    /// Many of these tasks are connected to Windows Forms, that is why these extender methods are provided here,
    /// in the <c>BriviNex.BaseLibExtensions</c> assembly as opposed to in the appropriate framework assembly (e.g. <c>mscorlib</c>).
    /// </para>
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
