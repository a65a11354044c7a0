using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Provides an easy-to-use gateway to standard COM OPC Alarms&amp;Events servers locally or on remote machines.
    /// </summary>
    [ComVisible(false)]
    [Description("Allows simple access to OPC Alarms&Events servers.")]
    public interface IEasyAEClient
    {
        // --- Data ---

        /// <summary>
        /// Infrastructure. Gets the handle ranges allocated by this client.
        /// </summary>
        [NotNull]
        [Description("Infrastructure. Gets the handle ranges allocated by this client.")]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        IEnumerable<Range<int>> HandleRanges { get; }

        // --- Information ---

        /// <summary>
        /// Returns the OPC technologies supported by this component on this machine. It is <see cref="OpcTechnologies.AE" />
        /// if OPC Alarms&amp;Events (COM edition) is supported, otherwise <see cref="OpcTechnologies.None"/>.
        /// </summary>
        [Description("Gets the OPC technologies supported.")]
        OpcTechnologies SupportedTechnologies { get; }

        /// <summary>
        /// Returns the current state information for the condition instance corresponding to the source and condition name, passing in a server descriptor. Also allows to retrieve specified event attributes.
        /// </summary>
        /// <exception cref="ArgumentInvalidException">Particular argument is invalid.</exception>
        /// <exception cref="ArgumentNullException">Particular argument is null.</exception>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> object that identifies the server, as well as connection parameters, such as clsids (but does not specify which event categories to get notifications from).</param>
        /// <param name="sourceDescriptor">Event source name.</param>
        /// <param name="conditionName">The condition name.</param>
        /// <param name="attributes">The event attributes to be returned.</param>
        /// <returns>Condition state information.</returns>
        [Description("Returns the current state information for the condition instance corresponding to the source and condition name, passing in a server descriptor. Also allows to retrieve specified event attributes.")]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        AEConditionState GetConditionState(
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor sourceDescriptor, [NotNull] string conditionName,
            [NotNull] long[] attributes);

        /// <summary>
        /// Acknowledges a condition in the Event Server. Uses server descriptor for specifying the OPC server. Pass in acknowledger ID and comment.
        /// </summary>
        /// <exception cref="ArgumentInvalidException">Particular argument is invalid.</exception>
        /// <exception cref="ArgumentNullException">Particular argument is null.</exception>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> object that identifies the server, as well as connection parameters, such as clsid.</param>
        /// <param name="sourceDescriptor">Event source name.</param>
        /// <param name="conditionName">Condition name.</param>
        /// <param name="activeTime">Time of the most recent transition into active subcondition (UTC).</param>
        /// <param name="cookie">Server defined cookie associated with the event whose acknowledgment is required.</param>
        /// <param name="acknowledgerId">The ID of the client doing acknowledgement.</param>
        /// <param name="comment">Optional comment provided by the acknowledger.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [Description("Acknowledges a condition in the Event Server. Uses server descriptor for specifying the OPC server. Pass in acknowledger ID and comment.")]
        void AcknowledgeCondition(
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor sourceDescriptor, [NotNull] string conditionName,
            DateTime activeTime, long cookie, [NotNull] string acknowledgerId, [NotNull] string comment);

        // --- AddressSpace ---

        /// <summary>
        /// Browses the specified computer and returns information about OPC (Alarms and Events) servers found.
        /// </summary>
        /// <exception cref="ArgumentInvalidException">Particular argument is invalid.</exception>
        /// <exception cref="ArgumentNullException">Particular argument is null.</exception>
        /// <exception cref="OpcException">There was an exception from OPC code.</exception>
        /// <exception cref="ComponentException">There was an exception in the EasyOPC component. Inspect the InnerException property for details.</exception>
        /// <param name="location">Specifies the location (e.g. the server name) where the browsing of OPC (Alarms&amp;Events) Servers should be performed. Can be passed in using URL notation, in which case the protocol part must be the same as the protocol used to instantiate the client.</param>
        /// <returns>Information about OPC (Alarms and Events) servers found. The result never contains the element itself (i.e. the root branch origin).</returns>
        [NotNull]
        [Description("Browses the specified computer and returns information about OPC (Alarms and Events) servers found.")]
        ServerElementCollection BrowseServers([NotNull] string location);

        /// <summary>
        /// Browses the specified area (or root) in OPC server's process area space,
        /// and returns information about child nodes (areas or sources) found.
        /// </summary>
        /// <exception cref="ArgumentInvalidException">Particular argument is invalid.</exception>
        /// <exception cref="ArgumentNullException">Particular argument is null.</exception>
        /// <exception cref="OpcException">There was an exception from OPC code.</exception>
        /// <exception cref="ComponentException">There was an exception in the EasyOPC component. Inspect the InnerException property for details.</exception>
        /// <param name="parentNodeDescriptor">The parent node. Pass in <see cref="AENodeDescriptor.CreateForRoot"/> or <see cref="AENodeDescriptor.Empty"/>
        ///    to specify the root area. For specifying the names, these must be qualified names.</param>
        /// <param name="serverDescriptor">Identifies the server, as well as connection parameters, such as clsid.</param>
        /// <param name="browseParameters">Browse parameters object.</param>
        /// <returns>Information about areas or sources found. The result never contains the parent node itself.</returns>
        [NotNull]
        [Description("Browses the specified area (or root) in OPC server's process area space, and returns information about child nodes (areas or sources) found.")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        AENodeElementCollection BrowseNodes([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor parentNodeDescriptor, [NotNull] AEBrowseParameters browseParameters);

        /// <summary>
        /// Finds out events categories supported by the server. Server descriptor is used for specifying the OPC server. Queries event categories for given event types.
        /// </summary>
        /// <exception cref="ArgumentInvalidException">Particular argument is invalid.</exception>
        /// <exception cref="ArgumentNullException">Particular argument is null.</exception>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> object that identifies the server, as well as connection parameters, such as clsids (but does not specify which event categories to get notifications from).</param>
        /// <param name="eventTypes">Event types which the server is capable to produce.</param>
        /// <returns>Event categories information.</returns>
        [NotNull]
        [Description("Finds out events categories supported by the server. Server descriptor is used for specifying the OPC server. Queries event categories for given event types.")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        AECategoryElementCollection QueryEventCategories([NotNull] ServerDescriptor serverDescriptor, [NotNull] AEEventType eventTypes);

        /// <summary>
        /// Finds out event conditions associated with the specified source name. Uses server descriptor for specifying the OPC server.
        /// </summary>
        /// <exception cref="ArgumentInvalidException">Particular argument is invalid.</exception>
        /// <exception cref="ArgumentNullException">Particular argument is null.</exception>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> object that identifies the server, as well as connection parameters, such as clsids.</param>
        /// <param name="sourceNodeDescriptor">Event source name.</param>
        /// <returns>Event conditions information.</returns>
        [NotNull]
        [Description("Finds out event conditions associated with the specified source name. Uses server descriptor for specifying the OPC server.")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        AEConditionElementCollection QuerySourceConditions(
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor sourceNodeDescriptor);

        // --- Notifications ---

        /// <summary>
        /// Subscribe to OPC events. Specify server descriptor and subscription parameters objects, "refresh when active" flag, and a callback method.
        /// </summary>
        /// <exception cref="ArgumentInvalidException">Particular argument is invalid.</exception>
        /// <exception cref="ArgumentNullException">Particular argument is null.</exception>
        /// <seealso cref="Notification"/>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> object that identifies the server, as well as connection parameters, such as clsids.</param>
        /// <param name="subscriptionParameters">The parameters of subscription.</param>
        /// <param name="refreshWhenActive">Indicates if this subscription is of the refresh-when-active type rather than standard. If you pass in true, on the time of the call to this function, a refresh for all active conditions which are on the subscriber queue is performed.</param>
        /// <param name="callback">A delegate to call on OPC event notification. If you pass null, you will still be able to listen to the <see cref="Notification"/> event on the IEasyAEClient instance. Pass null in for JScript, VBScript, or VBA clients.</param>
        /// <param name="state">Any opaque object that will be passed to the callback method. Pass null if you don't need it or if you are writing a script client.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [Description("Subscribe to OPC events. Specify server descriptor and subscription parameters objects, \"refresh when active\" flag, and a callback method.")]
        int SubscribeEvents(
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AESubscriptionParameters subscriptionParameters, bool refreshWhenActive,
            [CanBeNull] EasyAENotificationEventHandler callback, [CanBeNull] object state);

        /// <summary>
        /// Changes parameters of an event subscription. Specify new notification rate, subscription filter object, and an "active" flag.
        /// </summary>
        /// <exception cref="ArgumentInvalidException">Particular argument is invalid.</exception>
        /// <exception cref="ArgumentNullException">Particular argument is null.</exception>
        /// <exception cref="EasyAEClientException">The requested parameters are invalid. Inspect the InnerException property for details.</exception>
        /// <param name="handle">The handle of the subscription.</param>
        /// <param name="notificationRate">The new notification rate.</param>
        /// <param name="filter">The subscription filter to select events.</param>
        /// <param name="active">Indicates whether an event subscription is to be activated (true) or deactivated (false).</param>
        [Description("Changes parameters of an event subscription. Specify new notification rate, subscription filter object, and an \"active\" flag.")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        void ChangeEventSubscription(int handle, int notificationRate,
            [NotNull] AESubscriptionFilter filter, bool active);

        /// <summary>
        /// Force a refresh for all active conditions and inactive, unacknowledged conditions whose event notifications match the filter of the event subscription.
        /// </summary>
        /// <exception cref="ArgumentInvalidException">Particular argument is invalid.</exception>
        /// <exception cref="ArgumentNullException">Particular argument is null.</exception>
        /// <exception cref="EasyAEClientException">The requested parameters are invalid. Inspect the InnerException property for details.</exception>
        /// <param name="handle">The handle of the OPC subscription to refresh.</param>
        [Description("Force a refresh for all active conditions and inactive, unacknowledged conditions whose event notifications match the filter of the event subscription.")]
        void RefreshEventSubscription(int handle);

        /// <summary>
        /// Unsubscribe from particular OPC event notifications.
        /// </summary>
        /// <param name="handle">Subscription handle as returned from SubscribeEvents().</param>
        [Description("Unsubscribe from particular OPC event notifications.")]
        void UnsubscribeEvents(int handle);

        /// <summary>
        /// Unsubscribe from changes to all OPC events.
        /// </summary>
        [Description("Unsubscribe from changes to all OPC events.")]
        void UnsubscribeAllEvents();

        /// <summary>
        /// Raised for every OPC event subscribed to by the SubscribeEvents method. This method can be called whether this is
        /// a refresh or standard event notification.
        /// </summary>
        /// <seealso cref="SubscribeEvents"/>
        [Description("Raised for every OPC event subscribed to by the SubscribeEvents method. This method can be called whether this is a refresh or standard event notification.")]
        [SuppressMessage("Microsoft.Security", "CA2109:ReviewVisibleEventHandlers")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeEvents")]
        event EasyAENotificationEventHandler Notification;
    }
}
