using System;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Crypto;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Licensing
{
/// <summary>
/// Class that verifies license secure licenses
/// based on symmetric encryption (Microsoft CryptoAPI).
/// </summary>
/// <completionlist cat="Licensing"/>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[ComVisible(false)]
public class Licensor : IDisposable
{
    // private fields

    private const int CalgMd5 = 0x8003;
    private const int CalgRc4 = 0x6801;
    private const int CryptNoSalt = 0x10;
    private const int HpHashVal = 0x2;
    private const int HpHashSize = 0x4;
    private const int ProvRsaFull = 1;
    /// <summary>
    /// The literal exceeds int.MaxValue, so unchecked is needed to keep its bit pattern in an int
    /// constant.
    /// </summary>
    private const int CryptVerifyContext = unchecked((int)0xF0000000);

    bool _disposed;
    /// <summary>
    /// Counts successful Request calls. The provider and key handles are open only while it is
    /// above zero.
    /// </summary>
    private int _requestCount;
    /**<summary>Handle of CryptoAPI provider context.</summary> */
    [SuppressMessage("Microsoft.Reliability", "CA2006:UseSafeHandleToEncapsulateNativeResources")]
    IntPtr _hCryptProv;
    /**<summary>Handle of CryptoAPI provider secret key.</summary>*/
    IntPtr _hSecretKey;
    private int _hashSize;
    private string _secretBase;

    // Constructors and destructors

    /**<summary>Initializes a new instance of the <see cref="Licensor"/> class with parameter size 0
    ///  and MD5 as a hash function.</summary>*/
    public Licensor()
        : this(0)
    {
    }

    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "param")]
    public Licensor(int paramSize)
        : this(paramSize, 16)
    {
        Contract.Requires<ArgumentOutOfRangeException>(paramSize >= 0, "Parameter size must not be negative.");
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "param")]
    public Licensor(int paramSize, int hashSize)
    {
        Contract.Requires<ArgumentOutOfRangeException>(paramSize >= 0, "Parameter size must not be negative.");
        // HashSize caps how many hash bytes are compared in VerifyLicense; 16 keeps a full MD5
        // digest.
        Contract.Requires<ArgumentOutOfRangeException>(hashSize >= 1, "Hash size must be greater than zero.");
        this.ParamSize = paramSize;
        this.HashSize = hashSize;
        // Key derivation requires a non-empty secret base, so SecretBase must be assigned before
        // the first Request.
        this.SecretBase = "";
    }

    // Destructor

    /**<summary>Destructor.</summary>*/
    ~Licensor()
    {
        // The finalizer frees only the native handles.
        this.Dispose(false);
    }

    // Licensor properties

    /**<summary>Gets or sets the length in bytes of the hash (part of activation data).</summary>*/
    public int HashSize
    {
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        get { return _hashSize; }
        private set { _hashSize = value; }
    }

    /**<summary>Parameter size as was required when the licensor object was created.</summary>*/
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Param")]
    public int ParamSize { get; private set; }
        /**<summary>Gets or sets the secret base.</summary>*/
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string SecretBase
    {
        get { return _secretBase; }
        set
        {
            Contract.Requires(value != null);
            _secretBase = value;
        }
    }

    /**<summary>Releases all resources used by this <see cref="Licensor"/> instance.</summary>*/
    [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly")]
    public void Dispose()
    {
        this.Dispose(true);
    }

    /// <summary>
    /// Releases the licensor (which might actually unprepare it).
    /// </summary>
    public void Release()
    {
        // Each call must match a successful Request; the last one closes the handles.
        _requestCount--;
        if (_requestCount == 0)
        {
            this.Unprepare();
        }
    }

    /// <summary>
    /// Requests the licensor (which might actually prepare it).
    /// </summary>
    /// <returns>
    /// <b>true</b> if the request succeeded; <b>false</b> otherwise.
    /// </returns>
    /// <remarks>
    /// If successful, the licensor must be released later using the <see cref="Release"/> method.
    /// </remarks>
    public bool Request()
    {
        // Only the first request opens the provider and derives the key. Nested requests, such as
        // the one in VerifyLicense while a caller holds the licensor, reuse them.
        bool success = (_requestCount == 0) ? this.Prepare() : true;
        if (success)
        {
            _requestCount++;
        }
        return success;
    }

    // Licensor methods

    /// <summary>  
    /// Verifies software license based on symmetric encryption (MD5/DES method).
    /// </summary>  
    /// <param name="license">
    /// License to verify. Not null.
    /// </param>
    /// <returns>
    /// <b>true</b> if license passes verification, otherwise <b>false</b>.
    /// </returns>
    /// <remarks>
    /// This method calls the overloaded method.
    /// </remarks>
    public bool VerifyLicense([NotNull] License license)
    {
        Contract.Requires<ArgumentNullException>(license != null, "license");
        byte[] parameters;
        bool verified = this.VerifyLicense(license, out parameters);
        return verified;
    }

    /// <summary>  
    /// Verifies software license based on symmetric encryption (MD5/DES method).
    /// </summary>  
    /// <param name="license">
    /// License to verify. Not null.
    /// </param>
    /// <param name="parameters">
    /// Decrypted parameters.
    /// </param>
    /// <returns>
    /// <b>true</b> if license passes verification, otherwise <b>false</b>.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
    [SecuritySafeCritical]
    public virtual bool VerifyLicense([NotNull] License license, [CanBeNull] out byte[] parameters)
    {
        Contract.Requires<ArgumentNullException>(license != null, "license");
        parameters = null;
        bool verified = false;

        // The Request/Release pair lets this work whether or not the caller already holds the
        // licensor.
        if (!this.Request())
        {
            return false;
        }

        byte[] hashVal;
        if (this.HashActivationData(license, out hashVal))
        {
            uint hashValueLen = (uint) ((hashVal != null) ? hashVal.Length : 0);
            uint keyLen = license.KeySize;
            byte[] activationKey = license.ActivationKey;
            uint dataLength = keyLen;
            // A zero key size skips decryption. CryptDecrypt works in place on the buffer and sets
            // dataLength to the plaintext length; true marks the final block.
            if ((dataLength == 0) || (Crypto.NativeMethods.CryptDecrypt(_hSecretKey, (IntPtr) 0, true, 0, activationKey, ref dataLength)))
            {
                // The decrypted key is the hash followed by ParamSize parameter bytes. Example: a
                // 16-byte hash with ParamSize 4 needs KeySize 20, and the parameters are bytes 16
                // to 19. The subtraction is unsigned, so a key shorter than the hash wraps to a
                // huge value and fails.
                if ((dataLength == license.KeySize) && ((dataLength - hashValueLen) == this.ParamSize))
                {
                    int i;
                    int identical = 0; // not identical;
                    // Only the first hashValueLen bytes are compared; any difference fails
                    // verification.
                    for (i = 0; i < hashValueLen; i++)
                    {
                        if (activationKey[i] != hashVal[i])
                        {
                            identical = -1;
                            break;
                        }
                    }

                    if (identical == 0)
                    {
                        parameters = new byte[this.ParamSize];
                        for (i = 0; i < this.ParamSize; i++)
                        {
                            parameters[i] = activationKey[hashValueLen + i];
                        }
                        verified = true;
                    }
                }
            }
        }

        // Reached on every non-throwing path after a successful Request, which keeps the count
        // balanced.
        this.Release();
        return verified;
    }

    /// <summary>  
    /// Derive secret key from secret base string.
    /// </summary>  
    /// <param name="secretBase">
    /// Secret base string.
    /// </param>
    /// <param name="hCryptKey">
    /// Receives handle of derived secret key.
    /// </param>
    /// <returns>
    /// <b>true</b> if secret key successfully derived, otherwise <b>false</b>.
    /// </returns>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "h")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
    [SecuritySafeCritical]
    protected bool DeriveSecretKey([NotNull] string secretBase, out IntPtr hCryptKey)
    {
        Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(secretBase), "Secret base must be neither null nor empty.");

        // The extra last byte stays zero, so the hashed input ends with a zero terminator.
        byte[] secret = new byte[secretBase.Length + 1];
        int i;
        for (i = 0; i < secretBase.Length; i++)
        {
            // Only the first byte of each char is kept, which is the low byte on little-endian
            // platforms. Example: "ab" hashes 0x61, 0x62, 0x00, and characters above U+00FF lose
            // their high byte.
            byte[] arr = BitConverter.GetBytes(secretBase[i]);
            secret[i] = arr[0];
        }

        bool success = false;
        hCryptKey = (IntPtr) 0;
        IntPtr hHash = (IntPtr) 0;

        if (Crypto.NativeMethods.CryptCreateHash(_hCryptProv, CalgMd5, (IntPtr) 0, 0, ref hHash))
        {
            if (Crypto.NativeMethods.CryptHashData(hHash, secret, secret.Length, 0))
            {
                // The MD5 of the secret becomes an RC4 key without salt, so the same secret base
                // always yields the same key.
                if (Crypto.NativeMethods.CryptDeriveKey(_hCryptProv, CalgRc4, hHash, CryptNoSalt, ref hCryptKey))
                {
                    success = true;
                }
            }
        }
        if (!success)
        {
            // The caller never receives a partly created key handle.
            Crypto.NativeMethods.CryptDestroyKey(hCryptKey);
            hCryptKey = (IntPtr) 0;
        }
        // It's assumed under all circumstances that this method destroys hash handle.
        // It's also assumed that the derived key is not affected by destroying the hash.
        Crypto.NativeMethods.CryptDestroyHash(hHash);
        return success;
    }

    // Protected methods

    /// <summary>  
    /// Releases the licensor.
    /// </summary>  
    /// <param name="disposing">
    ///  <b>true</b> to release both managed and unmanaged resources;
    ///  <b>false</b> to release only unmanaged resources.
    /// </param>
    [SecuritySafeCritical]
    [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly")]
    [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
    protected virtual void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            // Handles are zeroed after release, and _disposed is set, so a repeated Dispose or a
            // later finalizer frees nothing twice.
            if (_hSecretKey != (IntPtr) 0)
            {
                bool result = Crypto.NativeMethods.CryptDestroyKey(_hSecretKey);
                _hSecretKey = (IntPtr) 0;
            }
            if (_hCryptProv != (IntPtr) 0)
            {
                bool result = Crypto.NativeMethods.CryptReleaseContext(_hCryptProv, 0);
                _hCryptProv = (IntPtr) 0;
            }

            _disposed = true;

            // After an explicit dispose the finalizer has nothing left to do.
            if (disposing)
            {
                // Suppress finalization.
                GC.SuppressFinalize(this);
            }
        }
    }

    /// <summary>
    /// Hash the licence activation data using the MD5 hash method.
    /// </summary>
    /// <param name="license">
    /// License to be used.
    /// </param>
    /// <param name="hashVal">
    /// Computed hash of the license; null if the method failed.
    /// </param>
    /// <returns>
    /// <b>true</b> if the method succeded; <b>false</b> otherwise.
    /// </returns>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Val")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
    [SecuritySafeCritical]
    protected bool HashActivationData([NotNull] License license, [CanBeNull] out byte[] hashVal)
    {
        Contract.Requires<ArgumentNullException>(license != null, "license");

        bool success = false;
        hashVal = null;

        byte[] activationData = license.ActivationData;
        if (activationData == null)
        {
            // Missing activation data is thrown as a usage error rather than reported as false.
            throw new InvalidOperationException();
        }

        IntPtr hHash = (IntPtr)0;
        if (Crypto.NativeMethods.CryptCreateHash(_hCryptProv, CalgMd5, (IntPtr)0, 0, ref hHash))
        {
            if (Crypto.NativeMethods.CryptHashData(hHash, activationData, activationData.Length, 0))
            {
                // Retrieve the length of the hash value
                int dataLength = 4;
                byte[] hashValLenRaw = new byte[dataLength];
                // HP_HASHSIZE returns the hash length as a 4-byte integer.
                if (Crypto.NativeMethods.CryptGetHashParam(hHash, HpHashSize, hashValLenRaw, ref dataLength, 0))
                {
                    // Retrieve the hash value
                    int hashValLen = BitConverter.ToInt32(hashValLenRaw, 0);
                    hashVal = new byte[hashValLen];
                    if (Crypto.NativeMethods.CryptGetHashParam(hHash, HpHashVal, hashVal, ref hashValLen, 0))
                    {
                        // Example: HashSize 8 keeps the first 8 of the 16 MD5 bytes, while the
                        // default 16 keeps them all.
                        if (hashValLen > this.HashSize)
                        {
                            // Truncate the hash to the configured hash size.
                            Array.Resize(ref hashVal, this.HashSize);
                        }
                        success = true;
                    }
                }
            }
        }
        // Callers get null on any failure, even if a buffer was already allocated.
        if (!success)
        {
            hashVal = null;
        }
        // The hash handle is freed on every path; the value has already been copied out.
        Crypto.NativeMethods.CryptDestroyHash(hHash);

        return success;
    }

    /// <summary>  
    /// Prepare the licensor for operation.
    /// </summary>  
    /// <returns>
    /// <b>true</b> if the licensor has been successfuly prepared for operation; <b>false</b> otherwise.
    /// </returns>
    [SecuritySafeCritical]
    [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
    protected virtual bool Prepare()
    {
        // A verify context needs no persistent key container, since the key is derived in memory
        // each time.
        if (!Crypto.NativeMethods.CryptAcquireContext(ref _hCryptProv, null, "Microsoft Base Cryptographic Provider v1.0", ProvRsaFull, CryptVerifyContext))
        {
            return false;
        }

        if (!this.DeriveSecretKey(this.SecretBase, out _hSecretKey))
        {
            // The context is released on failure so nothing stays open and a later Request starts
            // over.
            bool result = Crypto.NativeMethods.CryptReleaseContext(_hCryptProv, 0);
            _hCryptProv = (IntPtr) 0;
            return false;
        }

        return true;
    }

    /// <summary>  
    /// Restores the state of the licensor before calling of the <see cref="Prepare"/> method.
    /// </summary>  
    [SecuritySafeCritical]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Unprepare")]
    [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
    protected virtual void Unprepare()
    {
        // The key is destroyed before its provider context is released. Both handles are zeroed so
        // a later Dispose skips them.
        bool result = Crypto.NativeMethods.CryptDestroyKey(_hSecretKey);
        _hSecretKey = (IntPtr) 0;

        result = Crypto.NativeMethods.CryptReleaseContext(_hCryptProv, 0);
        _hCryptProv = (IntPtr) 0;
    }
}

}
