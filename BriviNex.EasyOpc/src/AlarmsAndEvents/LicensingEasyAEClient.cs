using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Licensing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.OperationModel;
using BriviNex.EasyOpc.Engine;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Wraps existing delegated client and performs licensing checks around every call.
    /// </summary>
    [ComVisible(false)]
    [Designable(false)]
    public class LicensingEasyAEClient : DelegatingEasyAEClient
    {
        #region Constants

        /// <summary>
        /// Error identifier to be used when exception needs to be delegated.
        /// </summary>
        private const int ErrorCode = (-1);

        /// <summary>
        /// This name selects which product option the shared licensing object checks and activates.
        /// </summary>
        private const string OptionName = "EasyAEClient";

        #endregion

        #region Static Fields

        /// <summary>
        /// Shared by every instance; created, started and activated once in the static constructor
        /// before any instance exists.
        /// </summary>
        [NotNull]
        private static readonly BriviNex.EasyOpc.Engine.EasyLicensing Licensing;

        #endregion

        /// <summary>
        /// Initializes static fields.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline",
            Justification = "We do not want to initialize inline.")]
        static LicensingEasyAEClient()
        {
            // The static constructor runs once per application domain, so all instances of this
            // class share one licensing object registered under the same option name.
            Licensing = new EasyLicensing(OptionName);

            // Register the licensing.
#pragma warning disable 618
            Licensing.Start();
#pragma warning restore 618

            // Cause "eval" activation, if applicable. (Does not verify success.)
            bool activationSuccessful = Licensing.ActivateLicense();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicensingEasyAEClient"/> class.
        /// </summary>
        /// <param name="baseClient">The instance of the base <see cref="IEasyAEClient"/>.</param>
        /// <param name="instance">The instance of which availability to check.</param>
        /// <param name="namedCaller">The named caller.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
            Justification = "BriviNex style")]
        public LicensingEasyAEClient([NotNull] IEasyAEClient baseClient, [NotNull] IEasyAEClient instance,
            [NotNull] INamedCaller namedCaller) : base(baseClient)
        {
            // The base client receives the calls, while the separate instance is what the licence
            // check is made against; both may be the same object.
            Contract.Requires<ArgumentNullException>(baseClient != null, nameof(baseClient));
            Contract.Requires<ArgumentNullException>(instance != null, nameof(instance));
            Contract.Requires<ArgumentNullException>(namedCaller != null, nameof(namedCaller));

            // Instance and caller name are fixed at construction and read on every licensed call
            // and every notification.
            Instance = instance;
            NamedCaller = namedCaller;
        }

        /// <summary>
        /// Invalidates the event args.
        /// </summary>
        /// <param name="eventArgs">The original event args.</param>
        /// <param name="exception">The exception.</param>
        [NotNull]
        private static EasyAENotificationEventArgs InvalidateEventArgs([NotNull] EasyAENotificationEventArgs eventArgs,
            [NotNull] Exception exception)
        {
            // Clone
            eventArgs = new EasyAENotificationEventArgs(eventArgs)

                // Replace with specified exception
                {Exception = exception, ErrorCode = ErrorCode, AcknowledgedChanged = false, ActiveChanged = false,
                 AttributeChanged = false, ChangeMask = 0, EnabledChanged = false, EventData = null,
                 MessageChanged = false, QualityChanged = false, Refresh = false, RefreshComplete = false,
                 SeverityChanged = false, SubconditionChanged = false};
            // The clone keeps the identity of the original notification (its arguments), while
            // every change flag, the change mask, the refresh markers and the event data are
            // cleared, so subscribers cannot mistake the error notification for a real event or
            // state change.
            return eventArgs;
        }

        #region Public Properties

        /// <summary>
        /// Gets the instance being checked for validity.
        /// </summary>
        [NotNull]
        public IEasyAEClient Instance { get; private set; }

        /// <summary>
        /// Provides dictionary of license data fields and their values.
        /// </summary>
        /// <returns>
        /// Dictionary of license data fields and their values.
        /// </returns>
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable", Justification = "Client is immutable.")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [Description("Provides dictionary of license data fields and their values.")]
        public StringObjectDictionary LicenseInfo
        {
            get
            {
                // Read from the shared licensing object, so every instance reports the same
                // licence data.
                var license = Licensing.License;
                return license.InfoDictionary;
            }
        }

        /// <summary>
        /// Supplies the caller name passed with each licence check.
        /// </summary>
        [NotNull]
        public INamedCaller NamedCaller { get; private set; }

        #endregion

        #region Overriden Methods

        /// <see cref="DelegatingEasyAEClient.GetConditionState(BriviNex.EasyOpc.ServerDescriptor,BriviNex.EasyOpc.AlarmsAndEvents.AENodeDescriptor,string,long[])" />
        public override AEConditionState GetConditionState(
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor sourceDescriptor,
            [NotNull] string conditionName, [NotNull] long[] attributes)
        {
            // Check preconditions
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, nameof(serverDescriptor));
            // Arguments are validated before the licence check, so a null argument is reported as
            // such even when the licence is invalid.
            Contract.Requires<ArgumentNullException>(sourceDescriptor != null, nameof(sourceDescriptor));
            Contract.Requires<ArgumentNullException>(conditionName != null, nameof(conditionName));
            Contract.Requires<ArgumentNullException>(attributes != null, nameof(attributes));

            // Checks that validity information can be provided and validates it
            Exception exception = Licensing.CheckLicenseValidity(Instance, NamedCaller.CallerName);
            // If invalid, delegates the specified exception.
            if (exception != null)
                throw OpcException.Create(ErrorCode, exception);

            // Call the base method
            AEConditionState result = base.GetConditionState(serverDescriptor, sourceDescriptor, conditionName,
                attributes);
            // Reached only when the licence check returned no exception.
            return result;
        }

        /// <see cref="DelegatingEasyAEClient.AcknowledgeCondition(BriviNex.EasyOpc.ServerDescriptor,BriviNex.EasyOpc.AlarmsAndEvents.AENodeDescriptor,string,System.DateTime,long,string,string)" />
        public override void AcknowledgeCondition([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor sourceDescriptor, [NotNull] string conditionName, DateTime activeTime,
            long cookie, [NotNull] string acknowledgerId, [NotNull] string comment)
        {
            // Check preconditions
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, nameof(serverDescriptor));
            // Arguments are validated before the licence check, so argument errors take precedence
            // over licence errors.
            Contract.Requires<ArgumentNullException>(sourceDescriptor != null, nameof(sourceDescriptor));
            Contract.Requires<ArgumentNullException>(conditionName != null, nameof(conditionName));
            // Acknowledgement requires the active time in UTC; a local or unspecified kind is
            // rejected before the licence is checked.
            Contract.Requires<ArgumentException>(activeTime.Kind == DateTimeKind.Utc,
                "The arguments activeTime must be in UTC.");
            Contract.Requires<ArgumentNullException>(acknowledgerId != null, nameof(acknowledgerId));
            Contract.Requires<ArgumentNullException>(comment != null, nameof(comment));

            // Checks that validity information can be provided and validates it
            Exception exception = Licensing.CheckLicenseValidity(Instance, NamedCaller.CallerName);
            // If invalid, delegates the specified exception.
            if (exception != null)
                throw OpcException.Create(ErrorCode, exception);

            // Call the base method
            base.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie,
                acknowledgerId, comment);
        }

        /// <see cref="DelegatingEasyAEClient.BrowseServers" />
        public override ServerElementCollection BrowseServers(string location)
        {
            // Check preconditions
            Contract.Requires<ArgumentNullException>(location != null, nameof(location));

            // Checks that validity information can be provided and validates it
            Exception exception = Licensing.CheckLicenseValidity(Instance, NamedCaller.CallerName);
            // If invalid, delegates the specified exception.
            if (exception != null)
                throw OpcException.Create(ErrorCode, exception);

            // Call the base method
            ServerElementCollection result = base.BrowseServers(location);
            // The licence is checked on every call rather than once, so a licence that becomes
            // invalid later stops further calls.
            return result;
        }

        /// <see cref="DelegatingEasyAEClient.BrowseNodes" />
        public override AENodeElementCollection BrowseNodes([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor parentNodeDescriptor, [NotNull] AEBrowseParameters browseParameters)
        {
            // Check preconditions
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, nameof(serverDescriptor));
            // Arguments are validated before the licence check, so argument errors take precedence
            // over licence errors.
            Contract.Requires<ArgumentNullException>(parentNodeDescriptor != null, nameof(parentNodeDescriptor));
            Contract.Requires<ArgumentNullException>(browseParameters != null, nameof(browseParameters));

            // Checks that validity information can be provided and validates it
            Exception exception = Licensing.CheckLicenseValidity(Instance, NamedCaller.CallerName);
            // If invalid, delegates the specified exception.
            if (exception != null)
                throw OpcException.Create(ErrorCode, exception);

            // Call the base method
            AENodeElementCollection result = base.BrowseNodes(serverDescriptor, parentNodeDescriptor,
                browseParameters);
            // Reached only when the licence check returned no exception.
            return result;
        }

        /// <see cref="DelegatingEasyAEClient.QueryEventCategories" />
        public override AECategoryElementCollection QueryEventCategories([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AEEventType eventTypes)
        {
            // Check preconditions
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, nameof(serverDescriptor));
            // Arguments are validated before the licence check, so argument errors take precedence
            // over licence errors.
            Contract.Requires<ArgumentNullException>(eventTypes != null, nameof(eventTypes));

            // Checks that validity information can be provided and validates it
            Exception exception = Licensing.CheckLicenseValidity(Instance, NamedCaller.CallerName);
            // If invalid, delegates the specified exception.
            if (exception != null)
                throw OpcException.Create(ErrorCode, exception);

            // Call the base method
            AECategoryElementCollection result = base.QueryEventCategories(serverDescriptor, eventTypes);
            // Reached only when the licence check returned no exception.
            return result;
        }

        /// <see cref="DelegatingEasyAEClient.QuerySourceConditions" />
        public override AEConditionElementCollection QuerySourceConditions([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor sourceNodeDescriptor)
        {
            // Check preconditions
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, nameof(serverDescriptor));
            Contract.Requires<ArgumentNullException>(sourceNodeDescriptor != null, nameof(sourceNodeDescriptor));
            // Beyond being non-null, the source node must carry a qualified name.
            Contract.Requires(
                (sourceNodeDescriptor == null) || (sourceNodeDescriptor.QualifiedName != null));

            // Checks that validity information can be provided and validates it
            Exception exception = Licensing.CheckLicenseValidity(Instance, NamedCaller.CallerName);
            // If invalid, delegates the specified exception.
            if (exception != null)
                throw OpcException.Create(ErrorCode, exception);

            // Call the base method
            AEConditionElementCollection result = base.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
            // Reached only when the licence check returned no exception.
            return result;
        }

        /// <see cref="DelegatingEasyAEClient.Undelegate(BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.EasyAENotificationEventArgs)" />
        protected override EasyAENotificationEventArgs Undelegate(EasyAENotificationEventArgs eventArgs)
        {
            // Check preconditions
            Contract.Requires<ArgumentNullException>(eventArgs != null, nameof(eventArgs));
            // A notification that carries a callback must also carry state; notifications without
            // a callback are not constrained here.
            Contract.Requires<ArgumentException>((eventArgs == null) || (eventArgs.Arguments.Callback == null) ||
                                                 (eventArgs.Arguments.State != null));

            // Call the base method
            eventArgs = base.Undelegate(eventArgs);

            // Check that validity information can be provided and validates it
            Exception exception = Licensing.CheckLicenseValidity(Instance, NamedCaller.CallerName);
            // If invalid, invalidate the event args.
            if (exception != null)
                eventArgs = InvalidateEventArgs(eventArgs, exception);

            // When the licence is valid the undelegated event args pass through unchanged; when
            // invalid, subscribers receive an error notification instead of an exception, because
            // this runs on the notification path where throwing would not reach the caller.
            return eventArgs;
        }

        #endregion
    }
}
