using System.Configuration;

namespace BriviNex.BaseLib.Configuration
{
    /// <summary>
    /// <see cref="System.Configuration"/> namespace shadow class carrying namespace-related Visual Studio item templates.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    class NamespaceDoc
    {
    }
}
