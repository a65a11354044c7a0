/*
 * Describes one kind of token for a user identity: each subclass names its token profile URI and
 * can build a SecurityTokenProvider for a TokenInfoPolicy. IsApplicable matches a policy to this
 * token info by comparing their profile strings.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.IdentityModel.Selectors;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.IdentityModel.Policy;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.IdentityModel.User
{
    // ------------------------------------------------------------------------------------------------------------------

    /// <summary>
    /// Represents any kind of token info.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Designable]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class TokenInfo : Parameters
    {
        #region Public Properties

        /// <summary>
        /// The URI of a token profile of this token info.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        ///   The value is <b>null</b>.
        /// </exception>
        [Description("The URI of a token profile of this token info.")]
        [DefaultValue("")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public abstract string TokenProfile { get; }

        #endregion

        #region Public methods

        /// <summary>
        /// Subclasses build the provider from the given policy and may return null, as the
        /// CanBeNull annotation allows, so callers must check the result.
        /// </summary>
        [CanBeNull]
        [SecuritySafeCritical]
        public abstract SecurityTokenProvider CreateSecurityTokenProvider(
            [NotNull] TokenInfoPolicy tokenInfoPolicy);

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public virtual bool IsApplicable([NotNull] TokenInfoPolicy tokenInfoPolicy)
        {
            #region Contract
            // A null policy fails the contract with ArgumentNullException before its TokenProfile
            // is read.
            Contract.Requires<ArgumentNullException>(tokenInfoPolicy != null, nameof(tokenInfoPolicy));
            #endregion

            // String equality here is ordinal and case-sensitive, so a policy whose profile URI
            // differs only in letter case is not applicable; the base rule uses nothing but the
            // profile, and overrides can narrow it further.
            var result = tokenInfoPolicy.TokenProfile == TokenProfile;
            return result;
        }

        #endregion
    }
}
