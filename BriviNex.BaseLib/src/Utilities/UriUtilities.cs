using System;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Utilities
{
    /// <summary>
    /// Utilities for URIs.
    /// </summary>
    [ComVisible(false)]
    public static class UriUtilities
    {
        /// <summary>
        /// Gives the canonical (lower case) form of a URI scheme; schemes are case-insensitive.
        /// </summary>
        [NotNull]
        public static string CanonicalizeScheme([NotNull] string scheme)
        {
            if (scheme == null)
                throw new ArgumentNullException(nameof(scheme));
            return scheme.ToLower(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Creates an absolute URI from the string.
        /// </summary>
        /// <returns><c>true</c> when the string is a valid absolute URI; otherwise <paramref name="uri"/> is <c>null</c>.</returns>
        public static bool TryNew([CanBeNull] string uriString, [CanBeNull] out Uri uri)
        {
            return Uri.TryCreate(uriString, UriKind.Absolute, out uri);
        }
    }
}
