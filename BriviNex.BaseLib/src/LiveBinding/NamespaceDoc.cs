namespace BriviNex.BaseLib.LiveBinding
{
    #region Using directives

    using System.Runtime.CompilerServices;

    #endregion

    /// <summary>
    /// The <c>BriviNex.BaseLib.LiveBinding</c> namespace contains base classes and related logic for binding
    /// to various live-data sources.
    /// </summary>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
