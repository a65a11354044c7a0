using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Licensing
{

/// <summary>
/// Handler class imparting license compliancy to managed-code server applications.
/// </summary>
/// <completionlist cat="Licensing"/>
[ComVisible(false)]
public class LicenseHandler
{
    // private fields

    private int _requestCount;
    /// <summary>
    /// Stores are kept in the order they were added, and every lookup walks them in that order. The
    /// built-in store, added during Prepare, comes after every store added through AddLicenseStore.
    /// </summary>
    [NotNull]
    readonly List<LicenseStore> _licenseStoreList;
    private string _secretBase;


    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public LicenseHandler([NotNull] string secretBase)
    {
        // Must be non-empty because Prepare hands it to the licensor, whose key derivation rejects
        // an empty secret base.
        Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(secretBase), "Secret base must be neither null nor empty.");
        _licenseStoreList = new List<LicenseStore>();
        SecretBase = secretBase;
    }

    /// <summary>
    /// Built-in store, if present.
    /// </summary>
    [CanBeNull]
    public BuiltInStore BuiltInStore { get; private set; }

    /// <summary>
    /// Gets a value indicating whether the license handler needs a successfully-acquired licensor to operate.
    /// </summary>
    public virtual bool NeedsLicensor
    {
        // Any store not marked Secure means licenses need licensor verification. With no stores at
        // all this is false, so an empty handler is Ready without a licensor.
        [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
        get { return _licenseStoreList.Any(licenseStore => !licenseStore.Secure); }
    }

    /// <summary>
    /// Gets a value indicating whether the license handler is ready. If it needs a licensor (see
    ///  <see cref="NeedsLicensor"/> property) and does not have one yet, this property returns <b>false</b>.
    /// </summary>
    public bool Ready
    {
        // Before the first Request this is true only when no store needs a licensor, because
        // Licensor is assigned during Prepare.
        [JetBrains.Annotations.Pure, System.Diagnostics.Contracts.Pure]
        get { return (!this.NeedsLicensor) || (this.Licensor != null); }
    }

    /// <summary>
    /// Gets a value indicating whether the license handler is currently requested.
    /// </summary>
    public bool Requested
    {
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        get { return (_requestCount != 0); }
    }

    /// <summary>
    /// Secret base of the licensor.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string SecretBase
    {
        get { return _secretBase; }
        set
        {
            Contract.Requires(!string.IsNullOrEmpty(value));
            _secretBase = value;
        }
    }

    /// <summary>
    /// Adds the specified license store to the list of stores used by this license handler.
    /// </summary>
    /// <param name="licenseStore">
    /// License store to add.
    /// </param>
    /// <remarks>
    /// This method needs to be called before <see cref="Request"/> method is called first.
    /// </remarks>
    public void AddLicenseStore([NotNull] LicenseStore licenseStore)
    {
        Contract.Requires<ArgumentNullException>(licenseStore != null, "licenseStore");
        // Stores are fixed while the handler is requested. AddBuiltInStore passes this check only
        // because Prepare runs before Request increments the count.
        Contract.Requires<InvalidOperationException>(!this.Requested);
        _licenseStoreList.AddNew(licenseStore);
    }

    [SuppressMessage("Microsoft.Reliability", "CA2000")]
    [NotNull]
    public virtual Licensor CreateLicensor()
    {
        // Override point. Prepare assigns SecretBase to the returned licensor and requests it
        // before it is used.
        return new Licensor();
    }

    /// <summary>  
    /// Tells whether a license is valid.
    /// </summary>  
    /// <param name="licensedEntityInformation">
    /// Optional.
    /// </param>
    /// <param name="license">
    /// License to verify.
    /// </param>
    /// <returns>
    /// <b>true</b> if the license is valid (irrespective of whether it has been verified or not); <b>false</b> otherwise.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public virtual bool IsLicenseValid([CanBeNull] LicensedEntityInformation licensedEntityInformation, [NotNull] License license)
    {
        Contract.Requires<ArgumentNullException>(license != null, "license");
        string reason;
        // The reason text is discarded; only the outcome is reported.
        bool isValid = !license.IsInvalid(licensedEntityInformation, out reason);
        return isValid;
    }

    /// <summary>  
    /// Obtain a license by license ID, if available in appropriate license stores, and checking its validity.
    /// </summary>  
    /// <param name="licenseId">
    /// License ID.
    /// </param>
    /// <param name="licensedEntityInformation">
    /// Optional.
    /// </param>
    /// <param name="license">
    /// License object; null if this method returns <b>false</b>.
    /// </param>
    /// <returns>
    /// <b>true</b> if a license with given ID has been found, is valid and has been verified;
    ///  <b>false</b> otherwise.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "2#")]
    public bool ObtainVerifiedLicense([NotNull] string licenseId, [NotNull] LicensedEntityInformation licensedEntityInformation, [CanBeNull] out License license)
    {
        Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(licenseId), "License ID must be neither null nor empty.");
        Contract.Requires<ArgumentNullException>(licensedEntityInformation != null, "licensedEntityInformation");
        // Verification may call the licensor, so it must already be acquired when one is needed.
        Contract.Requires<InvalidOperationException>(this.Ready);

        bool found = this.ObtainLicense(licenseId, licensedEntityInformation, true, out license);

        return found;
    }

    /// <summary>
    /// Query for available license IDs.
    /// </summary>
    /// <param name="licenseIDs">
    /// Receives a hash set with available license IDs.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "0#")]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "IDs")]
    public void QueryAvailableLicenseIDs([NotNull] out HashSet<string> licenseIDs)
    {
        // A fresh set on each call. IDs found in several stores appear once, and with no stores
        // the set is empty.
        licenseIDs = new HashSet<string>();
        foreach (LicenseStore licenseStore in _licenseStoreList)
        {
            licenseStore.QueryLicenseIDs(licenseIDs);
        }
    }

    /// <summary>
    /// Query for license IDs of licenses in license stores.
    /// </summary>
    /// <param name="licenseId">
    /// ID of the license.
    /// </param>
    /// <param name="licenseList">
    /// Receives a list with licenses.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
    [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
    public void QueryLicenseList([NotNull] string licenseId, [NotNull] out List<License> licenseList)
    {
        Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(licenseId), "License ID must be neither null nor empty.");

        licenseList = new List<License>();
        License license;
        // At most one license per store, collected in store order, so the list can hold several
        // licenses with the same ID.
        foreach (LicenseStore licenseStore in _licenseStoreList)
        {
            if (licenseStore.GetLicense(licenseId, out license))
            {
                licenseList.Add(license);
            }
        }
    }

    /// <summary>
    /// Releases the license handler (which might result in releasing the licensor).
    /// </summary>
    public void Release()
    {
        // Each call must match one successful Request. Only the call that brings the count back to
        // zero undoes Prepare.
        Contract.Requires<InvalidOperationException>(this.Requested);
        _requestCount--;
        if (_requestCount == 0)
        {
            this.Unprepare();
        }
    }

    /// <summary>
    /// Requests the license handler (which might result in requesting the licensor).
    /// </summary>
    /// <returns>
    /// <b>true</b> if the request succeeded; <b>false</b> otherwise.
    /// </returns>
    /// <remarks>
    /// If successful, the license handler must be released later using the <see cref="Release"/> method.
    /// </remarks>
    public bool Request()
    {
        // The count rises only on success, so after a failed first Request it stays zero and the
        // next call runs Prepare again. Example: Request, Request, Release leaves the handler
        // prepared; the second Release unprepares it.
        bool isFirst = (_requestCount == 0);
        bool success = (isFirst) ? this.Prepare() : true;
        if (!success)
        {
            return false;
        }

        _requestCount++;
        return true;
    }

    // protected interface

    /// <summary>
    /// Licensor object.
    /// </summary>
    [CanBeNull]
    protected Licensor Licensor { get; private set; }

    /// <summary>
    /// Adds a built-in store, as created by <see cref="CreateBuiltInStore"/> method.
    /// </summary>
    protected void AddBuiltInStore()
    {
        this.BuiltInStore = this.CreateBuiltInStore();
        this.AddLicenseStore(this.BuiltInStore);
    }

    /// <summary>
    /// Create a built-in store, to be added by <see cref="AddBuiltInStore"/> method.
    /// </summary>
    [NotNull]
    protected virtual BuiltInStore CreateBuiltInStore()
    {
        return new BuiltInStore();
    }

    /// <summary>  
    /// Obtain a license by license ID and checking its validity.
    /// </summary>  
    /// <param name="licenseId">
    /// License ID.
    /// </param>
    /// <param name="licensedEntityInformation">
    /// Optional.
    /// </param>
    /// <param name="verify">
    /// Verify character of the requested license.
    /// </param>
    /// <param name="license">
    /// License object; null if this method returns <b>false</b>.
    /// </param>
    /// <returns>
    /// <b>true</b> if a license with given ID has been found and it fulfills given requirements; <b>false</b> otherwise.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#")]
    protected virtual bool ObtainLicense([NotNull] string licenseId, [NotNull] LicensedEntityInformation licensedEntityInformation, bool verify, [CanBeNull] out License license)
    {
        Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(licenseId), "License ID must be neither null nor empty.");
        Contract.Requires<ArgumentNullException>(licensedEntityInformation != null, "licensedEntityInformation");
        Contract.Requires<InvalidOperationException>(!verify || this.Ready);

        List<License> licenseList;
        this.QueryLicenseList(licenseId, out licenseList);

        license = null;
        // The first license that is valid, and verified when asked, wins; the license == null test
        // skips all later entries. A license that fails verification hits continue, so the next
        // store's copy is tried.
        foreach (License aLicense in licenseList)
        {
            if ((license == null) && this.IsLicenseValid(licensedEntityInformation, aLicense))
            {
                if (verify)
                {
                    if (!aLicense.Verified)
                    {
                        if (!this.Licensor.VerifyLicense(aLicense))
                        {
                            continue;
                        }
                    }
                    // Marking it Verified lets later lookups of the same license object skip the
                    // licensor.
                    aLicense.Verified = true;
                }
                license = aLicense;
            }
        }

        bool found = (license != null);
        return found;
    }

    /// <summary>  
    /// Prepare the license handler for operation.
    /// </summary>  
    /// <returns>
    /// <b>true</b> if the license handler has been successfuly prepared for operation; <b>false</b> otherwise.
    /// </returns>
    protected virtual bool Prepare()
    {
        // Runs only from the first Request, so neither a built-in store nor a licensor exists yet.
        Contract.Requires<InvalidOperationException>(this.BuiltInStore == null);
        Contract.Requires<InvalidOperationException>(this.Licensor == null);

        // Decided before the built-in store is added, so only stores from AddLicenseStore are
        // considered.
        if (this.NeedsLicensor)
        {
            Licensor licensor = this.CreateLicensor();
            // SecretBase must be set before Request, because the licensor's first Request derives
            // its key from it.
            licensor.SecretBase = this.SecretBase;
            if (!licensor.Request())
            {
                // On failure no licensor is kept and no built-in store is added, leaving the
                // handler as it was.
                return false;
            }
            this.Licensor = licensor;
        }
        this.AddBuiltInStore();
        return true;
    }

    /// <summary>
    /// Removes a built-in store, unless it has been added using <see cref="AddLicenseStore"/> method.
    /// </summary>
    protected void RemoveBuiltInStore()
    {
        Contract.Requires<InvalidOperationException>(this.BuiltInStore != null);
        // List.Remove takes out only the first matching entry.
        _licenseStoreList.Remove(this.BuiltInStore);
        this.BuiltInStore = null;
    }

    /// <summary>  
    /// Restores the state of the license handler before calling of the <see cref="Prepare"/> method.
    /// </summary>  
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Unprepare")]
    protected virtual void Unprepare()
    {
        Contract.Requires<InvalidOperationException>(this.BuiltInStore != null);
        this.RemoveBuiltInStore();
        // Cleared so the next Prepare, which requires no licensor, can create a new one.
        this.Licensor = null;
    }
}

}
