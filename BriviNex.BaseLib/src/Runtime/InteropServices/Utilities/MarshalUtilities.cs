using System;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Runtime.InteropServices.Utilities
{
    /// <summary>
    /// Marshaling utilities.
    /// </summary>
    [ComVisible(false)]
    public static class MarshalUtilities
    {
        /// <summary>
        /// Converts a native VARIANT to a managed value; when the conversion fails, gives the
        /// exception instead of throwing it.
        /// </summary>
        /// <param name="nativeVariant">The address of the VARIANT.</param>
        /// <param name="value">The value, or <c>null</c> on failure.</param>
        /// <param name="exception">The failure, or <c>null</c> on success.</param>
        [SecurityCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static void NativeVariantToValueOrException(IntPtr nativeVariant, [CanBeNull] out object value, [CanBeNull] out Exception exception)
        {
            try
            {
                value = Marshal.GetObjectForNativeVariant(nativeVariant);
                exception = null;
            }
            catch (Exception caught)
            {
                value = null;
                exception = caught;
            }
        }
    }
}
