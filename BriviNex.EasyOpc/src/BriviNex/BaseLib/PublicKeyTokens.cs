/*
 * Holds the strong-name token that both AssemblyNames classes append to every full name.
 */
using System.Diagnostics.CodeAnalysis;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Strong-name public key tokens.
    /// </summary>
    [SuppressMessage("BriviNex.Documentation", "CX5302:NamespaceDocClassForNonPublic")]
    internal static class PublicKeyTokens
    {
        #region Public Constants

        /// <summary>
        /// Must match the signing key of every assembly named with it, or name-based loads fail.
        /// </summary>
        public const string BriviNex2004 = "6faddca41dacb409";

        #endregion
    }
}
