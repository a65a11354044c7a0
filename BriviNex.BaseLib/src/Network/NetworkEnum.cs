/*
 * Lists the servers matching a type mask in a domain by calling NetServerEnum once, copying each
 * SERVER_INFO_101 record out of the unmanaged buffer into a ServerInfo, then freeing that buffer.
 * A failing status becomes a NetworkManagementException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;

namespace BriviNex.BaseLib.Network
{
    /// <summary>
    /// Enumerates servers through the network management API (NetServerEnum).
    /// </summary>
    [ComVisible(false)]
    internal static class NetworkEnum
    {
        private const int Level101 = 101;
        private const int MaxPreferredLength = -1;
        private const int NerrSuccess = 0;
        /// <summary>
        /// With this status the entries already read are still valid, so a partial list is returned
        /// without error.
        /// </summary>
        private const int ErrorMoreData = 234;

        /// <summary>
        /// Returns the servers of the given types in a domain (null or empty for the primary domain).
        /// </summary>
        /// <exception cref="NetworkManagementException">The enumeration has failed.</exception>
        [NotNull]
        public static IEnumerable<ServerInfo> GetServerInfos(uint serverType, [CanBeNull] string domain)
        {
            IntPtr buffer;
            int entriesRead, totalEntries;
            int status = NativeMethods.NetServerEnum(null, Level101, out buffer, MaxPreferredLength,
                out entriesRead, out totalEntries, serverType, String.IsNullOrEmpty(domain) ? null : domain, IntPtr.Zero);

            var result = new List<ServerInfo>();
            try
            {
                // The check sits inside the try so that a buffer handed back with a failing status
                // is still freed.
                if ((status != NerrSuccess) && (status != ErrorMoreData))
                    throw new NetworkManagementException(String.Format(CultureInfo.CurrentCulture,
                        "Server enumeration has failed: {0}", new Win32Exception(status).Message));

                int size = Marshal.SizeOf(typeof(SERVER_INFO_101));
                for (int i = 0; i < entriesRead; i++)
                {
                    // Record i starts i × size bytes into the buffer; the offset is computed in 64
                    // bits so pointers above 2 GB stay correct.
                    var info = (SERVER_INFO_101)Marshal.PtrToStructure(new IntPtr(buffer.ToInt64() + (long)i * size), typeof(SERVER_INFO_101));
                    result.Add(new ServerInfo(info));
                }
            }
            finally
            {
                // Freeing only after the loop matters because PtrToStructure has by then copied
                // the name and comment strings into managed memory.
                if (buffer != IntPtr.Zero)
                    NativeMethods.NetApiBufferFree(buffer);
            }
            return result;
        }
    }
}
