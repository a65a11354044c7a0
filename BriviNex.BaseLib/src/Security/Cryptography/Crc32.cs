using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Testing;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Security.Cryptography
{

/// <summary>
/// Represents CRC parameterized hash.
/// </summary>
[ComVisible(false)]
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Crc")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public sealed class Crc32 : HashAlgorithm
{

    /// <summary>
    /// Default polynomial.
    /// </summary>
    [PublicAPI]
    public const uint DefaultPolynomial = 0xedb88320u;

    /// <summary>
    /// Default seed
    /// </summary>
    [PublicAPI]
    public const uint DefaultSeed = 0xffffffffu;

    // Set at the first use.
    [CanBeNull]
    private static uint[] _defaultTable;

    /// <summary>
    /// Running CRC between HashCore calls; it holds the seed after Initialize and is inverted only
    /// in HashFinal.
    /// </summary>
    private uint _crc;

    /// <summary>
    /// Kept so that Initialize can restart each new computation from the same seed.
    /// </summary>
    private readonly uint _seed;

    /// <summary>
    /// The table gets created only once, and then shared.
    /// </summary>
    [NotNull]
    private readonly uint[] _table;

    /// <summary>
    /// Creates a new instance of the <see cref="Crc32"/> class that uses the default, standard, CRC-32 polynomial (i.e. 0xEDB88320).
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public Crc32() :
        this(InitializeTable(DefaultPolynomial), DefaultSeed)
    {
    }

    /// <summary>
    /// Creates a new instance of the <see cref="Crc32"/> class.
    /// </summary>
    /// <param name="polynomial">Polynomial, for example 0xEDB88320 or 0x04C11DB7.</param>
    /// <param name="seed">Seed.</param>
    [PublicAPI]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public Crc32(uint polynomial, uint seed) :
        this(InitializeTable(polynomial), seed)
    {
    }

    /// <summary>
    /// _seed must be set before Initialize, which copies it into _crc; the class is sealed, so this
    /// call cannot reach an override.
    /// </summary>
    private Crc32([NotNull] uint[] table, uint seed)
    {
        _table = table;
        _seed = seed;
        Initialize();
    }

    /// <summary>
    /// Computes the hash code using the standard CRC-32.
    /// </summary>
    [PublicAPI]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static uint Compute([NotNull] byte[] buffer)
    {
        Contract.Requires<ArgumentNullException>(buffer != null, nameof(buffer));
        Contract.Requires<ArgumentException>(0 >= buffer.Length || 0 < buffer.Length);
        Contract.Requires<ArgumentException>(buffer.Length <= ((ICollection<byte>)buffer).Count);

        // For an empty buffer CalculateCrc returns the seed unchanged, so the result is
        // ~0xFFFFFFFF = 0.
        uint value = ~CalculateCrc(InitializeTable(DefaultPolynomial), DefaultSeed, buffer, 0, buffer.Length);
        return value;
    }

    /// <summary>
    /// Computes the hash code using the standard polynomial (0xEDB88320).
    /// </summary>
    /// <param name="seed">Seed.</param>
    /// <param name="buffer">Buffer to compute the code for.</param>
    [PublicAPI]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static uint Compute(uint seed, [NotNull] byte[] buffer)
    {
        Contract.Requires<ArgumentNullException>(buffer != null, nameof(buffer));
        Contract.Requires<ArgumentException>(0 >= buffer.Length || 0 < buffer.Length);
        Contract.Requires<ArgumentException>(buffer.Length <= ((ICollection<byte>)buffer).Count);

        // The seed is used as given, with no inversion; only the result is inverted.
        uint value = ~CalculateCrc(InitializeTable(DefaultPolynomial), seed, buffer, 0, buffer.Length);
        return value;
    }

    /// <summary>
    /// Computes the hash code using specified polynomial.
    /// </summary>
    /// <param name="polynomial">Polynomial, for example 0xEDB88320 or 0x04C11DB7.</param>
    /// <param name="seed">Seed.</param>
    /// <param name="buffer">Buffer to compute the code for.</param>
    [PublicAPI]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static uint Compute(uint polynomial, uint seed, [NotNull] byte[] buffer)
    {
        Contract.Requires<ArgumentNullException>(buffer != null, nameof(buffer));
        Contract.Requires<ArgumentException>(0 >= buffer.Length || 0 < buffer.Length);
        Contract.Requires<ArgumentException>(buffer.Length <= ((ICollection<byte>)buffer).Count);

        uint value = ~CalculateCrc(InitializeTable(polynomial), seed, buffer, 0, buffer.Length);
        return value;
    }

    /// <summary>
    /// Converts the hash code (expressed as a byte array) to a CRC value.
    /// </summary>
    [PublicAPI]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Crc")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static uint HashToCrc([NotNull] byte[] hash)
    {
        Contract.Requires<ArgumentNullException>(hash != null, nameof(hash));
        Contract.Requires<ArgumentException>(hash.Length == 4, "Hash code size must be 4 bytes long.");

        uint value = ((uint)hash[0] << 24) | ((uint)hash[1] << 16) | ((uint)hash[2] << 8) | hash[3];
        return value;
    }

    [NotNull]
    private static uint[] InitializeTable(uint polynomial)
    {
        // The default table is built once and reused; tables for any other polynomial are rebuilt
        // on every call.
        if (polynomial == DefaultPolynomial && _defaultTable != null)
            return _defaultTable;

        // Reflected, least-significant-bit-first table: each entry is the CRC of one byte value
        // after eight shift steps. Entry 0 is always 0, and entry 128 (0x80) shifts seven zero
        // bits out, then hits the low bit once, giving exactly the polynomial.
        uint[] table = new uint[256];
        for (int i = 0; i < 256; i++)
        {
            uint entry = (uint) i;
            for (int j = 0; j < 8; j++)
            {
                if ((entry & 1) == 1)
                {
                    entry = (entry >> 1) ^ polynomial;
                }
                else
                {
                    entry >>= 1;
                }
            }
            table[i] = entry;
        }

        // Concurrent first callers may each build and store a table; both come from the same
        // polynomial.
        if (polynomial == DefaultPolynomial)
            _defaultTable = table;
        return table;
    }

    private static uint CalculateCrc([NotNull] IList<uint> table, uint seed, [NotNull] IList<byte> buffer, int start, int size)
    {
        uint crc = seed;
        // Each byte is xored into the low byte of the running value to pick the table entry, and
        // the rest shifts right by 8. With size 0 the seed comes back unchanged.
        for (int i = start; i < start + size; i++)
            crc = (crc >> 8) ^ table[(int)((buffer[i] ^ crc) & 0xff)];
        return crc;
    }

    [NotNull]
    private static byte[] UInt32ToBigEndianBytes(uint x)
    {
        // Most significant byte first: 0x12345678 gives { 0x12, 0x34, 0x56, 0x78 }.
        var buffer = new[]
        {
            (byte) ((x >> 24) & 0xff),
            (byte) ((x >> 16) & 0xff),
            (byte) ((x >> 8) & 0xff),
            (byte) (x & 0xff)
        };

        return buffer;
    }

    /// <summary>
    /// Computes the 32-bit CRC value for the given buffer.
    /// </summary>
    /// <param name="buffer">Buffer.</param>
    [PublicAPI]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Crc")]
    public uint ComputeCrc([NotNull] byte[] buffer)
    {
        Contract.Requires<ArgumentNullException>(buffer != null, nameof(buffer));

        uint value = HashToCrc(ComputeHash(buffer));
        return value;
    }

    /// <summary>
    /// Computes the 32-bit CRC value for the given buffer.
    /// </summary>
    /// <param name="buffer">Buffer.</param>
    /// <param name="offset">Offset into the buffer.</param>
    /// <param name="count">Number of bytes to use.</param>
    [PublicAPI]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Crc")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public uint ComputeCrc([NotNull] byte[] buffer, int offset, int count)
    {
        Contract.Requires<ArgumentNullException>(buffer != null, nameof(buffer));
        Contract.Requires<ArgumentOutOfRangeException>(offset >= 0);
        Contract.Requires<ArgumentOutOfRangeException>(count >= 0);
        // Written as a subtraction so that offset + count cannot overflow int.
        Contract.Requires<ArgumentException>((buffer.Length - count) >= offset);
        Contract.Requires<ArgumentException>(count <= buffer.Length);

        byte[] hash = ComputeHash(buffer, offset, count);
        uint value = HashToCrc(hash);
        return value;
    }

    /// <summary>
    /// Computes the 32-bit CRC value for the given stream.
    /// </summary>
    /// <param name="inputStream">Input stream.</param>
    [PublicAPI]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Crc")]
    public uint ComputeCrc([NotNull] Stream inputStream)
    {
        Contract.Requires<ArgumentNullException>(inputStream != null, nameof(inputStream));

        uint value = HashToCrc(ComputeHash(inputStream));
        return value;
    }

    #region HashAlgorithm members

    /// <summary>
    /// Gets the size, in bits, of the computed hash code.
    /// </summary>
    /// <returns>
    /// The size, in bits, of the computed hash code.
    /// </returns>
    public override int HashSize
    {
        // 32 bits, matching the four bytes produced by HashFinal and required by HashToCrc.
        get { return 8 * 4; }
    }

    /// <summary>
    /// Initializes this instance.
    /// </summary>
    [PublicAPI]
    public override void Initialize()
    {
        // Restarts from the stored seed; the constructor calls it so the first HashCore starts
        // from that seed.
        _crc = _seed;
    }

    /// <summary>
    /// Hashes the core.
    /// </summary>
    /// <param name="array">Array.</param>
    /// <param name="ibStart">IB start.</param>
    /// <param name="cbSize">Cb size.</param>
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
    protected override void HashCore(byte[] array, int ibStart, int cbSize)
    {
        // Continues from the value left by the previous block, so data may arrive in several
        // pieces.
        _crc = CalculateCrc(_table, _crc, array, ibStart, cbSize);
    }

    /// <summary>
    /// Finishes the CRC calculation.
    /// </summary>
    [NotNull]
    protected override byte[] HashFinal()
    {
        // Final inversion of the running value, the same step the static Compute overloads apply.
        var hashValue = UInt32ToBigEndianBytes(~_crc);
        // Stored in HashValue, which backs the base class Hash property.
        HashValue = hashValue;
        return hashValue;
    }

    #endregion HashAlgorithm members

} // class Crc32

} // namespace BriviNex.BaseLib.Security.Cryptography
