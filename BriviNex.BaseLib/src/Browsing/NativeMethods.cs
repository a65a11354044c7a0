/*
 * Declares two Netapi32 entry points. NetServerEnum fills an unmanaged buffer and hands it back
 * through bufptr. NetApiBufferFree releases that buffer, which the managed side cannot free by
 * itself.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// Container for native method called via P/Invoke.
    /// </summary>
    // ReSharper disable InconsistentNaming
    // ReSharper disable IdentifierTypo
    internal static class NativeMethods
    {
        /// <summary>
        /// CharSet.Unicode marshals servername as UTF-16, the same as the explicitly marshalled
        /// domain. The int result is a status code, and it has to be checked before bufptr,
        /// entriesread or totalentries are read.
        /// </summary>
        [DllImport("Netapi32", CharSet = CharSet.Unicode, EntryPoint = "NetServerEnum")]
        [SuppressMessage("Microsoft.Security", "CA5122:PInvokesShouldNotBeSafeCriticalFxCopRule")]
        [SuppressMessage("Microsoft.Security", "CA2118:ReviewSuppressUnmanagedCodeSecurityUsage")]
        [SecurityCritical]
        public static extern int NetServerEnum(
            [CanBeNull] string servername,
            int level,
            out System.IntPtr bufptr,
            int prefmaxlen,
            out int entriesread,
            out int totalentries,
            uint servertype,
            [MarshalAs(UnmanagedType.LPWStr), CanBeNull] string domain,
            System.IntPtr resume_handle);


        /// <summary>
        /// Pass the pointer obtained from bufptr here exactly once, after the entries have been
        /// copied out of the buffer.
        /// </summary>
        [DllImport("netapi32.dll", EntryPoint = "NetApiBufferFree")]
        [SuppressMessage("Microsoft.Security", "CA5122:PInvokesShouldNotBeSafeCriticalFxCopRule")]
        public static extern int NetApiBufferFree(
            System.IntPtr buf);
    }
}
