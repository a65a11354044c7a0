using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Network
{
    /// <summary>
    /// Information about a server, as NetServerEnum returns it at level 101.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    // ReSharper disable InconsistentNaming
    internal struct SERVER_INFO_101
    {
        public int sv101_platform_id;
        [MarshalAs(UnmanagedType.LPWStr)] public string sv101_name;
        public int sv101_version_major;
        public int sv101_version_minor;
        public int sv101_type;
        [MarshalAs(UnmanagedType.LPWStr)] public string sv101_comment;
    }
}
