/*
 * Opens a file read-only and returns a CRC-32 checksum of its whole contents, computed by a Crc32
 * instance from the file stream.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Security.Cryptography;

namespace BriviNex.BaseLib.IO
{
    /// <summary>
    /// Useful utility methods pertaining to I/O of files.
    /// </summary>
    [ComVisible(false)]
    public static class FileUtilities
    {
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Crc")]
        public static uint ComputeCrc32([NotNull] string path)
        {
            if (path == null)
                throw new ArgumentNullException(nameof(path));

            uint result;
            // FileMode.Open throws if the file does not exist, and FileShare.Read lets other
            // readers open the file while blocking writers during the computation.
            using (var fileStream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // The nested using blocks dispose the checksum object and close the file even if
                // ComputeCrc throws.
                using (var crc32 = new Crc32())
                {
                    result = crc32.ComputeCrc(fileStream);
                }
            }
            return result;
        }
    }
}
