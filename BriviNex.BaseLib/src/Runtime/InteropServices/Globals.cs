using System;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Runtime.InteropServices
{
    /// <summary>
    /// COM class lookup and instantiation.
    /// </summary>
    [ComVisible(false)]
    public static class Globals
    {
        /// <summary>
        /// Gives the CLSID registered for the ProgID.
        /// </summary>
        /// <exception cref="COMException">No class is registered for the ProgID.</exception>
        [SecuritySafeCritical]
        public static Guid ClsidFromProgId([NotNull] string progId)
        {
            if (progId == null)
                throw new ArgumentNullException(nameof(progId));
            Type type = Type.GetTypeFromProgID(progId, false);
            if (type == null)
                throw new COMException("No class is registered for the ProgID \"" + progId + "\".", unchecked((int)0x800401F3)); // CO_E_CLASSSTRING
            return type.GUID;
        }

        /// <summary>
        /// Creates an instance of the COM class and checks that it supports the interface.
        /// </summary>
        /// <exception cref="COMException">The class cannot be created, or does not support the interface.</exception>
        [NotNull]
        [SecuritySafeCritical]
        public static object CreateInstance(Guid clsid, Guid iid)
        {
            Type type = Type.GetTypeFromCLSID(clsid, true);
            object instance = Activator.CreateInstance(type);
            IntPtr unknown = Marshal.GetIUnknownForObject(instance);
            try
            {
                IntPtr pointer;
                int hresult = Marshal.QueryInterface(unknown, ref iid, out pointer);
                if (pointer != IntPtr.Zero)
                    Marshal.Release(pointer);
                Marshal.ThrowExceptionForHR(hresult);
            }
            finally
            {
                Marshal.Release(unknown);
            }
            return instance;
        }
    }
}
