using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Licensing
{
    //===========================================================================
    /// <summary>
    /// Contains a built-in license store.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class BuiltInStore : LicenseStore
    {
        //===========================================================================
        [NotNull]
        readonly Dictionary<string, License> _licenseDictionary = new Dictionary<string, License>();

        //===========================================================================
        /// <summary>
        /// Initializes the class instance.
        /// </summary>

        public BuiltInStore()
        {
        }

        //==========================================================================
        /// <summary>
        /// Gets a value indicating whether the license store is secure or not.
        /// </summary>
        /// <value>
        /// <b>True</b> if the license store is secure, or <b>false</b> otherwise.
        /// </value>
        public override bool Secure
        {
            // Always reports secure, whatever licenses it holds.
            get { return true; }
        }

        //===========================================================================
        /// <summary>
        /// Creates a new instance of the <see cref="License"/> class.
        /// </summary>
        /// <returns>
        /// The newly created instance.
        /// </returns>
        [NotNull]
        public override License CreateLicense()
        {
            // Builds the base license first and then marks it Verified, so every license created
            // by this store starts out verified.
            var result = base.CreateLicense();
            result.Verified = true;
            return result;
        }

        //===========================================================================
        /// <summary>
        /// Gets a license from the license store.
        /// </summary>
        /// <param name="licenseId">
        /// ID of the license to return.
        /// </param>
        /// <param name="license">
        /// When the method returns, stores a license restored from the license store.
        /// </param>
        /// <returns>
        /// <b>True</b> if the license converter succeeded, <b>false</b> otherwise.
        /// This method can return false in a legitimate case when that particular license ID is unknown.
        /// </returns>
        public override bool GetLicense([NotNull] string licenseId, [CanBeNull] out License license)
        {
            // The empty string is never a valid lookup ID, because it is reserved as the key of
            // the fallback entry below.
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(licenseId), "License ID must be neither null nor empty.");

            // The out parameter must be assigned on every path, including the failing one.
            license = null;
            // If the exact ID is missing, the license stored under the empty ID is used instead.
            // For example, if the store holds "" and "A", GetLicense("B") returns the "" license
            // and true. While an empty-ID entry exists, this method never returns false.
            if ((!_licenseDictionary.TryGetValue(licenseId, out var newLicense))
                && (!_licenseDictionary.TryGetValue(string.Empty, out newLicense)))
            {
                return false;
            }
            // The stored instance itself is handed out, not a new one, so changes the caller makes
            // to it are seen by later lookups.
            license = newLicense;
            return true;
        }

        //===========================================================================
        /// <summary>
        /// Puts a license into the license store.
        /// </summary>
        /// <param name="license">
        /// <see cref="License"/> to put.
        /// </param>
        /// <returns>
        /// <b>True</b> if the license converter succeeded, false otherwise.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override bool PutLicense([NotNull] License license)
        {
            // The key comes from the license's "ID" field, so that field is what GetLicense looks
            // up.
            Contract.Requires<ArgumentNullException>(license != null, "license");

            string licenseId = license.GetStringField("ID");
            // A new License built from the argument is stored, never the caller's instance.
            License newLicense = new License(license);
            _licenseDictionary.AddNew(licenseId, newLicense);
            // Returns true whenever AddNew returns normally; this method has no path that returns
            // false.
            return true;
        }

        //===========================================================================
        /// <summary>
        /// Queries IDs of all licenses that are available in the license store.
        /// </summary>
        /// <param name="licenseIDs">
        /// Collection to be filled with IDs of all licenses (must not be null).
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override void QueryLicenseIDs([NotNull] HashSet<string> licenseIDs)
        {
            // The same preconditions as the base method. The set's existing entries must already
            // be non-empty.
            Contract.Requires<ArgumentNullException>(licenseIDs != null, "licenseIDs");
            Contract.Requires<ArgumentException>(
                (licenseIDs == null) || Contract.ForAll(licenseIDs, s => !string.IsNullOrEmpty(s)),
                "All license IDs must be non-null and non-empty.");

            // IDs are added to the set without clearing it first, so earlier contents are kept.
            // Duplicate IDs collapse because the target is a HashSet.
            foreach (string licenseId in _licenseDictionary.Keys)
                licenseIDs.Add(licenseId);
        }
    }
}
