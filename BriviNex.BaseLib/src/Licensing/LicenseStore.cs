using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Licensing
{
    /// <summary>
    /// Abstract base class serving to implement a license store.
    /// </summary>
    [ComVisible(false)]
    public abstract class LicenseStore
    {
        //==========================================================================
        /// <summary>
        /// Gets a value indicating whether the license store is secure or not.
        /// </summary>
        /// <value>
        /// <b>True</b> if the license store is secure, or <b>false</b> otherwise.
        /// </value>
        public abstract bool Secure { get; }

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
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
        public abstract bool GetLicense([NotNull] string licenseId, [CanBeNull] out License license);

        //===========================================================================
        /// <summary>
        /// Puts a license into the license store.
        /// </summary>
        /// <param name="license">
        /// <see cref="License"/> to put.
        /// </param>
        /// <returns>
        /// <b>True</b> if the license converter succeeded, <b>false</b> otherwise.
        /// </returns>
        public abstract bool PutLicense([NotNull] License license);

        //===========================================================================
        /// <summary>
        /// Creates a new instance of the <see cref="License"/> class.
        /// </summary>
        /// <returns>
        /// The newly created instance.
        /// </returns>
        [NotNull]
        public virtual License CreateLicense()
        {
            // Returns an unmarked License. Derived stores may override this to set flags before
            // handing it out.
            return new License();
        }

        //===========================================================================
        /// <summary>
        /// Queries IDs of all licenses that are available in the license store.
        /// </summary>
        /// <param name="licenseIDs">
        /// Collection to be filled with IDs of all licenses (must not be null).
        /// </param>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId="IDs")]
        public virtual void QueryLicenseIDs([NotNull] HashSet<string> licenseIDs)
        {
            // The base implementation adds no IDs; it only states the contract that overrides must
            // keep.
            Contract.Requires<System.ArgumentNullException>(licenseIDs != null, "licenseIDs");
            // The null test short-circuits, so this precondition can be evaluated on its own
            // without a NullReferenceException. It requires every ID already in the set to be
            // non-empty.
            Contract.Requires<System.ArgumentException>(
                (licenseIDs == null) || Contract.ForAll(licenseIDs, s => !string.IsNullOrEmpty(s)),
                "All license IDs must be non-null and non-empty.");
        }
    }
}
