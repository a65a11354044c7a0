using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.IdentityModel.User
{
    /// <summary>
    /// Token profiles.
    /// </summary>
    /// <remarks>
    /// http://www.oasis-open.org/committees/wss/faq.php
    /// </remarks>
    [ComVisible(false)]
    public static class TokenProfiles
    {
        /// <summary>
        /// Anonymous profile URI.
        /// </summary>
        public const string Anonymous = "";

        /// <summary>
        /// Kerberos profile URI.
        /// </summary>
        public const string Kerberos = "http://docs.oasis-open.org/wss/oasis-wss-kerberos-token-profile-1.1";

        /// <summary>
        /// User name token profile URI.
        /// </summary>
        public const string UserName = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0";

        /// <summary>
        /// X.509 certificate (base64 encoded file) profile URI.
        /// </summary>
        public const string X509Certificate = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0";
    }
}
