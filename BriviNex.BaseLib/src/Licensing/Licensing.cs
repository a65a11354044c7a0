using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;

namespace BriviNex.BaseLib.Licensing
{

/// <summary>
/// Common component for the licensing infrastructure.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public class LicensingRoot
{
    /// <summary>
    /// Set in the finally block of ObtainLicenses even when obtaining throws part way, so the
    /// stores are read at most once per instance unless a later request fails before the try block
    /// is entered.
    /// </summary>
    private bool _licensesObtained;

    /// <summary>
    /// Holds only licenses that passed ObtainVerifiedLicense, keyed by license ID; StopLicensing
    /// clears it, but _licensesObtained stays true, so it is not refilled afterwards.
    /// </summary>
    [NotNull]
    private readonly Dictionary<string, License> _verifiedLicenseDictionary = new Dictionary<string, License>();

    /// <summary>
    /// Obtains whether this instance has started the licensing.
    /// </summary>
    public bool LicensingStarted { get; private set; }

    /// <summary>
    /// Obtains the secret base value, which is used in all license algorithms. It is unique for each product.
    /// </summary>
    [NotNull]
    public string SecretBase { get; private set; }

    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    /// <param name="secretBase">Base for the secret values. It must be unique for each product.</param>
    public LicensingRoot([NotNull] string secretBase)
    {
        // An empty secret base is rejected as well as null, because every license algorithm is
        // built on this value.
        if (String.IsNullOrEmpty(secretBase))
            throw new ArgumentException(@"Secret base must be neither null nor empty.", "secretBase");
        Contract.EndContractBlock();

        SecretBase = secretBase;
    }

    /// <summary>
    /// Invokes a license with the specified ID, returning whether the invocation was successful.
    /// </summary>
    /// <param name="licenseId">License ID.</param>
    /// <param name="licensedEntityInformation">Identification of the licensed entity.</param>
    /// <param name="license">Output. The invoked license.</param>
    /// <returns>Returns True if the invocation was successful, otherwise False.</returns>
    [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "2#")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
    public virtual bool InvokeLicense([NotNull] string licenseId, [NotNull] LicensedEntityInformation licensedEntityInformation,
        [CanBeNull] out License license)
    {
        if (String.IsNullOrEmpty(licenseId))
            throw new ArgumentException(@"License ID must be neither null nor empty.", "licenseId");
        if (licensedEntityInformation == null)
            throw new ArgumentNullException("licensedEntityInformation");
        Contract.EndContractBlock();

        // The out parameter must be assigned before any early return.
        license = null;

        // If licenses were never obtained and obtaining fails, this returns false without touching
        // the dictionary.
        if (!_licensesObtained && !ObtainLicenses(licensedEntityInformation))
            return false;

        // An unknown ID leaves license null here and returns false.
        if (!_verifiedLicenseDictionary.TryGetValue(licenseId, out license))
            return false;

        // A found license can still refuse invocation, so true requires both a verified entry and
        // a successful Invoke.
        return license.Invoke();
    }

    /// <summary>
    /// Revokes the specified license, setting the reference to null (Nothing in Visual Basic).
    /// </summary>
    /// <param name="license">License to revoke. Set to null (Nothing in Visual Basic) upon return.</param>
    [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public virtual void RevokeLicense([CanBeNull] ref License license)
    {
        // A null reference is rejected, even though the parameter is marked CanBeNull.
        if (license == null)
            throw new ArgumentNullException("license");
        Contract.EndContractBlock();

        license.Revoke();
        // The caller's reference is cleared only after Revoke returns; if Revoke throws, the
        // reference stays set.
        license = null;
    }

    /// <summary>
    /// Starts licensing.
    /// </summary>
    public void StartLicensing()
    {
        LicensingStarted = true;
    }

    /// <summary>
    /// Stops licensing.
    /// </summary>
    public void StopLicensing()
    {
        // Only the verified licenses are dropped; the obtained flag is not reset, so later
        // InvokeLicense calls find nothing and return false.
        _verifiedLicenseDictionary.Clear();

        LicensingStarted = false;
    }

    /// <summary>
    /// Creates the license handler. Replaceable. User code should not call this method, it is intended for inheriting classes.
    /// </summary>
    /// <returns></returns>
    [NotNull]
    protected virtual LicenseHandler CreateLicenseHandler()
    {
        return new LicenseHandler(SecretBase);
    }


    /// <summary>
    /// Defines built-in licenses. Replaceable. User code should not call this method, it is intended for inheriting classes.
    /// </summary>
    /// <param name="builtInStore">"The built-in license store to define upon.</param>
    protected virtual void DefineBuiltInLicenses([NotNull] BuiltInStore builtInStore)
    {
        if (builtInStore == null)
            throw new ArgumentNullException("builtInStore");
        Contract.EndContractBlock();

        // Intentionally empty in the root class.
    }

    /// <summary>
    /// Defines the license stores to use. Replaceable. User code should not call this method, it is intended for inheriting classes.
    /// </summary>
    /// <param name="licenseHandler">"The license handler to define the stores with.</param>
    protected virtual void DefineLicenseStores([NotNull] LicenseHandler licenseHandler)
    {
        if (licenseHandler == null)
            throw new ArgumentNullException("licenseHandler");
        Contract.EndContractBlock();

        // Intentionally empty in the root class.
    }

    /// <summary>
    /// Obtains the licenses. Replaceable. User code should not call this method, it is intended for inheriting classes.
    /// </summary>
    /// <returns>Returns True if the licenses have been obtained successfully (even with the case that there are no
    /// valid licenses); otherwise returns False.</returns>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    protected virtual bool ObtainLicenses([NotNull] LicensedEntityInformation licensedEntityInformation)
    {
        if (licensedEntityInformation == null)
            throw new ArgumentNullException("licensedEntityInformation");
        Contract.EndContractBlock();

        // Create license handler
        LicenseHandler licenseHandler = CreateLicenseHandler();
        // Stores must be defined before Request, since Request works on whatever stores the
        // handler holds at that point.
        DefineLicenseStores(licenseHandler);

        // A failed request returns false before the finally block, so _licensesObtained stays
        // false and the next InvokeLicense tries again.
        if (!licenseHandler.Request())
            return false;

        try
        {
            // Define built-in licenses if there is the built-in store
            BuiltInStore builtInStore = licenseHandler.BuiltInStore;
            if (builtInStore != null)
            {
                // Built-in licenses are defined only while the handler is requested, so that they
                // appear in the ID query that follows.
                DefineBuiltInLicenses(builtInStore);
            }

            // Obtain all available and valid licenses to the dictionary
            HashSet<string> licenseIDHashSet;
            licenseHandler.QueryAvailableLicenseIDs(out licenseIDHashSet);

            // Each ID is verified on its own; an ID that fails verification is skipped rather than
            // failing the whole pass.
            foreach (string licenseID in licenseIDHashSet)
            {
                License license;
                if (licenseHandler.ObtainVerifiedLicense(licenseID, licensedEntityInformation, out license))
                {
                    // AddNew is used because the IDs come from a set and the dictionary is empty
                    // on the first pass.
                    _verifiedLicenseDictionary.AddNew(licenseID, license);
                }
            }
        }
        finally
        {
            // The handler is released even if defining or verifying throws.
            licenseHandler.Release();
            // Marked as obtained even after an exception, so the stores are not queried again for
            // this instance.
            _licensesObtained = true;
        }

        return true;
    }

}

/// <summary>
/// Common component for the licensing infrastructure.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
[SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
public class Licensing: LicensingRoot, ILicensing
{
    /// <summary>
    /// Obtains the component name. The name will be part of key/file name in the license store.
    /// </summary>
    [NotNull]
    public string ComponentName { get; private set; }

    /// <summary>
    /// Obtains the information identifying the entity (company, product, ...) this instance is providing the licensing for.
    /// </summary>
    [NotNull]
    public LicensedEntityInformation LicensedEntityInformation { get; private set; }

    /// <summary>
    /// Obtains the name of the license to obtain and use.
    /// </summary>
    [NotNull]
    public string LicenseId { get; private set; }

    /// <summary>
    /// Obtains the license, if applicable.
    /// </summary>
    [CanBeNull]
    public License License { get; private set; }

    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    /// <param name="secretBase">Base for the secret values. It must be unique for each product.</param>
    /// <param name="componentName">Component name. The name will be part of key/file name in the license store.</param>
    /// <param name="licenseId">Name of the license to obtain and use.</param>
    /// <param name="licensedEntityInformation">Information identifying the licensed entity.</param>
    public Licensing([NotNull] string secretBase, [NotNull] string componentName, [NotNull] string licenseId,
        [NotNull] LicensedEntityInformation licensedEntityInformation)
        : base(secretBase)
    {
        // Repeats the base check so that this constructor names the same parameter in its
        // exception.
        if (String.IsNullOrEmpty(secretBase))
            throw new ArgumentException(@"Secret base must be neither null nor empty.", "secretBase");
        if (String.IsNullOrEmpty(componentName))
            throw new ArgumentException(@"Licensing component name must be neither null nor empty.", "componentName");
        if (String.IsNullOrEmpty(licenseId))
            throw new ArgumentException(@"License ID must be neither null nor empty.", "licenseId");
        if (licensedEntityInformation == null)
            throw new ArgumentNullException("licensedEntityInformation");
        Contract.EndContractBlock();

        ComponentName = componentName;
        LicenseId = licenseId;
        LicensedEntityInformation = licensedEntityInformation;
    }

    /// <summary>
    /// Tries to activate the license.
    /// </summary>
    /// <returns>Returns whether the method was able to activate the license. Note that a False value does not necessarily mean
    /// that no license is available - it may mean that the license has expired, run-time limit has been reached, etc.</returns>
    [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
    public bool ActivateLicense()
    {
        // Activation is allowed only while no license is held; call PassivateLicense first to
        // activate again.
        Contract.Requires<InvalidOperationException>(((ILicensing) this).License == null);

        License licenseToActivate; //// Can be null
        // On failure the License property is left unchanged, which stays null given the
        // precondition.
        if (!InvokeLicense(LicenseId, LicensedEntityInformation, out licenseToActivate))
            return false;

        License = licenseToActivate;
        return true;
    }

    /// <summary>
    /// Determines whether the specified license is valid, obtaining the additional, specific information.
    /// </summary>
    /// <param name="license">Licens to check.</param>
    /// <param name="offendingDataField">Output. Name of the first license data field disproving the validity (such as "NotAfter");
    /// null (Nothing in Visual Basic) if the license is valid.</param>
    /// <returns>Returns True if the license is NOT valid, False if it is valid.</returns>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public bool IsInvalidLicense(
        [NotNull] License license, //// Must be non-null to be called at all
        [CanBeNull] out string offendingDataField)
    {
        if (license == null)
            throw new ArgumentNullException("license");
        Contract.EndContractBlock();

        // The field name comes from the license and is null when the license is valid; note that
        // the return value is inverted, with true meaning invalid.
        bool invalidLicense = license.IsInvalid(LicensedEntityInformation, out offendingDataField);

        return invalidLicense;
    }

    /// <summary>
    /// Passivates (revokes) the license.
    /// </summary>
    /// <example>
    /// <code>licensing.PassivateLicense();
    /// // here, licensing.License has been revoked, and was set to null (Nothing in Visual Basic)</code></example>
    public void PassivateLicense()
    {
        // Reads the property once, so the null check and the revoke act on the same reference.
        License license = License; //// Local copy for safety
        if (license == null)
            return;

        RevokeLicense(ref license);
        // RevokeLicense nulls only the local copy, so the property has to be cleared separately.
        License = null;
    }

    #region ILicensing Implementation

    /// <summary>
    /// Starts licensing.
    /// </summary>
    public void Start()
    {
        StartLicensing();
    }

    /// <summary>
    /// Stops licensing.
    /// </summary>
    public void Stop()
    {
        StopLicensing();
    }

    #endregion // ILicensing Implementation

}

}
