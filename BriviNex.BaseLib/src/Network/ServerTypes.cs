using System;
using System.Diagnostics.CodeAnalysis;

namespace BriviNex.BaseLib.Network
{
    /// <summary>
    /// Types of servers to enumerate (the server type bit mask of the network management API).
    /// </summary>
    [Flags]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [System.Runtime.InteropServices.ComVisible(false)]
    // ReSharper disable InconsistentNaming
    public enum ServerTypes
    {
        /// <summary>
        /// Primary domains (enumerates domains instead of servers).
        /// </summary>
        SV_TYPE_DOMAIN_ENUM = unchecked((int)0x80000000),

        /// <summary>
        /// All servers.
        /// </summary>
        SV_TYPE_ALL = unchecked((int)0xFFFFFFFF),
    }
}
