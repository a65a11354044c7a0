using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Network
{

/// <summary>
/// Contains information about a server.
/// </summary>
/// <conditionalcompilation>client</conditionalcompilation>
[ComVisible(false)]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class ServerInfo
{
    /// <summary>
    /// Fields are held in the native SERVER_INFO_101 struct, so the properties read and write it
    /// directly.
    /// </summary>
    private SERVER_INFO_101 _computerinfo;

    /// <summary>
    /// Initializes a new instance of the <see cref="ServerInfo" /> class.
    /// </summary>
    public ServerInfo(): this(new SERVER_INFO_101())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ServerInfo" /> class.
    /// </summary>
    /// <param name="name">Name.</param>
    public ServerInfo([CanBeNull] string name): this()
    {
        // Only the name is set; the other fields keep their default values.
        Name = name;
    }

    internal ServerInfo(SERVER_INFO_101 info)
    {
        _computerinfo = info;
    }

    /// <summary>
    /// Name of server or domain, depending on the context.
    /// </summary>
    [CanBeNull]
    public string Name
    {
        get { return _computerinfo.sv101_name; }
        set { _computerinfo.sv101_name = value; }
    }

    /// <summary>
    /// Comment on the server.
    /// </summary>
    [CanBeNull]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public string Comment
    {
        get { return _computerinfo.sv101_comment; }
        set { _computerinfo.sv101_comment = value; }
    }

    /// <summary>
    /// Gets the major version number.
    /// </summary>
    /// <value>The major version number.</value>
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public int VersionMajor
    {
        get { return _computerinfo.sv101_version_major; }
        set { _computerinfo.sv101_version_major = value; }
    }

    /// <summary>
    /// Gets the minor version number.
    /// </summary>
    /// <value>The minor version number.</value>
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public int VersionMinor
    {
        get { return _computerinfo.sv101_version_minor; }
        set { _computerinfo.sv101_version_minor = value; }
    }
}

}
