namespace BriviNex.BaseLib.LiveMapping.Extensions
{
    #region Using directives

    using System.Runtime.CompilerServices;

    #endregion

    /// <summary>
    /// The <c>BriviNex.BaseLib.LiveMapping.Extensions</c> namespace contains extensions for
    /// the <see cref="AbstractMapper"/> class.
    /// </summary>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
