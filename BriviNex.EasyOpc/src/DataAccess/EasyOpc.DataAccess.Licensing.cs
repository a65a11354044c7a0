/*
 * Wraps another Data Access client and puts a license check in front of each read, write, property
 * read, browse and item-change notification. A single static EasyLicensing object is created,
 * started and asked to activate when the type is first used. Each instance then asks it, with its
 * Instance and caller name, whether the license is valid before handing the call to the base
 * class. When the check returns an exception, the bulk read and write methods return one failed
 * result per input element, the browse methods throw an OpcException, and change notifications are
 * swapped for copies that carry the exception and no value. When it returns null, calls pass
 * through unchanged.
 */
namespace BriviNex.EasyOpc.DataAccess
{
    #region Using directives

    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Collections.Specialized;
    using BriviNex.BaseLib.IO;
    using BriviNex.BaseLib.Licensing;
    using BriviNex.BaseLib.OperationModel;

    using BriviNex.BaseLibExtensions;
    using BriviNex.EasyOpc.DataAccess.AddressSpace;
    using BriviNex.EasyOpc.DataAccess.BrowsingExtensions;
    using BriviNex.EasyOpc.DataAccess.OperationModel;
    using BriviNex.EasyOpc.DataAccess.ReadingExtensions;
    using BriviNex.EasyOpc.DataAccess.WritingExtensions;
    using BriviNex.EasyOpc.Engine;
    using BriviNex.EasyOpc.OperationModel;

    #endregion


    /// <summary>
    /// Decorator over a base client: the base class receives the delegated calls, while Instance
    /// and NamedCaller only identify the caller to the license check.
    /// </summary>
    [Designable(false)]
    [ComVisible(false)]
    public class LicensingEasyDAClient : DelegatingEasyDAClient
    {
        #region Construction

        /// <summary>
        /// Error code attached to every failed result, every thrown OpcException and every
        /// invalidated notification when the license check fails.
        /// </summary>
        private const int ErrorCode = -1;

        // ReSharper disable once InconsistentNaming
        private const string OptionName = "EasyDAClient";

        /// <summary>
        /// Shared by all instances, so one license state governs every client of this type in the
        /// application domain.
        /// </summary>
        [NotNull]
        private static readonly EasyLicensing Licensing;

        /// <summary>
        /// Runs once before the type is first used, so Licensing exists before any instance calls
        /// CheckLicenseValidity. Start is called before ActivateLicense.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        static LicensingEasyDAClient()
        {
            Licensing = new EasyLicensing(OptionName);
            Licensing.Start();
            bool un = Licensing.ActivateLicense();
        }

