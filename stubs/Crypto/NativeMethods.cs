// Stand-in for the Windows CryptoAPI (advapi32: CryptAcquireContext, CryptCreateHash, ...), which
// this machine lacks; a P/Invoke to it would throw DllNotFoundException. Only the calls Licensor
// makes. It answers that no cryptographic provider is available: CryptAcquireContext fails, and so
// does every other call, leaving its handles and buffers untouched. It does no cryptography, so
// Licensor.Prepare fails and the licensing takes its own no-licence path.
namespace BriviNex.BaseLib.Crypto
{
    using System;

    internal static class NativeMethods
    {
        public static bool CryptAcquireContext(ref IntPtr hProv, string pszContainer, string pszProvider, int dwProvType, int dwFlags)
        {
            return false;
        }

        public static bool CryptReleaseContext(IntPtr hProv, int dwFlags)
        {
            return false;
        }

        public static bool CryptCreateHash(IntPtr hProv, int algId, IntPtr hKey, int dwFlags, ref IntPtr phHash)
        {
            return false;
        }

        public static bool CryptHashData(IntPtr hHash, byte[] pbData, int dwDataLen, int dwFlags)
        {
            return false;
        }

        public static bool CryptGetHashParam(IntPtr hHash, int dwParam, byte[] pbData, ref int pdwDataLen, int dwFlags)
        {
            return false;
        }

        public static bool CryptDestroyHash(IntPtr hHash)
        {
            return false;
        }

        public static bool CryptDeriveKey(IntPtr hProv, int algId, IntPtr hBaseData, int dwFlags, ref IntPtr phKey)
        {
            return false;
        }

        public static bool CryptDecrypt(IntPtr hKey, IntPtr hHash, bool final, int dwFlags, byte[] pbData, ref uint pdwDataLen)
        {
            return false;
        }

        public static bool CryptDestroyKey(IntPtr hKey)
        {
            return false;
        }
    }
}
