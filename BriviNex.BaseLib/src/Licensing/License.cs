using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using JetBrains.Annotations;
using Microsoft.Win32;
using BriviNex.BaseLib.Collections.Specialized;

namespace BriviNex.BaseLib.Licensing
{

/// <summary>
/// A license: named data fields, typed as registry values are (string, multi-string, 32- or
/// 64-bit number, binary), and the activation key that proves them.
/// </summary>
/// <remarks>
/// <para>The dates "DegradeDate" and "NotAfter" are UTC file times; "RunTimeLimit" is in minutes
/// of run time since the license was invoked.</para>
/// </remarks>
[ComVisible(false)]
public class License
{
    /// <summary>
    /// Name of the binary field that holds the activation key; every other field is activation data.
    /// </summary>
    private const string ActivationKeyField = "ActivationKey";

    /// <summary>
    /// Field names compare case-insensitively, as registry value names do.
    /// </summary>
    [NotNull]
    private readonly Dictionary<string, object> _fields = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

    private int _invocationCount;

    private DateTime _invokedUtc;

    /// <summary>
    /// Initializes a new instance of the class, with no fields.
    /// </summary>
    public License()
    {
    }

    /// <summary>
    /// Initializes a new instance of the class with the fields and the verified state of another
    /// license. The copy is not invoked.
    /// </summary>
    /// <param name="license">License to copy.</param>
    public License([NotNull] License license)
    {
        Contract.Requires<ArgumentNullException>(license != null, "license");

        foreach (KeyValuePair<string, object> pair in license._fields)
            _fields.Add(pair.Key, pair.Value);
        Verified = license.Verified;
    }

    /// <summary>
    /// Gets or sets whether the license has been verified (its activation key proves its data, or it
    /// comes from a secure store).
    /// </summary>
    public bool Verified { get; set; }

