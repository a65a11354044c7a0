using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.InternalHelpers;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
	/// <summary>
	/// Provides a client that only delegates all method calls to a base client. Can be used as a base class.
	/// </summary>
	[ComVisible(false)]
	[Designable]
	[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
	public class DelegatingEasyAEClient : IDisposable, IEasyAEClient
	{
		#region Private Types
		/// <summary>
		/// Holds the caller's own state and callback while a subscription runs through the base
		/// client. It travels as the State of the arguments given to the base client, so both
		/// values can be taken back out when a notification returns.
		/// </summary>
		private class DelegationRecord
		{
			public DelegationRecord([CanBeNull] object state, [NotNull] EasyAENotificationEventHandler callback)
			{
				State = state;
				Callback = callback;
			}

			[NotNull]
			public EasyAENotificationEventHandler Callback { get; private set; }
			[CanBeNull]
			public object State { get; private set; }
		}
		#endregion

		#region Event Handling Public Events
		/// <summary>
		///   Raised for every OPC event subscribed to by the <see cref = "SubscribeEvents" /> method.
		///   This method can be called whether this is a refresh or standard event notification.
		/// </summary>
		[Description("Raised for every OPC event subscribed to by the SubscribeEvents method. This method can be called whether this is a refresh or standard event notification.")]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeEvents")]
		[field: NonSerialized]
		public event EasyAENotificationEventHandler Notification;
		#endregion

		#region Private Fields
		/// <summary>
		/// Never null after construction, because the setter rejects null and the constructor
		/// always assigns it.
		/// </summary>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private IEasyAEClient _baseClient;

		/// <summary>
		/// Guards Dispose(bool) so the base client is disposed at most once, even if Dispose is
		/// called repeatedly.
		/// </summary>
		private bool _disposed;
		#endregion

		#region Destructor
		/// <summary>
		/// Object destructor.
		/// </summary>
		~DelegatingEasyAEClient()
		{
			// Passes false so the finalizer never reaches into the base client, which is another
			// managed object.
			this.Dispose(false);
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Creates a delegating EasyAEClient.
		/// </summary>
		/// <param name="baseClient">Base client to which the functionality is delegated.</param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public DelegatingEasyAEClient([NotNull] IEasyAEClient baseClient)
		{
			Contract.Requires<ArgumentNullException>(baseClient != null);
			// Assigning through the property rather than the field also hooks
			// BaseClientOnNotification to the base client's Notification event.
			BaseClient = baseClient;
		}
		#endregion

		#region Public Properties
		/// <summary>
		///   Base client to which the functionality is delegated.
		/// </summary>
		[Description("Base client to which the functionality is delegated.")]
		[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public IEasyAEClient BaseClient
		{
			get { return _baseClient; }
			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			set
			{
				Contract.Requires<ArgumentNullException>(value != null);

				// Do not take any action if assigning reference to itself.
				if (value == _baseClient)
					return;

				// Unregister event handlers in case a client is registered.
				if (HasBaseClient())
					_baseClient.Notification -= this.BaseClientOnNotification;

				// We don't call Dispose on _baseClient here.

				// Assign
				_baseClient = value;

				// Register notification handlers.
				_baseClient.Notification += this.BaseClientOnNotification;
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Establishes the standard .NET IDisposable pattern.
		/// </summary>
		/// <remarks>
		/// After calling this method, the dispose method of the underlying <see cref="BaseClient"/>
		/// is called.
		/// </remarks>
		public void Dispose()
		{
			this.Dispose(true);
			// Cleanup has run already, so the finalizer would only repeat a no-op call.
			GC.SuppressFinalize(this);
		}
		#endregion

		#region IEasyAEClient Public Properties
		/// <summary>
		/// Infrastructure. Gets the handle ranges allocated by this client.
		/// </summary>
		/// <value>
		/// Handle ranges allocated by this client.
		/// </value>
		/// <remarks>
		/// This client performs no handle allocation.
		/// </remarks>
		[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		[Description("Infrastructure. Gets the handle ranges allocated by this client.")]
		public virtual System.Collections.Generic.IEnumerable<BaseLib.Range<int>> HandleRanges
		{
			get
			{
				// This wrapper allocates no handles of its own, so the base client's ranges are
				// the only ones in use.
				return BaseClient.HandleRanges;
			}
		}

		/// <summary>
		/// Gets the OPC technologies supported.
		/// </summary>
		/// <value>
		/// <see cref="OpcTechnologies"/> supported.
		/// </value>
		[Description("Gets the OPC technologies supported.")]
		[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
		public virtual OpcTechnologies SupportedTechnologies
		{
			get
			{
				return BaseClient.SupportedTechnologies;
			}
		}
		#endregion

		#region IEasyAEClient Public Methods
		/// <summary>
		/// Retrieves the current state of a specified condition.
		/// </summary>
		/// <param name="serverDescriptor">
		/// Specifies the <see cref="ServerDescriptor"/>, which contains all information about OPC server and the
		/// OPC client through which the event server is accessed.
		/// </param>
		/// <param name="sourceDescriptor">
		/// The description of the condition's source. Can specify
		/// <see cref="AddressSpace.AENodeDescriptor.Blank"/>.
		/// </param>
		/// <param name="conditionName">
		/// The name of the condition for which to retrieve state, as returned by
		/// the <see cref="AddressSpace.AEConditionElement.Name"/> property or
		/// the <see cref="EasyAEClient.QuerySourceConditions"/> method.
		/// </param>
		/// <param name="attributes">
		/// Array of the standard event attributes for which to retrieve
		/// values. The standard attributes are defined by flags in the <see cref="AEAttributeIds"/> enumeration.
		/// </param>
		/// <returns>
		/// The retrieved data. For the teminology on conditions, see the
		/// <see cref="AEConditionState"/> class.
		/// </returns>
		public virtual AEConditionState GetConditionState(ServerDescriptor serverDescriptor,
			AENodeDescriptor sourceDescriptor, string conditionName, long[] attributes)
		{
			// Contract
			Contract.Requires<ArgumentNullException>(serverDescriptor != null);
			Contract.Requires<ArgumentNullException>(sourceDescriptor != null);
			Contract.Requires<ArgumentNullException>(conditionName != null);
			Contract.Requires<ArgumentNullException>(attributes != null);

			// The arguments are checked here, so bad input is rejected by this wrapper before the
			// base client is called.
			AEConditionState value = BaseClient.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
			return value;
		}

		/// <summary>
		/// Attempts to acknowledge an alarm.
		/// </summary>
		/// <param name="serverDescriptor">
		/// Specifies the <see cref="ServerDescriptor"/>, which contains all information about OPC server and the
		/// OPC client through which the event server is accessed.
		/// </param>
		/// <param name="sourceDescriptor">
		/// The description of the condition's source. Can specify
		/// <see cref="AddressSpace.AENodeDescriptor.Blank"/>.
		/// </param>
		/// <param name="conditionName">
		/// The name of the condition for which to acknowledge, as returned by
		/// the <see cref="AddressSpace.AEConditionElement.Name"/> property or
		/// the <see cref="EasyAEClient.QuerySourceConditions"/> method.
		/// </param>
		/// <param name="activeTime">
		/// The time that the condition became active. This is used to identify
		/// the correct condition, since the same condition may be activated
		/// several times. The parameter must contain a UTC time.
		/// </param>
		/// <param name="cookie">
		/// The cookie that identifies the event. This can be obtained from the
		/// refresh callback after a refresh is requested or from the event notification callback.
		/// </param>
		/// <param name="acknowledgerId">
		/// Identifier that identifies the person or other entity acknowledging
		/// the event, passed by the client to the server.
		/// </param>
		/// <param name="comment">
		/// Additional description.
		/// </param>
		/// <remarks>
		/// The <paramref name="cookie"/> argument can be easily obtained from the <see cref="EasyAENotificationEventArgs"/>
		/// argument of the event handler.
		/// </remarks>
		public virtual void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
			string conditionName, DateTime activeTime, long cookie, string acknowledgerId, string comment)
		{
			// Contracts
			Contract.Requires<ArgumentNullException>(serverDescriptor != null);
			Contract.Requires<ArgumentNullException>(sourceDescriptor != null);
			Contract.Requires<ArgumentNullException>(conditionName != null);
			// The Kind must be Utc. A Local or Unspecified DateTime is rejected even when its
			// ticks happen to hold UTC time.
			Contract.Requires<ArgumentException>(activeTime.Kind == DateTimeKind.Utc, "The arguments activeTime must be in UTC.");
			Contract.Requires<ArgumentNullException>(acknowledgerId != null);
			Contract.Requires<ArgumentNullException>(comment != null);

			BaseClient.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie, acknowledgerId,
				comment);
		}

		/// <summary>
		/// Returns a collection of servers implementing a specified specification and implemented on a specified computer.
		/// </summary>
		/// <param name="location">
		/// Specifies computer to browse. If <b>null</b>, the local computer is browsed.
		/// </param>
		/// <remarks>
		/// This method blocks the current thread until the operation is complete. As the operation
		/// may take a significant time to complete, this method may be considered time-consuming.
		/// </remarks>
		public virtual ServerElementCollection BrowseServers(string location)
		{
			// Contract
			Contract.Requires<ArgumentNullException>(location != null);

			ServerElementCollection value = BaseClient.BrowseServers(location);
			return value;
		}

		/// <summary>
		/// Browses nodes in server's address space.
		/// </summary>
		/// <param name="serverDescriptor">
		/// Specifies the <see cref="ServerDescriptor"/>, which contains all information about OPC server and the
		/// OPC client through which the event server is accessed.
		/// </param>
		/// <param name="parentNodeDescriptor">
		/// The <see cref="AddressSpace.AENodeDescriptor"/> for the parent node where the browsing should start.
		/// Use <see cref="AENodeDescriptor.RootForBrowse"/> to specify the root.
		/// </param>
		/// <param name="browseParameters">
		/// The <see cref="AEBrowseParameters"/> that specify the parameters for browsing.
		/// </param>
		/// <remarks>
		///	The <paramref name="parentNodeDescriptor"/> argument typically specifies a node previously returned from an
		/// earlier call of this method.
		///	</remarks>
		public virtual AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
			AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
		{
			// Contracts
			Contract.Requires<ArgumentNullException>(serverDescriptor != null);
			Contract.Requires<ArgumentNullException>(parentNodeDescriptor != null);
			Contract.Requires<ArgumentNullException>(browseParameters != null);

			AENodeElementCollection value = BaseClient.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
			return value;
		}

		/// <summary>
		/// Returns event categories supported by the server.
		/// </summary>
		/// <param name="serverDescriptor">
		/// Specifies the <see cref="ServerDescriptor"/>, which contains all information about OPC server and the
		/// OPC client through which the event server is accessed.
		/// </param>
		/// <param name="eventTypes">
		/// The <see cref="AEEventType"/> value that identifies the types of events to be returned. Multiple types may be
		/// selected by bitwise combination of flags.
		/// </param>
		/// <returns>
		/// Collection of event categories that meet the selection criteria.
		/// </returns>
		public virtual AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor, AEEventType eventTypes)
		{
			// Contracts
			Contract.Requires<ArgumentNullException>(serverDescriptor != null);
			Contract.Requires<ArgumentNullException>(eventTypes != null);

			AECategoryElementCollection value = BaseClient.QueryEventCategories(serverDescriptor, eventTypes);
			return value;
		}

		/// <summary>
		/// Returns the conditions that are associated with a specific source.
		/// </summary>
		/// <param name="serverDescriptor">
		/// Specifies the <see cref="ServerDescriptor"/>, which contains all information about OPC server and the
		/// OPC client through which the event server is accessed.
		/// </param>
		/// <param name="sourceNodeDescriptor">
		/// The source node descriptor for which to return the condition names. Can be <see cref="AENodeDescriptor.Blank"/>.
		/// </param>
		/// <returns>
		/// The collection of condition names for the specified source. The names can be used in e.g. the
		/// <see cref="AcknowledgeCondition"/> method.
		/// </returns>
		public virtual AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor,
			AENodeDescriptor sourceNodeDescriptor)
		{
			// Contracts
			Contract.Requires<ArgumentNullException>(serverDescriptor != null);
			Contract.Requires<ArgumentNullException>(sourceNodeDescriptor != null);
			// The descriptor must also carry a non-null QualifiedName, not just be non-null
			// itself.
			Contract.Requires(sourceNodeDescriptor == null || sourceNodeDescriptor.QualifiedName != null);

			AEConditionElementCollection value = BaseClient.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
			return value;
		}

		/// <summary>
		/// Subscribes to OPC events.
		/// </summary>
		/// <param name="serverDescriptor">
		/// Specifies the <see cref="ServerDescriptor"/>, which contains all information about OPC server and the
		/// OPC client through which the event server is accessed.
		/// </param>
		/// <param name="subscriptionParameters">
		/// Specifies additional parameters for the subscription: <see cref="AESubscriptionParameters"/>
		/// </param>
		/// <param name="refreshWhenActive">
		/// Indicates whether an event server should refresh its subscribed data.
		///	Set it to <b>true</b> to request the server to refresh the subscribed events.
		/// </param>
		/// <param name="callback">
		/// Specifies a callback routine to asynchronously receive information on the event server data.
		/// </param>
		/// <returns>
		/// Handle assigned by the client.
		/// </returns>
		/// <remarks>
		///	Once this subscription is established, the <see cref="Notification"/> event will be raised whenever an event
		/// occurs on the server. For an example, see <see cref="ChangeEventSubscription"/>.
		///	</remarks>
		public virtual int SubscribeEvents(ServerDescriptor serverDescriptor, AESubscriptionParameters subscriptionParameters,
			bool refreshWhenActive, EasyAENotificationEventHandler callback, object state)
		{
			// Contract
			Contract.Requires<ArgumentNullException>(serverDescriptor != null);
			Contract.Requires<ArgumentNullException>(subscriptionParameters != null);

			// The base client only ever sees the rewired arguments. The handle it returns is
			// passed back unchanged and is the one Change, Refresh and Unsubscribe later forward
			// to the base client.
			int value = BaseClient.SubscribeEvents(this.Delegate(new EasyAEEventsSubscriptionArguments(serverDescriptor,
				subscriptionParameters, refreshWhenActive, callback, state)));
			return value;
		}

		/// <summary>
		/// Changes the parameters of an active event subscription.
		/// </summary>
		/// <param name="handle">
		/// Handle of a previously established subscription, as returned by a <see cref="SubscribeEvents"/>
		/// method call.
		/// </param>
		/// <param name="notificationRate">
		/// Duration in milliseconds of the interval during which the subscription is suspended
		/// between transmitting information to the client. May be <see cref="NotificationRateConstants.Change">NotificationRateConstants.Change</see>,
		/// meaning between changes.
		/// </param>
		/// <param name="filter">
		/// Filter describing the event notifications. Can be <see cref="AESubscriptionFilter.Blank">AESubscriptionFilter.Blank</see>
		/// to receive all event notifications.
		///	</param>
		/// <param name="active">
		/// If <b>true</b>, the subscription will be active; otherwise, it will be inactive.
		/// </param>
		/// <remarks>
		///	<para>Sample code snippet that shows how to use the <strong>SubscribeEvents</strong>,
		///	<strong>UnsubscribeAllEvents</strong> and <strong>ChangeEventSubscription</strong> methods. The code uses the
		///	<see cref="Notification">Notification</see> event:</para>
		///
		///
		///	<para>The event handler could look something like this:</para>
		///
		///	<code>private void TestNotification(object sender, EasyAENotificationEventArgs e)
		/// {
		///    // Examine the AETime structure as an example of a look at the eventNotification contents
		/// 	AETime t = e.EventNotification.Time;
		/// 	DateTime dt = t.FileTime.ToLocalTime();
		/// 	System.Diagnostics.Debug.WriteLine(String.Format("Event notification: {0}.{1} {2}",
		///                                                   dt.ToLongTimeString(), t.MilliSeconds,
		///                                                   LabeledValue.Annotate(e.Arguments.State)));
		/// }</code>
		///	</remarks>
		public virtual void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter, bool active)
		{
			// Contracts
			Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidNotificationRate(notificationRate));
			Contract.Requires<ArgumentNullException>(filter != null);

			BaseClient.ChangeEventSubscription(handle, notificationRate, filter, active);
		}

		/// <summary>
		/// Requests a refresh of events on the server.
		/// </summary>
		/// <param name="handle">
		/// Handle to event subscription, as returned from the <see cref="SubscribeEvents"/> method.
		/// </param>
		/// <remarks>
		/// The result of this operation is asynchronous. Upon completion or failure the server calls the callback event handler.
		/// </remarks>
		public virtual void RefreshEventSubscription(int handle)
		{
			// Handles are the base client's own, so they are forwarded without translation.
			BaseClient.RefreshEventSubscription(handle);
		}

		/// <summary>
		/// Unsubscribes from an OPC events subscription.
		/// </summary>
		/// <param name="handle">
		/// Handle of a previously established subscription, as returned by a <see cref="SubscribeEvents"/>
		/// method call.
		/// </param>
		/// <remarks>
		///	<para>Please note that the handle values are preserved between the calls; they may form a mostly contiguous
		/// sequence because of re-use of handle values released by <see cref="UnsubscribeEvents"/> call, so the
		/// ranges you specify in <see cref="UnsubscribeAllEvents"/> call include future subscriptions as well. To be able to
		/// selectively leave subscriptions established, use <see cref="EasyAEClient">EasyAEClient</see>
		/// class instead and specify some value in the <see cref="EasyAEClient.ClientHandle">ClientHandle</see>
		/// property. Then you can unsubscribe based on the property value - see the documentation topic for the
		/// <see cref="EasyAEClient.ClientHandle">EasyAEClient.ClientHandle</see>
		/// property for code snippets.</para>
		///
		/// <para>Sample code snippet that shows how to use the <strong>SubscribeEvents</strong>,
		///	<strong>UnsubscribeAllEvents</strong> and <strong>ChangeEventSubscription</strong> methods. The code uses the
		///	<see cref="Notification">Notification</see> event:</para>
		///
		///
		///	<para>The event handler could look something like this:</para>
		///
		///	<code>private void TestNotification(object sender, EasyAENotificationEventArgs e)
		/// {
		///    // Examine the AETime structure as an example of a look at the EventNotification contents
		/// 	AETime t = e.EventNotification.Time;
		/// 	System.Diagnostics.Debug.WriteLine(String.Format("Event notification: {0}.{1} {2}",
		///                                                   t.FileTimeLocalString, t.MilliSeconds,
		///                                                   LabeledValue.Annotate(e.Arguments.State)));
		/// }</code>
		///	</remarks>
		public virtual void UnsubscribeEvents(int handle)
		{
			BaseClient.UnsubscribeEvents(handle);
		}

		/// <summary>
		/// Unsubscribes from all OPC events subscribed with this client.
		/// </summary>
		/// <remarks>
		/// <para>Please note that the handle values are preserved between the calls; they may form a mostly contiguous
		/// sequence because of re-use of handle values released by <see cref="UnsubscribeEvents"/> call, so the
		/// ranges you specify in UnsubscribeAllEvents call include future subscriptions as well. To be able to
		/// selectively leave subscriptions established, use <see cref="EasyAEClient"/>
		/// class instead and specify some value in the <see cref="EasyAEClient.ClientHandle"/>
		/// property. Then you can unsubscribe based on the property value - see the documentation topic for the
		/// <see cref="EasyAEClient.ClientHandle">EasyAEClient.ClientHandle</see>
		/// property for code snippets</para>
		///
		/// <para>Sample code snippet that shows how to use the <strong>SubscribeEvents</strong>,
		///	<strong>UnsubscribeAllEvents</strong> and <strong>ChangeEventSubscription</strong> methods. The code uses the
		///	<see cref="Notification">Notification</see> event:</para>
		///
		///
		///	<para>The event handler could look something like this:</para>
		///
		///	<code>private void TestNotification(object sender, EasyAENotificationEventArgs e)
		/// {
		///    // Examine the AETime structure as an example of a look at the EventNotification contents
		/// 	AETime t = e.EventNotification.Time;
		/// 	System.Diagnostics.Debug.WriteLine(String.Format("Event notification: {0}.{1} {2}",
		///                                                   t.FileTimeLocalString, t.MilliSeconds,
		///                                                   LabeledValue.Annotate(e.Arguments.State)));
		/// }</code>
		///	</remarks>
		public virtual void UnsubscribeAllEvents()
		{
			// Forwards to the base client, so this removes all of the base client's subscriptions,
			// including any not made through this wrapper.
			BaseClient.UnsubscribeAllEvents();
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Implements the event callback method from the base client.
		/// </summary>
		[ContractVerification(false)]
		protected virtual void BaseClientCallback([NotNull] object sender, [NotNull] EasyAENotificationEventArgs eventArgs)
		{
			// Called by the base client for each notification of a subscription that had a caller
			// callback.
			Contract.Requires<ArgumentNullException>(sender != null);
			Contract.Requires<ArgumentNullException>(eventArgs != null);

			// This handler is only installed for subscriptions that had a caller callback. After
			// undelegation, Callback is therefore the caller's original, non-null delegate.
			eventArgs = Undelegate(eventArgs);
			EasyAENotificationEventHandler callback = eventArgs.Arguments.Callback;
			// The sender is this wrapper, not the base client, so callers see the object they
			// subscribed through.
			callback(this, eventArgs);
		}

		/// <summary>
		/// Handles the <see cref="Notification" /> event received from the base client.
		/// </summary>
		protected virtual void BaseClientOnNotification([NotNull] object sender, [NotNull] EasyAENotificationEventArgs eventArgs)
		{
			// Handles every Notification raised by the base client, whether or not the
			// subscription had its own callback.
			Contract.Requires<ArgumentNullException>(sender != null);
			Contract.Requires<ArgumentNullException>(eventArgs != null);

			// Copied to a local so that a handler removed on another thread between the null check
			// and the call cannot cause a NullReferenceException.
			EasyAENotificationEventHandler eventHandler = this.Notification;
			if (eventHandler != null)
			{
				// Notification subscribers also get the caller's original state and callback, not
				// the DelegationRecord and BaseClientCallback the base client holds.
				eventHandler(this, this.Undelegate(eventArgs));
			}
		}

		/// <summary>
		/// Returns a new <see cref="EasyAEEventsSubscriptionArguments" /> instance based on the specified ones; the callback handler is changed
		/// to one that works with the base client.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Delegate")]
		protected virtual EasyAEEventsSubscriptionArguments Delegate([NotNull] EasyAEEventsSubscriptionArguments arguments)
		{
			Contract.Requires<ArgumentNullException>(arguments != null);

			// Passes this instance's virtual BaseClientCallback, so a subclass that overrides it
			// receives every callback of subscriptions made through this wrapper.
			EasyAEEventsSubscriptionArguments value = DelegateArguments(arguments, this.BaseClientCallback);
			return value;
		}

		/// <summary>
		/// Releases allocated resources.
		/// </summary>
		/// <param name="disposing">
		///  If true, called from Dispose (deterministic call); otherwise called from the finalizer (non-deterministic call).
		/// </param>
		protected virtual void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				// Call back only in deterministic call.
				if (disposing)
				{
					// Dispose the client if it implements the interface.
					IDisposable disposableClient = BaseClient as IDisposable;
					if (disposableClient != null)
						disposableClient.Dispose();
				}

				// Mark as disposed for the second execution.
				_disposed = true;
			}
		}

		/// <summary>
		/// Returns new arguments based on the existing ones, but with the callback changed to receive
		/// callbacks from the base client.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public static EasyAEEventsSubscriptionArguments DelegateArguments([NotNull] EasyAEEventsSubscriptionArguments eventsSubscriptionArguments,
			[NotNull] EasyAENotificationEventHandler baseClientCallback)
		{
			Contract.Requires<ArgumentNullException>(eventsSubscriptionArguments != null);
			Contract.Requires<ArgumentNullException>(baseClientCallback != null);

			// Worked example: a caller subscribes with callback C and state "S". The base client
			// receives BaseClientCallback as its callback and a DelegationRecord { State = "S",
			// Callback = C } as its state. When a notification arrives, UndelegateEventArgs
			// restores State "S" and callback C before anyone outside sees it.
			EasyAENotificationEventHandler originalCallback = eventsSubscriptionArguments.Callback;
			EasyAEEventsSubscriptionArguments delegatedArguments;
			// With no caller callback there is nothing to restore later, so no DelegationRecord is
			// built. UndelegateEventArgs leaves such arguments untouched, because their Callback
			// is null too.
			if (originalCallback == null)
			{
				delegatedArguments = eventsSubscriptionArguments;
			}
			else
			{
				// A new instance is built, so the caller's own arguments object keeps its callback
				// and state. Only the copy handed to the base client carries the rewired pair.
				delegatedArguments = new EasyAEEventsSubscriptionArguments(eventsSubscriptionArguments.ServerDescriptor,
					eventsSubscriptionArguments.SubscriptionParameters, eventsSubscriptionArguments.RefreshWhenActive,
					baseClientCallback, new DelegationRecord (eventsSubscriptionArguments.State, originalCallback));
			}
			return delegatedArguments;
		}

		/// <summary>
		/// Modifies the specified event arguments to undelegate the callback.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
		protected virtual EasyAENotificationEventArgs Undelegate([NotNull] EasyAENotificationEventArgs eventArgs)
		{
			Contract.Requires<ArgumentNullException>(eventArgs != null);
			// Whenever a callback is present, State must be non-null. DelegateArguments always
			// meets this, because it stores a new DelegationRecord whenever it sets a callback.
			Contract.Requires<ArgumentException>((eventArgs == null) || (eventArgs.Arguments.Callback == null) ||
				(eventArgs.Arguments.State != null));

			EasyAENotificationEventArgs value = UndelegateEventArgs(eventArgs);
			return value;
		}

		/// <summary>
		/// Modifies the specified event arguments to undelegate the callback.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
		public static EasyAENotificationEventArgs UndelegateEventArgs([NotNull] EasyAENotificationEventArgs eventArgs)
		{
			Contract.Requires<ArgumentNullException>(eventArgs != null);
			Contract.Requires<ArgumentException>((eventArgs == null) || (eventArgs.Arguments.Callback == null) ||
				(eventArgs.Arguments.State != null));

			// A null Callback means the arguments were never rewired by DelegateArguments, so they
			// are passed on as received.
			EasyAENotificationEventHandler originalCallback = eventArgs.Arguments.Callback;
			EasyAENotificationEventArgs undelegatedArgs;
			if (originalCallback == null)
			{
				undelegatedArgs = eventArgs;
			}
			else
			{
				// The cast relies on a rule kept by DelegateArguments: whenever Callback is set on
				// arguments that reached the base client, State holds a DelegationRecord.
				// Arguments built any other way, with a callback and some other state object, make
				// this cast throw InvalidCastException.
				DelegationRecord delegationRecord = (DelegationRecord) eventArgs.Arguments.State;
				// The restored state and callback are set on a new instance rather than on the
				// received one.
				undelegatedArgs = new EasyAENotificationEventArgs(eventArgs);
				undelegatedArgs.Arguments.State = delegationRecord.State;
				undelegatedArgs.Arguments.Callback = delegationRecord.Callback;
			}
			return undelegatedArgs;
		}
		#endregion

		#region Private Methods
		private bool HasBaseClient()
		{
			// False only before the constructor's first assignment, because the setter never
			// stores null.
			return (_baseClient != null);
		}
		#endregion
	}
}
