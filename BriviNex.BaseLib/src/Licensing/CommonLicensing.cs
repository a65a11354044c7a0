using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Text;

namespace BriviNex.BaseLib.Licensing
{

/// <summary>
/// Common component for component licensing.
/// </summary>
[ComVisible(false)]
[CLSCompliant(false)]
public abstract class CommonLicensing: Licensing
{
    /// <summary>
    /// Interval for checking the license validity.
    /// </summary>
    public const int CheckInterval = 10000;

    #region Implementation

    /// <summary>
    /// Delegate fields are kept out of serialization so that subscribers are not persisted with the
    /// instance.
    /// </summary>
    [NonSerialized]
    private EventHandler<ExceptionEventArgs> _invalidHandlers;

    [NonSerialized]
    private EventHandler _validHandlers;

    /// <summary>
    /// Holds the last validity result for one caller together with the tick at which it was
    /// computed, so that repeat checks within CheckInterval reuse it.
    /// </summary>
    private class CacheEntry
    {
        public CacheEntry(int lastCheckTick)
        {
            LastCheckTick = lastCheckTick;
        }

        public int LastCheckTick { get; set; }
        [CanBeNull]
        public LicenseException LicenseException { get; set; }
    }

    [NotNull]
    private readonly Dictionary<string, CacheEntry> _cache = new Dictionary<string, CacheEntry>();

    /// <summary>
    /// Calls with an empty caller name are cached here instead of under a dictionary key.
    /// </summary>
    [CanBeNull]
    private CacheEntry _noCallerCacheEntry;

    /// <summary>
    /// Serializes cache reads, validation and event raising; handlers therefore run while this lock
    /// is held.
    /// </summary>
    [NotNull]
    private readonly object _serialize = new object();

    [NotNull]
    private static LicenseException CreateLicenseException(
        [NotNull] object instance, [LocalizationRequired] [NotNull] string message)
    {
        return new LicenseException(instance.GetType(), instance, message);
    }

    #endregion // Implementation

    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    /// <param name="secretBase">Base for the secret values. It must be unique for each product.</param>
    /// <param name="componentName">Component name. The name will be part of key/file name in the license store.</param>
    /// <param name="licenseId">Name of the license to obtain and use.</param>
    /// <param name="licensedEntityInformation">Information identifying the licensed entity.</param>
    /// <param name="optionName">Name of the option being licensed; empty for no option check.</param>
    /// <param name="releaseDate">Release date of the product; the trial is counted from it.</param>
    /// <param name="trialValidity">Length of the trial period.</param>
    protected CommonLicensing([NotNull] string secretBase, [NotNull] string componentName, [NotNull] string licenseId,
        [NotNull] LicensedEntityInformation licensedEntityInformation, [NotNull] string optionName,
        DateTime releaseDate, TimeSpan trialValidity)
        : base(secretBase, componentName, licenseId, licensedEntityInformation)
    {
        if (optionName == null)
            throw new ArgumentNullException("optionName");
        Contract.EndContractBlock();

        OptionName = optionName;
        ReleaseDate = releaseDate;
        TrialValidity = trialValidity;
    }

    /// <summary>
    /// Obtains the name of the option being licensed.
    /// </summary>
    [NotNull]
    public string OptionName { get; private set; }

    /// <summary>
    /// Obtains the release (first general availability) date of the product.
    /// </summary>
    public DateTime ReleaseDate { get; private set; }

    /// <summary>
    /// Obtains the length of the trial period duration.
    /// </summary>
    public TimeSpan TrialValidity { get; private set; }

    /// <summary>
    /// Creates the trial license. Replaceable. User code should not call this method, it is intended for inheriting classes.
    /// </summary>
    /// <param name="builtInStore">Built-in license store to which we are creating the license. From this argument, the
    /// implementation can access the information identifying the licensed entity (unit, company, product).</param>
    /// <param name="degradeDate">Date after which the license becomes invalid.</param>
    /// <returns></returns>
    [NotNull]
    protected abstract License MakeTrialLicense([NotNull] LicenseStore builtInStore, long degradeDate);

