using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.IdentityModel.User
{
    /// <summary>
    /// A policy of the server for the user tokens it accepts: the token profile, and for Kerberos tokens the
    /// service principal name of the server.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public class TokenInfoPolicy
    {
        [NotNull] private string _tokenProfile = "";
        [NotNull] private string _servicePrincipalName = "";

        /// <summary>
        /// The URI of the token profile this policy accepts (see <see cref="TokenProfiles"/>).
        /// </summary>
        [NotNull]
        public string TokenProfile
        {
            get { return _tokenProfile; }
            set
            {
                TraceContracts.NotNull(value, "value");
                _tokenProfile = value;
            }
        }

        /// <summary>
        /// The service principal name of the server, for which a Kerberos ticket is requested.
        /// </summary>
        [NotNull]
        public string ServicePrincipalName
        {
            get { return _servicePrincipalName; }
            set
            {
                TraceContracts.NotNull(value, "value");
                _servicePrincipalName = value;
            }
        }
    }
}
