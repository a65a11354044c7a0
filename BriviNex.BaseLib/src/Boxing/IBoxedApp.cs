/*
 * Wraps a boxed application object behind one internal, SecurityCritical interface so that callers
 * do not depend on the BoxedApp classes directly. It covers virtual files, directories, registry
 * keys and COM registration, function hooks, options, logging and lifetime through Exit. Hooking
 * forms a chain: HookFunction returns a handle that EnableHook, GetOriginalFunction and
 * UnhookFunction then take. Options are toggled and queried by BoxedAppSdkOption indexes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices.ComTypes;
using System.Security;
using BoxedAppSDK;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Boxing
{
    /// <summary>
    /// Boxed application object.
    /// </summary>
    /// <remarks>
    /// The method and property names are identical to the methods and properties present in BoxedApp classes.
    /// The @code Code parameter that is present in some methods is always empty string, i.e. "".
    /// </remarks>
    [SecurityCritical]
    internal interface IBoxedApp
    {
        bool MultiCapable { get; }

        /// <summary>
        /// Both pathName and bxFile may be null; the security attributes are passed through as a
        /// raw pointer.
        /// </summary>
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness",
            Justification = "'pathName' may be intended to be null in some scenarios.")]
        bool CreateCustomVirtualDirectory([CanBeNull] string pathName,
                                [CanBeNull] NativeMethods.IBxFile bxFile, IntPtr securityAttributes);

        /// <summary>
        /// Takes the arguments of a Win32 CreateFile call, typed with the NativeMethods enums, and
        /// returns the resulting native handle as an IntPtr.
        /// </summary>
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness",
            Justification = "'lpFileName' may be intended to be null in some scenarios.")]
        IntPtr CreateVirtualFile([CanBeNull] string lpFileName, NativeMethods.EFileAccess dwDesiredAccess,
                                 NativeMethods.EFileShare dwShareMode,
                                 IntPtr lpSecurityAttributes,
                                 NativeMethods.ECreationDisposition dwCreationDisposition,
                                 NativeMethods.EFileAttributes dwFlagsAndAttributes,
                                 IntPtr hTemplateFile);

        /// <summary>
        /// Takes the same arguments as CreateVirtualFile plus an IStream that may be null and
        /// serves as the file's content.
        /// </summary>
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness",
            Justification = "'lpFileName' may be intended to be null in some scenarios.")]
        IntPtr CreateVirtualFileBasedOnIStream([CanBeNull] string lpFileName,
                               NativeMethods.EFileAccess dwDesiredAccess,
                               NativeMethods.EFileShare dwShareMode, IntPtr lpSecurityAttributes,
                               NativeMethods.ECreationDisposition dwCreationDisposition,
                               NativeMethods.EFileAttributes dwFlagsAndAttributes, IntPtr hTemplateFile,
                               [CanBeNull] IStream stream);

        /// <summary>
        /// Takes the arguments of a RegCreateKeyEx call: the new key's handle comes back in
        /// phkResult, the disposition in lpdwDisposition, and the bool reports success.
        /// </summary>
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness",
            Justification = "'lpSubKey' may be intended to be null in some scenarios.")]
        bool CreateVirtualRegKey(IntPtr hKey, [CanBeNull] string lpSubKey, int reserved,
                                 [CanBeNull] string lpClass,
            NativeMethods.RegOption dwOptions, NativeMethods.RegSAM samDesired,
            NativeMethods.SECURITY_ATTRIBUTES lpSecurityAttributes,
            out IntPtr phkResult, out NativeMethods.RegResult lpdwDisposition);

        void EnableDebugLog(bool bEnable);
        bool EnableHook(IntPtr hHook, bool bEnable);
        /// <summary>
        /// dwOptionIndex takes a BoxedAppSdkOption constant; IsOptionEnabled reads back the same
        /// index.
        /// </summary>
        void EnableOption(uint dwOptionIndex, bool bEnable);
        bool Exit();

        /// <summary>
        /// hHook is a handle returned by HookFunction, and t is the delegate type to build; the
        /// result may be null.
        /// </summary>
        [SuppressMessage("BriviNex.Annotations", "CX5000:MemberNullness",
            Justification = "Although obviously we aim for the method to return a non-null result, " +
                            "it may still fail to do so, i.e. return null, because this is out of our control.")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness",
            Justification = "We are asserting that all parameters are non-null per the documentation.")]
        Delegate GetOriginalFunction(IntPtr hHook, [NotNull] Type t);

        /// <summary>
        /// The returned handle identifies the hook for EnableHook, GetOriginalFunction and
        /// UnhookFunction; bEnable sets whether the hook is active from the start.
        /// </summary>
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness",
            Justification = "We are asserting that all parameters are non-null per the documentation.")]
        IntPtr HookFunction([NotNull] Delegate pFunction, [NotNull] Delegate pHook, bool bEnable);

        bool Init();
        bool IsOptionEnabled(uint dwOptionIndex);

        /// <summary>
        /// Returns an int status rather than a bool, unlike the other Create methods.
        /// </summary>
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness",
            Justification = "'lpFileName' may be intended to be null in some scenarios.")]
        int RegisterComLibraryInVirtualRegistry([CanBeNull] string lpFileName);

        /// <summary>
        /// Receives the Code value, which the remarks fix as the empty string; null is not
        /// accepted.
        /// </summary>
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness",
            Justification = "We are asserting that all parameters are non-null per the documentation.")]
        void SetContext([NotNull] string code);

        /// <summary>
        /// Sets the log file path, which must not be null; EnableDebugLog switches logging on or
        /// off.
        /// </summary>
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness",
            Justification = "We are asserting that all parameters are non-null per the documentation.")]
        void SetLogFile([NotNull] string szLogFilePath);

        bool SupportsFileVirtualizationForExecution(int bitness);

        bool UnhookFunction(IntPtr hHook);

        /// <summary>
        /// Does minimal initialization of the object. Must be called before @see Init method.
        /// </summary>
        void Preinit();
    }
}