        /// <summary>
        /// Creates and opens the client.
        /// </summary>
        /// <param name="baseClient">
        ///   Client being decorated.
        /// </param>
        /// <param name="instance">
        ///   Instance of the client.
        /// </param>
        /// <param name="namedCaller">
        ///   Provides caller name.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public LicensingEasyDAClient([NotNull] IEasyDAClient baseClient, [NotNull] IEasyDAClient instance, [NotNull] INamedCaller namedCaller)
            : base(baseClient)
        {
            // The base constructor has already received baseClient by this point, so a null
            // baseClient reaches it before this check runs.
            if (baseClient == null)
                throw new ArgumentNullException(nameof(baseClient));
            if (instance == null)
                throw new ArgumentNullException(nameof(instance));
            if (namedCaller == null)
                throw new ArgumentNullException(nameof(namedCaller));
            Contract.EndContractBlock();

            // Both values are passed to every CheckLicenseValidity call, so they must stay set for
            // the object's whole life.
            this.Instance = instance;
            this.NamedCaller = namedCaller;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Client identity reported to the license check. It is separate from the decorated client
        /// that actually performs the operations.
        /// </summary>
        [NotNull]
        public IEasyDAClient Instance { get; private set; }

        /// <summary>
        /// Provides dictionary of license data fields and their values.
        /// </summary>
        [NotNull]
        [Description("Provides dictionary of license data fields and their values.")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public StringObjectDictionary LicenseInfo
        {
            get
            {
                // Reads the shared static license, so every instance returns the same dictionary
                // whichever client it wraps.
                var license = Licensing.License;
                return license.InfoDictionary;
            }
        }

        [NotNull]
        public INamedCaller NamedCaller { get; private set; }

        #endregion

        #region Internal utilities

        /// <summary>
        /// Builds a new event-args object with the copy constructor and overrides three fields on
        /// it. Setting Vtq to null means subscribers see an error and no value.
        /// </summary>
        [NotNull]
        private static EasyDAItemChangedEventArgs InvalidateEventArgs([NotNull] EasyDAItemChangedEventArgs eventArgs,
            [NotNull] Exception exception)
        {
            // The parameter is reassigned to the copy; the object initializer sets fields only on
            // the new instance.
            eventArgs = new EasyDAItemChangedEventArgs(eventArgs)
            {
                Exception = exception,
                ErrorCode = ErrorCode,
                Vtq = null,
            };
            return eventArgs;
        }

        #endregion

        #region Overridable methods

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            if (argumentsArray == null)
                throw new ArgumentNullException(nameof(argumentsArray));
            // Callers must not pass null elements, because the failure branch reads State from
            // each element.
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");
            Contract.Ensures(Contract.Result<DAVtqResult[]>() != null);
            Contract.Ensures(Contract.ForAll(Contract.Result<DAVtqResult[]>(), result => result != null));

            // The check runs once per batch, not once per element. For example, with three
            // arguments and an invalid license, three DAVtqResults are built, each keeping its own
            // argument's State, all sharing one exception and code -1, and the base read is never
            // called. An empty array yields an empty result either way.
            Exception exception = Licensing.CheckLicenseValidity(this.Instance, this.NamedCaller.CallerName);
            // Building the results in input order keeps index i of the output matched to index i
            // of the input, which is what the Ensures clauses and callers rely on.
            DAVtqResult[] results = (exception != null)
                ? argumentsArray.Select(arguments => new DAVtqResult(arguments.State, exception, ErrorCode)).ToArray()
                : base.ReadMultipleItems(argumentsArray);
            return results;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override ValueResult[] ReadMultipleItemValues(DAReadItemArguments[] argumentsArray)
        {
            if (argumentsArray == null)
                throw new ArgumentNullException(nameof(argumentsArray));
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");
            Contract.Ensures(Contract.Result<ValueResult[]>() != null);
            Contract.Ensures(Contract.ForAll(Contract.Result<ValueResult[]>(), result => result != null));

            // Follows the ReadMultipleItems pattern but produces ValueResults, so a failed element
            // carries the exception where a value would be.
            Exception exception = Licensing.CheckLicenseValidity(this.Instance, this.NamedCaller.CallerName);
            ValueResult[] results = (exception != null)
                ? argumentsArray.Select(arguments => new ValueResult(arguments.State, exception, ErrorCode)).ToArray()
                : base.ReadMultipleItemValues(argumentsArray);
            return results;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            if (argumentsArray == null)
                throw new ArgumentNullException(nameof(argumentsArray));
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");
            Contract.Ensures(Contract.Result<ValueResult[]>() != null);
            Contract.Ensures(Contract.ForAll(Contract.Result<ValueResult[]>(), result => result != null));

            // Property reads are checked like item reads. An invalid license yields one failed
            // ValueResult per requested property, with its State kept.
            Exception exception = Licensing.CheckLicenseValidity(this.Instance, this.NamedCaller.CallerName);
            ValueResult[] results = (exception != null)
                ? argumentsArray.Select(arguments => new ValueResult(arguments.State, exception, ErrorCode)).ToArray()
                : base.GetMultiplePropertyValues(argumentsArray);
            return results;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            if (argumentsArray == null)
                throw new ArgumentNullException(nameof(argumentsArray));
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");
            Contract.Ensures(Contract.Result<OperationResult[]>() != null);
            Contract.Ensures(Contract.ForAll(Contract.Result<OperationResult[]>(), result => result != null));

            // When the check fails, nothing is forwarded, so no write reaches the server. Each
            // element still gets an OperationResult reporting the exception.
            Exception exception = Licensing.CheckLicenseValidity(this.Instance, this.NamedCaller.CallerName);
            OperationResult[] results = (exception != null)
                ? argumentsArray.Select(arguments => new OperationResult(arguments.State, exception, ErrorCode)).ToArray()
                : base.WriteMultipleItems(argumentsArray);
            return results;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            if (argumentsArray == null)
                throw new ArgumentNullException(nameof(argumentsArray));
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");
            Contract.Ensures(Contract.Result<OperationResult[]>() != null);
            Contract.Ensures(Contract.ForAll(Contract.Result<OperationResult[]>(), result => result != null));

            // Same gate as WriteMultipleItems for value-only writes. The base call happens only
            // when the check returns null.
            Exception exception = Licensing.CheckLicenseValidity(this.Instance, this.NamedCaller.CallerName);
            OperationResult[] results = (exception != null)
                ? argumentsArray.Select(arguments => new OperationResult(arguments.State, exception, ErrorCode)).ToArray()
                : base.WriteMultipleItemValues(argumentsArray);
            return results;
        }

        public override ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            if (location == null)
                throw new ArgumentNullException(nameof(location));
            Contract.Ensures(Contract.Result<ServerElementCollection>() != null);
            Contract.Ensures(Contract.ForAll(Contract.Result<ServerElementCollection>(), element => element != null));

            Exception exception = Licensing.CheckLicenseValidity(this.Instance, this.NamedCaller.CallerName);
            // A browse returns a single collection with no per-element result, so a failed check
            // is reported by throwing. It is not encoded in the return value.
            if (exception != null)
                throw OpcException.Create(ErrorCode, exception);

            var result = base.BrowseServers(location, technologies);
            return result;
        }

        public override DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
            DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            if (serverDescriptor == null)
                throw new ArgumentNullException(nameof(serverDescriptor));
            if (parentNodeDescriptor == null)
                throw new ArgumentNullException(nameof(parentNodeDescriptor));
            if (browseParameters == null)
                throw new ArgumentNullException(nameof(browseParameters));
            Contract.Ensures(Contract.Result<DANodeElementCollection>() != null);
            Contract.Ensures(Contract.ForAll(Contract.Result<DANodeElementCollection>(), element => element != null));

            // The arguments are validated before the license check, so a null argument raises
            // ArgumentNullException even when the license is invalid.
            Exception exception = Licensing.CheckLicenseValidity(this.Instance, this.NamedCaller.CallerName);
            if (exception != null)
                throw OpcException.Create(ErrorCode, exception);

            var result = base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
            return result;
        }

