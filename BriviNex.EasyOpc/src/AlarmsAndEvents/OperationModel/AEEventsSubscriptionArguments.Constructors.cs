using System;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
    partial class AEEventsSubscriptionArguments
    {
        /// <summary>
        /// Holds an OPC server descriptor made from a machine name and server class, and event
        /// subscription parameters made from the notification rate, filter, returned attributes and
        /// active flag.
        /// </summary>
        /// <param name="machineName">Specifies the computer on which the OPC server is located.</param>
        /// <param name="serverClass">Specifies the class of the server.</param>
        /// <param name="notificationRate">Specifies the notification rate (in milliseconds).</param>
        /// <param name="state">Specifies the user-defined state.</param>
        /// <param name="filter">Specifies the event filter.</param>
        /// <param name="returnedAttributesByCategory">Specifies the attributes to be returned with the events, by event category.</param>
        /// <param name="active">Indicates whether the subscription should initially be active.</param>
        /// <param name="refreshWhenActive">Specifies the value of the RefreshWhenActive property.</param>
        public AEEventsSubscriptionArguments([NotNull] string machineName, [NotNull] string serverClass, int notificationRate,
            [CanBeNull] object state, [NotNull] AESubscriptionFilter filter, [NotNull] AEAttributeSetDictionary returnedAttributesByCategory,
            bool active, bool refreshWhenActive)
            : this(new ServerDescriptor(machineName, serverClass),
                new AESubscriptionParameters(active, notificationRate, filter, returnedAttributesByCategory), refreshWhenActive, state)
        {
        }

        /// <summary>
        /// As the overload with all subscription parameters, with an empty filter, no returned
        /// attributes, and an active subscription that refreshes when it becomes active.
        /// </summary>
        /// <param name="machineName">Specifies the computer on which the OPC server is located.</param>
        /// <param name="serverClass">Specifies the class of the server.</param>
        /// <param name="notificationRate">Specifies the notification rate (in milliseconds).</param>
        /// <param name="state">Specifies the user-defined state.</param>
        public AEEventsSubscriptionArguments([NotNull] string machineName, [NotNull] string serverClass, int notificationRate,
            [CanBeNull] object state)
            : this(machineName, serverClass, notificationRate, state, AESubscriptionFilter.Empty, AEAttributeSetDictionary.Empty, true)
        {
        }
    }

    partial class EasyAEEventsSubscriptionArguments
    {
        /// <summary>
        /// Copy constructor; the callback is copied too.
        /// </summary>
        /// <param name="eventsSubscriptionArguments">Specifies the events subscription arguments which to copy.</param>
        public EasyAEEventsSubscriptionArguments([NotNull] EasyAEEventsSubscriptionArguments eventsSubscriptionArguments)
            : this(eventsSubscriptionArguments, eventsSubscriptionArguments.Callback)
        {
            Contract.Requires<ArgumentNullException>(eventsSubscriptionArguments != null, nameof(eventsSubscriptionArguments));
        }

        /// <summary>
        /// Constructs an instance with specified machine name, server class, notification rate, callback, state, and all
        /// subscription parameters.
        /// </summary>
        /// <param name="machineName">Specifies the computer on which the OPC server is located.</param>
        /// <param name="serverClass">Specifies the class of the server.</param>
        /// <param name="notificationRate">Specifies the notification rate (in milliseconds).</param>
        /// <param name="callback">The callback.</param>
        /// <param name="state">Specifies the user-defined state.</param>
        /// <param name="filter">Specifies the event filter.</param>
        /// <param name="returnedAttributesByCategory">Specifies the attributes to be returned with the events, by event category.</param>
        /// <param name="active">Indicates whether the subscription should initially be active.</param>
        /// <param name="refreshWhenActive">Specifies the value of the RefreshWhenActive property.</param>
        public EasyAEEventsSubscriptionArguments([NotNull] string machineName, [NotNull] string serverClass, int notificationRate,
            [CanBeNull] EasyAENotificationEventHandler callback, [CanBeNull] object state, [NotNull] AESubscriptionFilter filter,
            [NotNull] AEAttributeSetDictionary returnedAttributesByCategory, bool active, bool refreshWhenActive)
            : this(new ServerDescriptor(machineName, serverClass),
                new AESubscriptionParameters(active, notificationRate, filter, returnedAttributesByCategory), refreshWhenActive,
                callback, state)
        {
        }
    }
}
