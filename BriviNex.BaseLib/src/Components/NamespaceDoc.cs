namespace BriviNex.BaseLib.Components
{
    /// <summary>
    /// <para>
    /// The <see cref="N:BriviNex.BaseLib.Components"/> namespace (<c>BriviNex.BaseLibExtensions</c> assembly)
    /// provides components for various common .NET Framework tasks. </para>
    /// <para>
    /// Typically, these components are intended for dragging from the Visual Studio Toolbox into a container
    /// such as a form, and setting their properties there.
    /// </para>
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
