using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Network
{

/// <summary>
/// Provides extension methods to (.NET) types in the <see cref="BriviNex.BaseLib.Network"/>
/// namespace.
/// </summary>
[ComVisible(false)]
public static class INetworkManagementClientExtension
{
    /// <summary>
    /// Obtains an enumeration of all NT domains in the network.
    /// </summary>
    /// <param name="client">A client instance.</param>
    /// <returns>Returns <see name="IEnumerable{T}"/>&lt;<see cref="ServerInfo"/>&gt;. Contains
    /// an element for each domain found. The <see cref="ServerInfo"/> instance contains the domain
    /// name.</returns>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [NotNull]
    public static IEnumerable<ServerInfo> DomainEnum([NotNull] this INetworkManagementClient client)
    {
        if (client == null)
            throw new ArgumentNullException("client");
        Contract.EndContractBlock();

        // With a null domain and the domain-enum type, each result names a domain rather than a
        // server.
        IEnumerable<ServerInfo> enumeration = client.ServerEnum(ServerTypes.SV_TYPE_DOMAIN_ENUM, null);
        return enumeration;
    }

    /// <summary>
    /// Obtains an enumeration of servers that have a particular set of types in a particular <paramref name="domain"/>.
    /// </summary>
    /// <param name="client">A client instance.</param>
    /// <param name="domain">Name of domain to enumerate. If null (Nothing in Visual Basic), all domains are enumerated.</param>
    /// <returns>Returns <see name="IEnumerable{T}"/>&lt;<see cref="ServerInfo"/>&gt;. Contains an element for each
    /// suitable server found.</returns>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [NotNull]
    public static IEnumerable<ServerInfo> ServerEnum([NotNull] this INetworkManagementClient client, [CanBeNull] string domain)
    {
        if (client == null)
            throw new ArgumentNullException("client");
        Contract.EndContractBlock();

        // SV_TYPE_ALL returns every server type in the domain, or in all domains when the domain
        // is null.
        IEnumerable<ServerInfo> enumeration = client.ServerEnum(ServerTypes.SV_TYPE_ALL, domain);
        return enumeration;
    }

    /// <summary>
    /// Enumerates servers in all domains.
    /// </summary>
    /// <param name="client">A client instance.</param>
    /// <returns>Returns <see name="IEnumerable{T}"/>&lt;<see cref="ServerInfo"/>&gt;. Contains an element for each
    /// server found in all domains.</returns>
    [NotNull]
    public static IEnumerable<ServerInfo> ServerEnumAllDomains([NotNull] this INetworkManagementClient client)
    {
        if (client == null)
            throw new ArgumentNullException("client");
        Contract.EndContractBlock();

        // Builds a lazy chain of Concat calls, one per domain, so nothing past the domain list is
        // enumerated until the result is iterated, and each enumeration of the result calls
        // ServerEnum again for every domain.
        IEnumerable<ServerInfo> combined = DomainEnum(client).Aggregate(
            Enumerable.Empty<ServerInfo>(),
            (current, serverInfoDomain) => current.Concat(ServerEnum(client, serverInfoDomain.Name)));

        return combined;
    }
}

}
