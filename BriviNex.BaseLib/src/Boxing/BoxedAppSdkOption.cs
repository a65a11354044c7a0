/*
 * Declares the uint option indexes passed as dwOptionIndex to IBoxedApp.EnableOption and
 * IBoxedApp.IsOptionEnabled, which switch individual features of the boxed application on or off.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Boxing
{
    /// <summary>
    /// Option indexes used with the boxed application option methods.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sdk")]
    public static class BoxedAppSdkOption
    {
        /// <summary>
        /// Indexes run from 1 to 6 with none at zero, so a zero index matches no option here.
        /// </summary>
        public const uint AllChangesAreVirtual = 1;
        public const uint EmbedBoxedAppInChildProcesses = 2;
        public const uint EnableVirtualFileSystem = 3;
        public const uint RecreateVirtualFileAsVirtual = 4;
        public const uint EnableVirtualRegistry = 5;
        public const uint HideVirtualFilesFromFileDialog = 6;
    }
}