    /// <summary>
    /// Checks whether the current license is valid.
    /// </summary>
    /// <param name="instance">Instance (user control or component), for which we are checking the license validity.</param>
    /// <returns>Returns null (Nothing in Visual Basic) if the license is valid, otherwise an exception
    /// explaining the reason why the license is not valid.</returns>
    [CanBeNull]
    public LicenseException CheckLicenseValidity([NotNull] object instance)
    {
        if (instance == null)
            throw new ArgumentNullException("instance");
        if (License == null)
            throw new InvalidOperationException();
        Contract.EndContractBlock();

        return CheckLicenseValidity(instance, "");
    }

    /// <summary>
    /// Checks whether the current license is valid.
    /// </summary>
    /// <param name="instance">Instance (user control or component), for which we are checking the license validity.</param>
    /// <param name="callerName">Name of the CLR type which instantiated the control being checked. May be an empty
    /// string if not known or irrelevant. It is case-sensitive, but the comparison is done case-insensitively.</param>
    /// <returns>Returns null (Nothing in Visual Basic) if the license is valid, otherwise an exception
    /// explaining the reason why the license is not valid.</returns>
    [CanBeNull]
    public LicenseException CheckLicenseValidity([NotNull] object instance, [NotNull] string callerName)
    {
        if (instance == null)
            throw new ArgumentNullException("instance");
        if (callerName == null)
            throw new ArgumentNullException("callerName");
        if (License == null)
            throw new InvalidOperationException();
        Contract.EndContractBlock();

        // The whole lookup, check and update runs under the lock, so concurrent callers never both
        // re-check the same entry.
        lock (_serialize)
        {
            bool callerNameEmpty = String.IsNullOrEmpty(callerName);
            // Environment.TickCount wraps about every 49.7 days; the interval test is left to
            // TimePlus.IsIntervalOver.
            int currentTick = Environment.TickCount;

            CacheEntry cacheEntry;
            if (callerNameEmpty)
                cacheEntry = _noCallerCacheEntry;
            else
                _cache.TryGetValue(callerName, out cacheEntry);

            LicenseException currentLicenseException = null; //// Suppress "Possible use of unassigned variable" warning

            if (cacheEntry != null)
            {
                int lastCheckTick = cacheEntry.LastCheckTick;
                currentLicenseException = cacheEntry.LicenseException;

                // With CheckInterval = 10000 ms, an entry checked at tick 5000 is reused until
                // roughly tick 15000.
                if (!TimePlus.IsIntervalOver(lastCheckTick, CheckInterval))
                    return currentLicenseException;
            }

            // Remember the "older" state
            bool oldIsValid = (currentLicenseException == null);

            // Really check the license validity
            License license = License;
            currentLicenseException = CheckLicenseValidity(license, instance, callerName);

            // Create a new cache entry or update an existing one
            if (cacheEntry == null)
            {
                cacheEntry = new CacheEntry(currentTick);
                if (callerNameEmpty)
                {
                    _noCallerCacheEntry = cacheEntry;
                }
                else
                {
                    _cache.AddNew(callerName, cacheEntry);
                }
            }
            // Both fields are refreshed on every real check, including for entries that were just
            // created with currentTick.
            cacheEntry.LicenseException = currentLicenseException;
            cacheEntry.LastCheckTick = currentTick;

            // ... and also fire event if the state has changed.
            bool currentIsValid = (currentLicenseException == null);
            // Events fire only when the state changes, not on every recheck.
            if (currentIsValid != oldIsValid)
            {
                if (currentIsValid)
                    OnValid();
                else
                    OnInvalid(new ExceptionEventArgs(currentLicenseException));
            }

            return currentLicenseException;
        }
    }

