/*
 * Declares Windows shell COM interfaces for managed callers: a folder filter that decides, item by
 * item, whether an entry is shown and which enumeration flags apply, and a site that accepts such
 * a filter. Both are imported as IUnknown-based, so the runtime calls them through native vtable
 * slots.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Shell
{
    /// <summary>
    /// Member order fixes the vtable layout, so moving or inserting a method shifts every later
    /// slot and calls the wrong native function.
    /// </summary>
    [ComVisible(false)]
    [ComImport()]
    [Guid("9CC22886-DC8E-11d2-B1D0-00C04F8EEB3E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFolderFilter
    {
        /// <summary>
        /// PreserveSig returns the HRESULT as a plain int rather than turning failures into
        /// exceptions; folder and item arrive as raw item ID list pointers.
        /// </summary>
        [return:MarshalAs(UnmanagedType.I4)]
        [PreserveSig]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        int ShouldShow(
            [MarshalAs(UnmanagedType.Interface)] [NotNull] object psf, // ReSharper disable once IdentifierTypo
            nint pidlFolder, nint pidlItem);

        /// <summary>
        /// pgrfFlags is only written by the callee, hence out.
        /// </summary>
        [return:MarshalAs(UnmanagedType.I4)]
        [PreserveSig]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        int GetEnumFlags(
            [MarshalAs(UnmanagedType.Interface)] [NotNull] object psf, // ReSharper disable once IdentifierTypo
            nint pidlFolder, nint phwnd, [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms")] out uint pgrfFlags);
    }

    [ComVisible(false)]
    [ComImport()]
    [Guid("c0a651f5-b48b-11d2-b5ed-006097c686f6")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFolderFilterSite
    {
        /// <summary>
        /// punk is marshalled as an interface pointer.
        /// </summary>
        [return:MarshalAs(UnmanagedType.I4)]
        [PreserveSig]
        int SetFilter([MarshalAs(UnmanagedType.Interface)] [NotNull] object punk);
    }
}
