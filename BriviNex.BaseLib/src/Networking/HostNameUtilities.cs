/*
 * Classifies and compares host names. Names are canonicalized by invariant lower-casing, and a
 * fixed set of loopback spellings counts as local. The machine's own DNS name is read from Dns
 * each time it is needed. Match and Resolve build on IsLocal and IsThisComputerName, so the local
 * names behave as one group that is distinct from every other name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Networking
{
    [ComVisible(false)]
    public static class HostNameUtilities
    {
        public const string LocalhostName = "localhost";

        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "LocalHost")]
        public static string LocalDnsHostName
        {
            get
            {
                var result = Dns.GetHostName();
                return result;
            }
        }

        [NotNull]
        public static IEnumerable<string> ThisComputerNames
        {
            get
            {
                // A lazy iterator: Dns.GetHostName runs on each enumeration and yields a single
                // name.
                yield return LocalDnsHostName;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        [NotNull]
        public static string Canonicalize([NotNull] string hostName)
        {
            TraceContracts.NotNull(hostName, "hostName");

            var result = hostName.ToLowerInvariant();
            return result;
        }

        public static bool IsLocal([NotNull] string hostName)
        {
            TraceContracts.NotNull(hostName, "hostName");

            var canonicalizedHostName = Canonicalize(hostName);

            if ((canonicalizedHostName == "loopback") ||
                (canonicalizedHostName == LocalhostName) || (canonicalizedHostName == "127.0.0.1"))
            {
                return true;
            }

            return false;
        }

        public static bool IsThisComputerName([NotNull] string hostName)
        {
            TraceContracts.NotNull(hostName, "hostName");

            var result = ThisComputerNames.Any(localComputerName => Match(localComputerName, hostName));
            return result;
        }

        public static bool Match([NotNull] string hostName1, [NotNull] string hostName2)
        {
            TraceContracts.NotNull(hostName1, "hostName1");
            TraceContracts.NotNull(hostName2, "hostName2");

            var isLocal1 = IsLocal(hostName1);
            var isLocal2 = IsLocal(hostName2);
            if (isLocal1 || isLocal2)
                return isLocal1 == isLocal2;
            return Canonicalize(hostName1) == Canonicalize(hostName2);
        }

        [NotNull]
        public static string Resolve([NotNull] string hostName)
        {
            TraceContracts.NotNull(hostName, "hostName");

            // Loopback spellings and this machine's DNS name both collapse to "localhost"; any
            // other name comes back unchanged, without lower-casing.
            if (IsLocal(hostName) || IsThisComputerName(hostName))
            {
                return LocalhostName;
            }
            return hostName;
        }
    }
}