    /// <summary>
    /// Occurs when a method detects that the license is invalid.
    /// </summary>
    /// <remarks>When this event occurs, the validation of the license was forced and the actual state of
    /// the license is invalid. This can happen even before the target application gets to its main method
    /// (such as Main in Console application), in case the check is performed
    /// by a code run before entering the main method. Which means that it can occur even before your
    /// application gets a chance to add its own event handler. If you are interested in receiving
    /// detection of invalid license states, it is recommended to rather add your event handler
    /// on the top level.</remarks>
    public event EventHandler<ExceptionEventArgs> Invalid
    {
        // Lock-free add: the change is retried until no other thread has replaced the delegate
        // between the read and the swap.
        add
        {
            EventHandler<ExceptionEventArgs> current = _invalidHandlers;
            EventHandler<ExceptionEventArgs> previous;
            do
            {
                previous = current;
                var combined = (EventHandler<ExceptionEventArgs>)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref _invalidHandlers, combined, previous);
            } while (current != previous);
        }
        // Same compare-and-swap retry as add; removing a handler that was never added leaves the
        // delegate unchanged.
        remove
        {
            EventHandler<ExceptionEventArgs> current = _invalidHandlers;
            EventHandler<ExceptionEventArgs> previous;
            do
            {
                previous = current;
                var reduced = (EventHandler<ExceptionEventArgs>)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref _invalidHandlers, reduced, previous);
            } while (current != previous);
        }
    }

    /// <summary>
    /// Occurs when a method detects that the license is valid while it was previously invalid.
    /// </summary>
    public event EventHandler Valid
    {
        // Same lock-free pattern as Invalid.add.
        add
        {
            EventHandler current = _validHandlers;
            EventHandler previous;
            do
            {
                previous = current;
                var combined = (EventHandler)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref _validHandlers, combined, previous);
            } while (current != previous);
        }
        remove
        {
            EventHandler current = _validHandlers;
            EventHandler previous;
            do
            {
                previous = current;
                var reduced = (EventHandler)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref _validHandlers, reduced, previous);
            } while (current != previous);
        }
    }

    #region Protected Methods

    /// <summary>
    /// Defines the built-in license. Replaceable. User code should not call this method, it is intended for inheriting classes.
    /// </summary>
    /// <param name="builtInStore">Built-in license store.</param>
    [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    protected override void DefineBuiltInLicenses([NotNull] BuiltInStore builtInStore)
    {
        if (builtInStore == null)
            throw new ArgumentNullException("builtInStore");
        Contract.EndContractBlock();

        base.DefineBuiltInLicenses(builtInStore);

        // The trial ends TrialValidity after ReleaseDate; for example, a release on 1 Jan with 30
        // days gives 31 Jan, stored as a UTC file time.
        long degradeDate = (ReleaseDate + TrialValidity).ToFileTimeUtc();

        License license = MakeTrialLicense(builtInStore, degradeDate);

        // The result of PutLicense is not checked.
        bool gotSet = builtInStore.PutLicense(license);
    }

    /// <summary>
    /// Defines the license stores to use. Replaceable. User code should not call this method, it is intended for inheriting classes.
    /// </summary>
    /// <param name="licenseHandler">"The license handler to define the stores with.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void DefineLicenseStores([NotNull] LicenseHandler licenseHandler)
    {
        if (licenseHandler == null)
            throw new ArgumentNullException("licenseHandler");
        Contract.EndContractBlock();

        base.DefineLicenseStores(licenseHandler);

        // Add the registry store
        licenseHandler.AddLicenseStore(new RegistryStore(ComponentName));
    }

    /// <summary>
    /// Raises the <see cref="Invalid"/> event.
    /// </summary>
    /// <param name="eventArgs">An object that contains the event data.</param>
    protected virtual void OnInvalid([NotNull] ExceptionEventArgs eventArgs)
    {
        if (eventArgs == null)
            throw new ArgumentNullException("eventArgs");
        Contract.EndContractBlock();

        // The field is copied once so that a concurrent remove cannot null it between the check
        // and the invocation.
        EventHandler<ExceptionEventArgs> handler = _invalidHandlers;
        if (handler != null)
            handler(this, eventArgs);
    }

    /// <summary>
    /// Raises the <see cref="Valid"/> event.
    /// </summary>
    protected virtual void OnValid()
    {
        EventHandler handler = _validHandlers;
        if (handler != null)
            handler(this, EventArgs.Empty);
    }

    #endregion // Protected Methods

    #region Private Methods

    /// <summary>
    /// Checks whether the current license is valid.
    /// </summary>
    /// <param name="license">License to check.</param>
    /// <param name="instance">Instance (user control or component), for which we are checking the license validity.</param>
    /// <param name="caller">Name of the CLR type whch instantiated the control being checked. May be an empty
    /// string if not known or irrelevant. It is case-sensitive, each license name pattern is again compared
    /// case-sensitively if specified.</param>
    /// <returns>Returns null if the license is valid,
    /// otherwise an exception explaining the reason why the license is not valid.</returns>
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
    [CanBeNull]
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    private LicenseException CheckLicenseValidity(
        [NotNull] License license, [NotNull] object instance, [CanBeNull] string caller)
    {
        // A null caller is treated as an empty name when matching against caller patterns.
        var callerName = caller ?? "";
        // Restrictions are checked in this order, caller, platform, then option, before the
        // license's own data; the first failure decides the message.
        if (!ValidateCallerName(license, callerName))
            return CreateLicenseException(instance, Resource1.CommonLicensing_CallerNotAllowed);

        if (!ValidateCurrentPlatform(license))
            return CreateLicenseException(instance, Resource1.CommonLicensing_PlatformNotAllowed);

        if (!ValidateOptionName(license))
            return CreateLicenseException(instance, Resource1.CommonLicensing_OptionNotAllowed);

        string offendingDataField;
        bool invalidLicense = IsInvalidLicense(license, out offendingDataField);
        if (!invalidLicense)
            return null;

        // The field names map to specific messages; any other field gets the generic message.
        switch (offendingDataField)
        {
            case "DegradeDate":
                return CreateLicenseException(instance, Resource1.CommonLicensing_NotAllowedToRun);
            case "RunTimeLimit":
               return CreateLicenseException(instance, Resource1.CommonLicensing_RunTimeIsOverLimit);
            case "NotAfter":
                return CreateLicenseException(instance, Resource1.CommonLicensing_LicenseNoLongerValid);
            default:
                return CreateLicenseException(instance, Resource1.CommonLicensing_LicenseNotValid);
        }
    }

    /// <summary>
    /// Validates the caller name.
    /// </summary>
    /// <param name="license">License to validate.</param>
    /// <param name="callerName">Caller name.</param>
    /// <returns></returns>
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    private bool ValidateCallerName([NotNull] License license, [NotNull] string callerName)
    {
        string[] callerPatterns = license.GetMultiStringField("CallerRestrictions");

        bool allowed = TokenStrings.IsTokenAllowed(callerName, callerPatterns);

        return allowed;
    }

    /// <summary>
    /// Validates the current platform.
    /// </summary>
    /// <param name="license">License to validate.</param>
    /// <returns></returns>
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    private bool ValidateCurrentPlatform([NotNull] License license)
    {
        string[] platformPatterns = license.GetMultiStringField("PlatformRestrictions");

        // The platform token is always the literal "NET", matched against the license's platform
        // patterns.
        bool allowed = TokenStrings.IsTokenAllowed("NET", platformPatterns);

        return allowed;
    }

    /// <summary>
    /// Validates the option name, instance of this class must be set.
    /// </summary>
    /// <param name="license">License to validate.</param>
    /// <returns></returns>
    private bool ValidateOptionName([NotNull] License license)
    {
        // With no option name, option restrictions are skipped entirely.
        if (OptionName.IsEmpty())
            return true;

        string[] optionPatterns = license.GetMultiStringField("OptionRestrictions");

        bool allowed = TokenStrings.IsTokenAllowed(OptionName, optionPatterns);

        return allowed;
    }

    #endregion // Private Methods
}

}
