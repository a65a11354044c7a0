/*
 * Declares the COM task allocator interface so managed code can allocate, resize, free and query
 * native memory blocks, such as those returned by shell calls.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Shell
{
    /// <summary>
    /// Imported as IUnknown-based, so this member order fixes the vtable slots and must not change.
    /// </summary>
    [ComVisible(false)]
    [ComImport()]
    [Guid("00000002-0000-0000-c000-000000000046")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMalloc
    {
        /// <summary>
        /// cb is a byte count; a zero return means allocation failed.
        /// </summary>
        [PreserveSig]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        nint Alloc(uint cb);

        [PreserveSig()]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        nint Realloc(nint pv, uint cb);

        /// <summary>
        /// pv must come from this same allocator.
        /// </summary>
        [PreserveSig()]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        void Free(nint pv);

        [PreserveSig()]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        uint GetSize(nint pv);

        [PreserveSig()]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        short DidAlloc(nint pv);

        [PreserveSig()]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        void HeapMinimize();
    }
}
