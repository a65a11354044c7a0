using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions;


namespace BriviNex.BaseLib.Text {
    /// <summary>
    /// Static methods for checking tokens against permission lists.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class TokenStrings {
        /// <summary>
        ///  Decides whether a given token is allowed by a specified permission list,
        ///  using a "default allow" policy.
        /// </summary>
        /// <param name="token">
        ///  A token to be checked.
        /// </param>
        /// <param name="permissions">
        ///  Permissions, in the form of a string array.
        /// </param>
        /// <remarks>
        ///  <para>
        ///    A token is either allowed, or denied, by the specified list of permissions.
        ///    Matching is case-insensitive.
        ///  </para>
        ///  <para>
        ///    If a permission element is an empty string then it is ignored.
        ///  </para>
        ///  <para>
        ///    If there are no (meaningful) elements in the permissions list, token is allowed.
        ///  </para>
        ///  <para>
        ///    Conversion to upper case of both the <paramref name="token" /> and every token in <paramref name="permissions" />
        ///    is done, to make the comparison case-insensitive.
        ///  </para>
        /// </remarks>
        /// <returns>
        /// <c>true</c> if token is allowed; <c>false</c> if token is not allowed.
        /// </returns>
        public static bool IsTokenAllowed([NotNull] string token, [NotNull] string[] permissions) {
            Contract.Requires<ArgumentNullException>(token != null);
            Contract.Requires<ArgumentNullException>(permissions != null);
            Contract.Requires<ArgumentException>((permissions == null) || //
                                                 Contract.ForAll(permissions, s => s != null),
                                                 "At least one String in 'permissions' is a null reference.");

            // Delegates with a default of true, so an empty list, or one holding only empty or
            // unprefixed entries, allows every token.
            return IsTokenAllowed(token, permissions, true);
        }

 #region Overloads using default_allow

        /// <summary>
        ///  Decides whether a given token is allowed by a specified permission list.
        ///  Overloaded version with specifiable default allow state.
        /// </summary>
        /// <param name="token">
        ///  A token to be checked.
        /// </param>
        /// <param name="permissions">
        ///  Permissions, in the form of a string array.
        /// </param>
        /// <param name="default">
        ///  Value to be returned in case there are no meaningful elements in the permissions list.
        /// </param>
        /// <remarks>
        ///  <para>
        ///    If a permission element is an empty string then it is ignored.
        ///  </para>
        ///  <para>
        ///    If there are no (meaningful) elements in the permissions list, the return value will be the value
        ///    of the <paramref name="default" /> parameter.
        ///  </para>
        ///  <para>
        ///    Conversion to upper case of both the <paramref name="token" /> and every token in <paramref name="permissions" />
        ///    is done, to make the comparison case-insensitive.
        ///  </para>
        /// </remarks>
        /// <returns>
        /// <c>true</c> if token is allowed; <c>false</c> if token is not allowed.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool IsTokenAllowed([NotNull] string token, [NotNull] string[] permissions, bool @default) {
            Contract.Requires<ArgumentNullException>(token != null);
            Contract.Requires<ArgumentNullException>(permissions != null);
            Contract.Requires<ArgumentException>((permissions == null) || //
                                                 Contract.ForAll(permissions, s => s != null),
                                                 "At least one String in 'permissions' is a null reference.");

            // The token is upper-cased once here, and each permission below, so that matching
            // ignores case; the invariant culture keeps the result the same on every machine.
            string sWork = token.ToUpperInvariant();

            // The first matching entry decides the result, so order matters: with { "-FOO", "+" }
            // FOO is denied and anything else allowed, while { "+", "-FOO" } allows FOO as well.
            foreach (string permission in permissions) {
                // An empty entry would have no first character to read, so it is skipped.
                if (permission.IsEmpty()) {
                    continue;
                }

                var sPermission = permission.ToUpperInvariant();

                // Entries that start with neither '+' nor '-' are ignored and never decide the
                // result.
                switch (sPermission[0]) {
                    case '+':
                        string sInclude = sPermission.Mid(1);
                        // A bare "+" has an empty remainder and allows every token that reaches
                        // it.
                        if (sInclude.IsEmpty() || (sInclude == sWork)) {
                            return true;
                        }
                        break;
                    case '-':
                        string sExclude = sPermission.Mid(1);
                        // A bare "-" denies every token that reaches it; for example, { "+A", "-"
                        // } allows only A.
                        if (sExclude.IsEmpty() || (sExclude == sWork)) {
                            return false;
                        }
                        break;
                }
            }
            // Reached only when no entry matched.
            return @default;
        }

 #endregion Overloads using default_allow
    }
}
