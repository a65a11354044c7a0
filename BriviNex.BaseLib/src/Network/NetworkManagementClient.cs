using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Network
{

/// <summary>
/// Provides a client for network management functions.
/// </summary>
/// <threadsafety static="true" instance="false" />
/// <conditionalcompilation>client</conditionalcompilation>
[ComVisible(false)]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class NetworkManagementClient: INetworkManagementClient
{
    #region Shared Instance

    /// <summary>
    /// Lazy with its default mode creates the instance thread-safely on first access, using the
    /// default constructor.
    /// </summary>
    [NotNull]
    private static readonly Lazy<NetworkManagementClient> LazySharedInstance = new Lazy<NetworkManagementClient>();

    /// <summary>
    /// Obtains a shared instance of a <see cref="NetworkManagementClient"/>, which can be used for all
    /// common tasks.
    /// </summary>
    [NotNull]
    public static NetworkManagementClient SharedInstance
    {
        get
        {
            NetworkManagementClient result = LazySharedInstance.Value;
            return result;
        }
    }

    #endregion // Shared Instance

    /// <summary>
    /// See <see cref="INetworkManagementClient.ServerEnum"/>.
    /// </summary>
    public IEnumerable<ServerInfo> ServerEnum(ServerTypes serverTypes, string domain)
    {
        // The flags enum is cast through int to uint to match the native bit mask, so high-bit
        // flags keep their bit pattern.
        return NetworkEnum.GetServerInfos((uint)((int)serverTypes), domain);
    }
}

}