    /// <summary>
    /// Gets the activation data: the bytes that the activation key proves, made of all fields but
    /// the activation key, ordered by name.
    /// </summary>
    [NotNull]
    public byte[] ActivationData
    {
        get
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream, Encoding.Unicode))
            {
                foreach (KeyValuePair<string, object> pair in DataFields.OrderBy(pair => pair.Key.ToUpperInvariant(), StringComparer.Ordinal))
                {
                    writer.Write(pair.Key.ToUpperInvariant());
                    switch (pair.Value)
                    {
                        case string[] strings:
                            foreach (string s in strings)
                                writer.Write(s);
                            break;
                        case byte[] bytes:
                            writer.Write(bytes);
                            break;
                        case int number:
                            writer.Write(number);
                            break;
                        case long number:
                            writer.Write(number);
                            break;
                        default:
                            writer.Write(Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
                            break;
                    }
                }
                writer.Flush();
                return stream.ToArray();
            }
        }
    }

    /// <summary>
    /// Gets a copy of the activation key (empty if there is none); the licensor decrypts it in place.
    /// </summary>
    [NotNull]
    public byte[] ActivationKey
    {
        get
        {
            object value;
            return (_fields.TryGetValue(ActivationKeyField, out value) && (value is byte[] key))
                ? (byte[])key.Clone()
                : new byte[0];
        }
    }

    /// <summary>
    /// Gets the size of the activation key, in bytes.
    /// </summary>
    public uint KeySize
    {
        get { return (uint)ActivationKey.Length; }
    }

    /// <summary>
    /// Gets a dictionary of the license data fields and their values.
    /// </summary>
    [NotNull]
    public StringObjectDictionary InfoDictionary
    {
        get
        {
            var dictionary = new StringObjectDictionary();
            foreach (KeyValuePair<string, object> pair in DataFields)
                dictionary[pair.Key] = pair.Value;
            return dictionary;
        }
    }

    [NotNull]
    private IEnumerable<KeyValuePair<string, object>> DataFields
    {
        get { return _fields.Where(pair => !String.Equals(pair.Key, ActivationKeyField, StringComparison.OrdinalIgnoreCase)); }
    }

    /// <summary>
    /// Determines whether the license has a field of the specified name.
    /// </summary>
    /// <param name="name">Field name.</param>
    public bool HasField([NotNull] string name)
    {
        Contract.Requires<ArgumentNullException>(name != null, "name");

        return _fields.ContainsKey(name);
    }

    /// <summary>
    /// Gets a field as a string; an empty string if the license has no such field.
    /// </summary>
    /// <param name="name">Field name.</param>
    [NotNull]
    public string GetStringField([NotNull] string name)
    {
        Contract.Requires<ArgumentNullException>(name != null, "name");

        object value;
        if (!_fields.TryGetValue(name, out value))
            return "";
        var strings = value as string[];
        return (strings != null)
            ? String.Join(Environment.NewLine, strings)
            : Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Gets a field as an array of strings; an empty array if the license has no such field.
    /// </summary>
    /// <param name="name">Field name.</param>
    [NotNull]
    public string[] GetMultiStringField([NotNull] string name)
    {
        Contract.Requires<ArgumentNullException>(name != null, "name");

        object value;
        if (!_fields.TryGetValue(name, out value))
            return new string[0];
        var strings = value as string[];
        return (strings != null)
            ? (string[])strings.Clone()
            : new[] { Convert.ToString(value, CultureInfo.InvariantCulture) };
    }

    /// <summary>
    /// Sets a field. The value is a string, an array of strings, an <see cref="Int32"/>, an
    /// <see cref="Int64"/> or an array of bytes, as in a registry value.
    /// </summary>
    /// <param name="name">Field name.</param>
    /// <param name="value">Field value.</param>
    public void SetField([NotNull] string name, [NotNull] object value)
    {
        Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(name), "Field name must be neither null nor empty.");
        Contract.Requires<ArgumentNullException>(value != null, "value");

        _fields[name] = value;
    }

    /// <summary>
    /// Replaces the fields with the values of the specified registry key.
    /// </summary>
    /// <param name="registryKey">Registry key holding the license.</param>
    public void ReadRegistry([NotNull] RegistryKey registryKey)
    {
        Contract.Requires<ArgumentNullException>(registryKey != null, "registryKey");

        _fields.Clear();
        foreach (string name in registryKey.GetValueNames())
        {
            object value = String.IsNullOrEmpty(name) ? null : registryKey.GetValue(name);
            if (value != null)
                _fields[name] = value;
        }
    }

    /// <summary>
    /// Determines whether the license is invalid now.
    /// </summary>
    /// <param name="licensedEntityInformation">Identification of the licensed entity. Optional.</param>
    /// <param name="offendingDataField">Output. The first field disproving the validity (checked in the
    /// order DegradeDate, RunTimeLimit, NotAfter); null if the license is valid.</param>
    /// <returns>Returns True if the license is NOT valid, False if it is valid.</returns>
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "0")]
    public bool IsInvalid([CanBeNull] LicensedEntityInformation licensedEntityInformation,
        [CanBeNull] out string offendingDataField)
    {
        DateTime utcNow = DateTime.UtcNow;
        long fileTimeNow = utcNow.ToFileTimeUtc();

        if (HasField("DegradeDate") && (fileTimeNow > GetNumberField("DegradeDate")))
            offendingDataField = "DegradeDate";
        else if (HasField("RunTimeLimit") && (_invocationCount != 0)
                 && ((utcNow - _invokedUtc).TotalMinutes > GetNumberField("RunTimeLimit")))
            offendingDataField = "RunTimeLimit";
        else if (HasField("NotAfter") && (fileTimeNow > GetNumberField("NotAfter")))
            offendingDataField = "NotAfter";
        else
            offendingDataField = null;

        return offendingDataField != null;
    }

    /// <summary>
    /// Invokes (starts using) the license; only a verified license can be invoked. Its run time is
    /// counted from the first invocation that has not been revoked.
    /// </summary>
    /// <returns>Returns True if the invocation was successful, otherwise False.</returns>
    public bool Invoke()
    {
        if (!Verified)
            return false;

        if (_invocationCount++ == 0)
            _invokedUtc = DateTime.UtcNow;
        return true;
    }

    /// <summary>
    /// Revokes one invocation of the license.
    /// </summary>
    public void Revoke()
    {
        Contract.Requires<InvalidOperationException>(_invocationCount != 0, "The license is not invoked.");

        _invocationCount--;
    }

    private long GetNumberField([NotNull] string name)
    {
        return Convert.ToInt64(_fields[name], CultureInfo.InvariantCulture);
    }
}

}
