namespace BriviNex.BaseLib.Network
{
    /// <summary>
    /// Provides access to NetBIOS and related services.
    /// </summary>
    /// <seealso cref="NetworkManagementClient"/>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface INetworkManagementClient
    {
        /// <summary>
        /// Returns collection of servers on a given domain.
        /// </summary>
        /// <param name="serverTypes">Server types to be enumerated.</param>
        /// <param name="domain">
        /// The domain for which the list of servers is to be retrieved, or <b>null</b>/empty string if the list is for the primary domain.
        /// If the string does not correspond to an existing domain, the method fails with the appropriate exception.
        /// </param>
        /// <returns>Collection of servers in the domain.</returns>
        [JetBrains.Annotations.NotNull]
        System.Collections.Generic.IEnumerable<ServerInfo> ServerEnum(
            ServerTypes serverTypes, [JetBrains.Annotations.CanBeNull] string domain);
    }
}
