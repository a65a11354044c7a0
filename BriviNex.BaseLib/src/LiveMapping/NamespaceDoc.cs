namespace BriviNex.BaseLib.LiveMapping
{
    #region Using directives

    using System.Runtime.CompilerServices;

    #endregion

    /// <summary>
    /// The <c>BriviNex.BaseLib.LiveMapping</c> namespace contains base classes for
    /// classes responsible for mapping (setting) a particular data, for example captions, to forms.
    /// </summary>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
