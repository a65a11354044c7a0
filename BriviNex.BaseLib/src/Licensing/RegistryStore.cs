namespace BriviNex.BaseLib.Licensing
{
    #region Using directives

    using System;
    using Microsoft.Win32;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using System.Security;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Collections.Generic.Extensions;
    using BriviNex.BaseLib.Testing;

    #endregion

    /// <summary>
    /// A license store based on the Windows® registry.
    /// </summary>
    [ComVisible(false)]
    public class RegistryStore : LicenseStore
    {
        #region Construction

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="componentName">
        /// Component name. It is concatenated to the registry path in the form "SOFTWARE\Licensing\{componentName}".
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public RegistryStore(
            [NotNull] string componentName)
        {
            Contract.Requires<ArgumentNullException>(componentName != null);

            this.RegistryHive = RegistryHive.LocalMachine;
            // With componentName "Editor" the key becomes "SOFTWARE\Licensing\Editor". Only null
            // is rejected here, so an empty name leaves a trailing backslash.
            this.KeyName = @"SOFTWARE\Licensing\" + componentName;
        }

        #endregion

        // --------------------------------------------------------------

        #region Properties

        /// <summary>
        /// Determines whether the storage places are isolated from the non-administrative users.
        /// </summary>
        /// <value>
        /// True, if the storage places are isolated from the non-administrative users; otherwise false.
        /// </value>
        public override bool Secure
        {
            get { return false; }
        }

        /// <summary>
        /// The registry hive to store keys in. The default is <see cref="Microsoft.Win32.RegistryHive.LocalMachine"/>.
        /// </summary>
        /// <value>
        /// The registry hive.
        /// </value>
        /// <seealso cref="KeyName">KeyName property</seealso>
        public RegistryHive RegistryHive { get; set; }

        private string _keyName;

        /// <summary>
        /// The registry key name to store licenses under.
        /// </summary>
        /// <value>
        /// The registry key name.
        /// </value>
        /// <remarks>
        /// By default, the key name is in the form
        /// <code>@"SOFTWARE\Licensing\" + {componentName}</code>.
        /// </remarks>
        /// <seealso cref="RegistryHive">RegistryHive property</seealso>
        /// <seealso cref="RegistryStore(string)">Constructor</seealso>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string KeyName
        {
            get { return this._keyName; }
            set
            {
                // The constructor writes the backing field through this setter, so a subclass or
                // caller can only replace the key with a non-empty path.
                Contract.Requires(!String.IsNullOrEmpty(value));
                this._keyName = value;
            }
        }

        #endregion

        // --------------------------------------------------------------

        #region Public methods

        /// <summary>
        /// Gets the license with license ID matching the specified one.
        /// </summary>
        /// <param name="licenseId">
        /// License ID of the license. Cannot be null or empty string.
        /// </param>
        /// <param name="license">
        /// When the method returns, contains the license with the License ID identical to <paramref name="licenseId"/>,
        /// or null if there is no such license.
        /// </param>
        /// <returns>
        /// True of a license with <paramref name="licenseId"/> was found, false otherwise.
        /// </returns>
        /// <exception cref="ArgumentException">
        /// <paramref name="licenseId"/> is null or empty string.
        /// </exception>
        public override bool GetLicense(
            [NotNull] string licenseId,
            [CanBeNull] out License license)
        {
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(licenseId), "License ID must be neither null nor empty.");

            // The out value must be assigned on every path, so each early false return below
            // leaves license null.
            license = null;

            // OpenSubKey returns null when the store key or the license subkey does not exist. The
            // using block accepts null, so a missing license ends as a plain false.
            using (RegistryKey subKey = this.CreateLicenseRegistryKey(licenseId))
            {
                if (subKey == null)
                {
                    return false;
                }

                // The license object comes from the overridable factory, so subclasses decide the
                // concrete type that ReadRegistry fills.
                License newLicense = this.CreateLicense();
                try
                {
                    // Access-denied and I/O failures while reading are turned into "not found"
                    // rather than passed to the caller. Other exception types still propagate.
                    newLicense.ReadRegistry(subKey);
                }
                catch (SecurityException)
                {
                    return false;
                }
                catch (System.IO.IOException)
                {
                    return false;
                }
                // The stored ID field must equal the requested ID exactly. Registry key names are
                // case-insensitive but this comparison is ordinal, so asking for "abc" can open a
                // key named "ABC" whose ID "ABC" is then rejected.
                if ((!newLicense.HasField("ID")) || (newLicense.GetStringField("ID") != licenseId))
                {
                    return false;
                }

                // license is set only after every check passes, so a true return always comes with
                // a non-null license.
                license = newLicense;
            }
            return true;
        }

        /// <summary>
        /// Puts the license in the store.
        /// </summary>
        /// <param name="license">
        /// The license to put.
        /// </param>
        /// <returns>
        /// True if the license has been successfully put. Otherwise, false.
        /// </returns>
        public override bool PutLicense(
            [NotNull] License license)
        {
            Contract.Requires<ArgumentNullException>(license != null);

            throw new NotSupportedException();
        }

        /// <summary>
        /// Retrieves the set of license IDs of all licenses in the store.
        /// </summary>
        /// <param name="licenseIDs">
        /// The set object to fill in. Cannot be null, and all the elements cannot be null or empty string.
        /// </param>
        public override void QueryLicenseIDs(
            [NotNull] HashSet<string> licenseIDs)
        {
            Contract.Requires<ArgumentNullException>(licenseIDs != null);
            // The null guard inside the condition keeps this check from throwing before the
            // ArgumentNullException precondition above is reported.
            Contract.Requires<ArgumentException>((licenseIDs == null) || Contract.ForAll(licenseIDs, s => !string.IsNullOrEmpty(s)),
                "All license IDs must be non-null and non-empty.");

            // A missing store key means no licenses, and the set is left unchanged.
            using (RegistryKey registryKey = this.CreateRegistryKey())
            {
                if (registryKey == null)
                {
                    return;
                }

                // Subkey names are taken as license IDs as they stand. Their ID fields are not
                // read here, so GetLicense can still return false for a listed ID.
                string[] subKeyNames = registryKey.GetSubKeyNames();
                foreach (string subKeyName in subKeyNames)
                {
                    licenseIDs.AddNew(subKeyName);
                }
            }
        }

        #endregion

        // --------------------------------------------------------------

        #region Protected methods

        /// <summary>
        /// Creates a registry key corresponding to a specified license ID.
        /// </summary>
        /// <param name="licenseId">
        /// The license ID. Cannot be null or an empty string.
        /// </param>
        /// <returns>
        /// A registry key, or null.
        /// </returns>
        /// <exception cref="ArgumentException">
        /// <paramref name="licenseId"/> is null or an empty string.
        /// </exception>
        [CanBeNull]
        protected RegistryKey CreateLicenseRegistryKey(
            [NotNull] string licenseId)
        {
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(licenseId), "License ID must be neither null nor empty.");

            using (RegistryKey registryKey = this.CreateRegistryKey())
            {
                if (registryKey == null)
                {
                    return null;
                }
                // The returned subkey has its own handle and outlives the disposed parent. The
                // caller owns it and must dispose it.
                return registryKey.OpenSubKey(licenseId);
            }
        }

        /// <summary>
        /// Creates a registry key being used as a license store.
        /// </summary>
        /// <returns>
        /// A registry key, or null.
        /// </returns>
        [CanBeNull]
        protected RegistryKey CreateRegistryKey()
        {
            // An empty machine name opens the hive on the local machine. The base key is closed on
            // return, while the opened subkey stays valid.
            using (RegistryKey registryKey = RegistryKey.OpenRemoteBaseKey(this.RegistryHive, String.Empty))
            {
                // The key opens read-only and returns null when KeyName does not exist under the
                // chosen hive.
                return registryKey.OpenSubKey(this.KeyName);
            }
        }

        #endregion
    }
}