        public override string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            if (serverDescriptor == null)
                throw new ArgumentNullException(nameof(serverDescriptor));
            if (nodeDescriptor == null)
                throw new ArgumentNullException(nameof(nodeDescriptor));
            Contract.Ensures(Contract.Result<string[]>() != null);
            Contract.Ensures(Contract.ForAll(Contract.Result<string[]>(), element => element != null));

            // Same throw-on-failure gate as the other browse methods. The base browse runs only
            // after the check returns null.
            Exception exception = Licensing.CheckLicenseValidity(this.Instance, this.NamedCaller.CallerName);
            if (exception != null)
                throw OpcException.Create(ErrorCode, exception);

            var result = base.BrowseAccessPaths(serverDescriptor, nodeDescriptor);
            return result;
        }

        public override DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            if (serverDescriptor == null)
                throw new ArgumentNullException(nameof(serverDescriptor));
            if (nodeDescriptor == null)
                throw new ArgumentNullException(nameof(nodeDescriptor));
            Contract.Ensures(Contract.Result<DAPropertyElementCollection>() != null);
            Contract.Ensures(Contract.ForAll(Contract.Result<DAPropertyElementCollection>(), element => element != null));

            // Property browsing is gated like node browsing. Callers must handle OpcException
            // here, not inspect per-item results.
            Exception exception = Licensing.CheckLicenseValidity(this.Instance, this.NamedCaller.CallerName);
            if (exception != null)
                throw OpcException.Create(ErrorCode, exception);

            var result = base.BrowseProperties(serverDescriptor, nodeDescriptor);
            return result;
        }

        /// <summary>
        /// Called for each item-change notification that comes back from the decorated client, so
        /// the license is rechecked on every notification, not only when a subscription starts.
        /// </summary>
        protected override EasyDAItemChangedEventArgs Undelegate(EasyDAItemChangedEventArgs eventArgs)
        {
            if (eventArgs == null)
                throw new ArgumentNullException(nameof(eventArgs));
            // If a callback is set, State must be non-null.
            Contract.Requires<ArgumentException>((eventArgs == null) || (eventArgs.Arguments.Callback == null)
                || (eventArgs.Arguments.State != null));

            // The base translation runs first, so an invalidated notification keeps the arguments
            // and State the subscriber expects and only loses its value.
            eventArgs = base.Undelegate(eventArgs);

            Exception exception = Licensing.CheckLicenseValidity(this.Instance, this.NamedCaller.CallerName);
            // On an invalid license, the subscriber still receives a notification, carrying the
            // exception and code -1 in place of data.
            if (exception != null)
                eventArgs = InvalidateEventArgs(eventArgs, exception);

            return eventArgs;
        }

        #endregion
    }
}
