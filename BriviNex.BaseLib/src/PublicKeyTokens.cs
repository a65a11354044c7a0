/*
 * Holds the public key token that AssemblyNames appends to each of its strong assembly names.
 */
using System.Diagnostics.CodeAnalysis;

namespace BriviNex.BaseLib
{
    [SuppressMessage("BriviNex.Documentation", "CX5302:NamespaceDocClassForNonPublic")]
    internal static class PublicKeyTokens
    {
        // ReSharper disable InconsistentNaming
        public const string BriviNex2004 = "6faddca41dacb409";
        // ReSharper restore InconsistentNaming
    }
}
