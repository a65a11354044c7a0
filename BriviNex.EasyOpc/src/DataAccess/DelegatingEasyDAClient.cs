using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Delegates the real work to another Easy DA Client.
    /// </summary>
    // ReSharper disable once CheckNamespace
    [ComVisible(false)]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable", Justification = "Is designable.")]
    [DesignableAttribute]
    public class DelegatingEasyDAClient : IDisposable, IEasyDAClient
    {
        #region Private methods

        [ContractVerification(false)]
        private bool HasBaseClient()
        {
            // _baseClient is null only until the constructor assigns BaseClient; the setter never
            // stores null.
            return !(this._baseClient == null);
        }

        #endregion

        #region Delegation Record

        /// <summary>
        /// Carries the subscriber's own callback and state through the base client inside the State
        /// slot. For example, State 42 with callback H is sent down as State = DelegationRecord(42,
        /// H) and Callback = BaseClientCallback. On a change, UndelegateEventArgs turns it back
        /// into State 42 and Callback H.
        /// </summary>
        private class DelegationRecord
        {
            public DelegationRecord([CanBeNull] object state, [NotNull] EasyDAItemChangedEventHandler callback)
            {
                this.State = state;
                this.Callback = callback;
            }

            [NotNull]
            public EasyDAItemChangedEventHandler Callback { get; private set; }

            [CanBeNull]
            public object State { get; private set; }

            
        }

        #endregion

        #region Construction and Disposal

        /// <summary>
        /// Initializes a new instance of the <see cref="DelegatingEasyDAClient"/> class.
        /// </summary>
        /// <param name="baseClient">The base client.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DelegatingEasyDAClient([NotNull] IEasyDAClient baseClient)
        {
            Contract.Requires<ArgumentNullException>(baseClient != null);

            // Set through the property rather than the field, so that the ItemChanged handler is
            // attached to the base client.
            this.BaseClient = baseClient;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="DelegatingEasyDAClient"/> class.
        /// </summary>
        ~DelegatingEasyDAClient()
        {
            // Passing false skips disposing the base client, since a finalizer must not touch
            // other managed objects that may already have been finalized.
            this.Dispose(false);
        }

        #endregion

        #region Public Operation

        /// <summary>
        /// Delegates given arguments - if they do not have callback, does nothing. Otherwise, nominates self
        /// as callback and puts everything into a delegation record.
        /// </summary>
        /// <param name="itemSubscriptionArguments">The arguments to delegate.</param>
        /// <param name="baseClientCallback">The callback to be used in delegated object.</param>
        /// <returns>The delegated copy of the arguments.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static EasyDAItemSubscriptionArguments DelegateArguments (
            [NotNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments,
            [NotNull] EasyDAItemChangedEventHandler baseClientCallback)
        {
            Contract.Requires<ArgumentNullException>(itemSubscriptionArguments != null);
            Contract.Requires<ArgumentNullException>(baseClientCallback != null);

            // Only the Callback decides whether delegation happens. A State with no callback is
            // passed on as it is.
            EasyDAItemChangedEventHandler callerCallback = itemSubscriptionArguments.Callback;

            if (callerCallback == null)
            {
                // If the event made available to the caller does not exist, simply let the original arguments
                // unmodified pass through. This is the simplest case.
                return itemSubscriptionArguments;
            }

            // Query the object state so that we can delegate it
            var userState = itemSubscriptionArguments.State;

            // Deep-copy (!) the original arguments so that the original ones are not affected in any way.
            itemSubscriptionArguments = new EasyDAItemSubscriptionArguments(itemSubscriptionArguments);

            // Store the original callback and state into a special delegation record, and set it as the "state".
            itemSubscriptionArguments.State = new DelegationRecord(userState, callerCallback);

            // Pass the base client's callback method in place of this nominal Callback.
            itemSubscriptionArguments.Callback = baseClientCallback;

            // A copy is returned only when a callback was present. Otherwise the caller's own
            // instance comes back, so the result may be the very object that was passed in.
            return itemSubscriptionArguments;
        }

        /// <summary>
        /// Delegates given arguments - if they do not have callback, does nothing. 
        /// Otherwise, nominates self as callback and puts everything into a delegation record.
        /// </summary>
        /// <param name="itemSubscriptionArgumentsArray">The array of arguments to delegate.</param>
        /// <param name="baseClientCallback">The callback to be used in delegated object.</param>
        /// <returns>The array of the delegated copies of the arguments.</returns>
        [NotNull]
        public static EasyDAItemSubscriptionArguments[] DelegateArgumentsArray (
            [NotNull] EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray,
            [NotNull] EasyDAItemChangedEventHandler baseClientCallback)
        {
            Contract.Requires<ArgumentNullException>(itemSubscriptionArgumentsArray != null);
            Contract.Requires<ArgumentNullException>(baseClientCallback != null);

            // There is one result per input, in the same order. An empty array gives an empty
            // array, and a null element fails the precondition of DelegateArguments.
            return itemSubscriptionArgumentsArray
                .Select(arguments => DelegateArguments(arguments, baseClientCallback)).ToArray();
        }

        /// <summary>
        /// Converts the event arguments so that they can be passed to the user (the original event recipient).
        /// </summary>
        /// <param name="eventArgs">The original event arguments.</param>
        /// <returns>Delegation for the event originator.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
        public static EasyDAItemChangedEventArgs UndelegateEventArgs(
            [NotNull] EasyDAItemChangedEventArgs eventArgs)
        {
            Contract.Requires<ArgumentNullException>(eventArgs != null);
            // An argument that carries a callback must also carry a state, because delegated
            // arguments always hold a DelegationRecord there. Only non-null is checked here; the
            // type is checked by the cast below.
            Contract.Requires<ArgumentException>(
                (eventArgs == null)
                || (eventArgs.Arguments.Callback == null) 
                || (eventArgs.Arguments.State != null));

            EasyDAItemChangedEventHandler callerCallback = eventArgs.Arguments.Callback;

            // With no callback, DelegateArguments left these arguments as they were, so State is
            // the user's own and the same instance is returned without a copy.
            if (callerCallback == null)
            {
                return eventArgs;
            }

            // The cast needs every argument that carries a Callback here to have come through
            // DelegateArguments, so that its State is a DelegationRecord. If a callback was set
            // some other way, State holds something else and this cast throws
            // InvalidCastException.
            DelegationRecord delegationRecord = (DelegationRecord)eventArgs.Arguments.State;
            eventArgs = new EasyDAItemChangedEventArgs(eventArgs);
            eventArgs.Arguments.State = delegationRecord.State;
            eventArgs.Arguments.Callback = delegationRecord.Callback;

            return eventArgs;
        }

        #endregion

        #region IEasyDAClient Members

        /// <summary>
        /// Base client to which the functionality is delegated.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport", Justification = "No suitable default value.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable", Justification = "Has only basic CLR-type operations.")]
        [NotNull]
        [Description("Base client to which the functionality is delegated.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public IEasyDAClient BaseClient
        {
            get
            {
                return this._baseClient;
            }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                Contract.Requires<ArgumentNullException>(value != null);

                // Assigning the current client again would attach BaseClientOnItemChanged a second
                // time, and every change would then be raised twice on ItemChanged.
                if (ReferenceEquals(value, this._baseClient))
                {
                    return;
                }

                // This is false only on the first assignment, made from the constructor, when no
                // handler is attached yet.
                if (this.HasBaseClient())
                {
                    // Detach from the previous base client so that we do not listen to it any more
                    this._baseClient.ItemChanged -= this.BaseClientOnItemChanged;
                }

                // Subscriptions made through the old client still report through
                // BaseClientCallback, because its delegate holds this instance. The old client's
                // ItemChanged, however, is no longer forwarded. Handles returned earlier belong to
                // the old client, yet the calls below pass them only to the new one.
                this._baseClient = value;

                // Attach to the new base client so that we listen to it, i.e. its item changes
                this._baseClient.ItemChanged += this.BaseClientOnItemChanged;
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing,
        /// or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // Dispose(true) has already done the cleanup, so the finalizer is not needed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Infrastructure. Gets the handle ranges allocated by this client.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable", Justification = "Has only basic CLR-type operations.")]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport", Justification = "No suitable default value.")]
        [Description("Infrastructure. Gets the handle ranges allocated by this client.")]
        public virtual IEnumerable<Range<int>> HandleRanges
        {
            get { return this.BaseClient.HandleRanges; }
        }

        /// <summary>
        /// Gets the OPC technologies supported.
        /// </summary>
        [Description("Gets the OPC technologies supported.")]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport", Justification = "OpcTechnologies.None default okay.")]
        public virtual OpcTechnologies SupportedTechnologies
        {
            get { return this.BaseClient.SupportedTechnologies; }
        }

        /// <summary>
        /// Determines whether the underlying implementation "knows" given item subscription handle,
        /// i.e. whether it was returned by any of the recent SubscribeItem or SubscribeMultipleItems operations.
        /// </summary>
        /// <param name="handle">The handle of the item subscribed to.</param>
        public bool IsKnownItemSubscriptionHandle(int handle)
        {
            // Handles returned by SubscribeMultipleItems are the base client's own, so the base
            // client decides.
            return this.BaseClient.IsKnownItemSubscriptionHandle(handle);
        }

        /// <summary>
        /// Reads multiple items values and qualities and timestamps.
        /// </summary>
        /// <param name="argumentsArray">Array of arguments.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public virtual DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null);
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null), "Null element in argumentsArray.");

            return this.BaseClient.ReadMultipleItems(argumentsArray);
        }

        /// <summary>
        /// Reads multiple item values.
        /// </summary>
        /// <param name="argumentsArray">Array of arguments.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public virtual ValueResult[] ReadMultipleItemValues(DAReadItemArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null);
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null), "Null element in argumentsArray.");

            return this.BaseClient.ReadMultipleItemValues(argumentsArray);
        }

        /// <summary>
        /// Gets multiple OPC item property values.
        /// </summary>
        /// <param name="argumentsArray">Array of property arguments.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public virtual ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null);
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null), "Null element in argumentsArray.");

            return this.BaseClient.GetMultiplePropertyValues(argumentsArray);
        }

        /// <summary>
        /// Writes multiple item values.
        /// </summary>
        /// <param name="argumentsArray">Array of item value and timestamp value arguments.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public virtual OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null);
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null), "Null element in argumentsArray.");

            return this.BaseClient.WriteMultipleItems(argumentsArray);
        }

        /// <summary>
        /// Writes multiple item values.
        /// </summary>
        /// <param name="argumentsArray">Array of item value arguments.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public virtual OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null);
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null), "Null element in argumentsArray.");

            return this.BaseClient.WriteMultipleItemValues(argumentsArray);
        }

        /// <summary>
        /// Browses the available OPC servers in a specified location.
        /// </summary>
        /// <param name="location">Host name. Empty string specifies the local computer.</param>
        /// <param name="technologies">OPC technologies.</param>
        public virtual ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            Contract.Requires<ArgumentNullException>(location != null);

            return this.BaseClient.BrowseServers(location, technologies);
        }

        /// <summary>
        /// Browses the OPC server namespace.
        /// </summary>
        /// <param name="serverDescriptor">The server to be browsed.</param>
        /// <param name="parentNodeDescriptor">The parent node being browsed.</param>
        /// <param name="browseParameters">Parameters for the browse operation.</param>
        public virtual DANodeElementCollection BrowseNodes(
            ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor,
            DABrowseParameters browseParameters)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null);
            Contract.Requires<ArgumentNullException>(parentNodeDescriptor != null);
            Contract.Requires<ArgumentNullException>(browseParameters != null);

            return this.BaseClient.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        /// <summary>
        /// Browses the OPC server item access paths.
        /// </summary>
        /// <remarks>
        /// Access paths are symbols that are accepted by the OPC server and that may be associated with an item
        /// or a group of items in some user-defined ways. Access path may serve as a convenient alternative
        /// item ID, it may specify additional authentication information etc.
        /// </remarks>
        /// <param name="serverDescriptor">The server to be browsed.</param>
        /// <param name="nodeDescriptor">The node for which the access paths will be retrieved.</param>
        public virtual string[] BrowseAccessPaths(
            ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null);
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null);

            return this.BaseClient.BrowseAccessPaths(serverDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// Browses an OPC server node properties.
        /// </summary>
        /// <param name="serverDescriptor">The server to be browsed.</param>
        /// <param name="nodeDescriptor">The item being browsed.</param>
        public virtual DAPropertyElementCollection BrowseProperties(
            ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null);
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null);

            return this.BaseClient.BrowseProperties(serverDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// Subscribes to multiple OPC items.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public virtual int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            Contract.Requires<ArgumentNullException>(itemSubscriptionArgumentsArray != null);
            Contract.Requires<ArgumentException>((itemSubscriptionArgumentsArray == null) || Contract.ForAll(itemSubscriptionArgumentsArray, elem => elem != null), "Null element in itemSubscriptionArgumentsArray.");

            // Only subscriptions carry callbacks, so only their arguments are rewritten. The
            // returned handles come from the base client unchanged.
            return this.BaseClient.SubscribeMultipleItems(this.Delegate(itemSubscriptionArgumentsArray));
        }

        /// <summary>
        /// Changes subscription parameters for a group of items that were previously subscribed by
        /// SubscribeMultipleItems.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public virtual void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null);
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null), "Null element in argumentsArray.");

            // These arguments refer to existing handles and carry no callback, so they pass
            // through as given.
            this.BaseClient.ChangeMultipleItemSubscriptions(argumentsArray);
        }

        /// <summary>
        /// Unsubscribes from multiple OPC items.
        /// </summary>
        /// <param name="handlesToUnsubscribe">The subscription handles to unsubscribe.</param>
        public virtual void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            Contract.Requires<ArgumentNullException>(handlesToUnsubscribe != null);

            this.BaseClient.UnsubscribeMultipleItems(handlesToUnsubscribe);
        }

        /// <summary>
        /// Unsubscribe from all OPC items subscribed to within this object.
        /// </summary>
        public virtual void UnsubscribeAllItems()
        {
            this.BaseClient.UnsubscribeAllItems();
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Raised for every significant change in an OPC item subscribed to by the SubscribeItem method.
        /// </summary>
        [Description("Raised for every significant change in an OPC item subscribed to by the SubscribeItem method.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeItem", Justification = "This is correct.")]
        public event EasyDAItemChangedEventHandler ItemChanged;

        #endregion

        #region Protected Methods

        /// <summary>
        /// Passes an item change from the base client to the callback of the original subscriber.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="eventArgs">Event data.</param>
        [ContractVerification(false)]
        protected virtual void BaseClientCallback(
            [NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs eventArgs)
        {
            Contract.Requires<ArgumentNullException>(sender != null);
            Contract.Requires<ArgumentNullException>(eventArgs != null);

            eventArgs = this.Undelegate(eventArgs);
            // This is not null here. BaseClientCallback is handed to the base client only in place
            // of a non-null user callback, and Undelegate restores that callback.
            var callerCallback = eventArgs.Arguments.Callback;
            // The wrapper, not the base client, is passed as sender, so the subscriber sees the
            // client it subscribed through.
            callerCallback(this, eventArgs);
        }

        /// <summary>
        /// Handles event <c>ItemChanged</c> of the base client.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="eventArgs">Event data.</param>
        protected virtual void BaseClientOnItemChanged([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs eventArgs)
        {
            Contract.Requires<ArgumentNullException>(sender != null);
            Contract.Requires<ArgumentNullException>(eventArgs != null);

            // Copied to a local so that a handler removed on another thread between the null check
            // and the call cannot cause a NullReferenceException.
            EasyDAItemChangedEventHandler itemChanged = this.ItemChanged;
            if (itemChanged != null)
            {
                // ItemChanged handlers get the same restored State as the per-item callback. For
                // items subscribed without a callback, the arguments pass through unchanged.
                itemChanged(this, this.Undelegate(eventArgs));
            }
        }

        /// <summary>
        /// Delegates the array of the item-callback related arguments being used for item subscription.
        /// </summary>
        /// <param name="itemSubscriptionArgumentsArray">The original arguments.</param>
        /// <returns>The delegated arguments.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Delegate")]
        protected virtual EasyDAItemSubscriptionArguments[] Delegate(
            [NotNull] EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            Contract.Requires<ArgumentNullException>(itemSubscriptionArgumentsArray != null);

            // The method group creates a delegate bound to this instance that dispatches to any
            // override. The base client therefore keeps this wrapper reachable while it holds the
            // subscription.
            var result = DelegatingEasyDAClient.DelegateArgumentsArray(
                itemSubscriptionArgumentsArray, this.BaseClientCallback);
            // SubscribeMultipleItems converts through this method, so an override changes what the
            // base client receives.
            return result;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing,
        /// or resetting unmanaged resources.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; false to
        /// release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here, so this wrapper disposes the base client at most
            // once.
            if (this._disposed)
            {
                return;
            }

            if (disposing)
            {
                // Disposing the wrapper disposes the client it was given, so the wrapper owns that
                // client. A client that does not implement IDisposable is left as it is.
                var baseClient = this.BaseClient as IDisposable;
                if (baseClient != null)
                {
                    baseClient.Dispose();
                }
            }

            // The flag is set on the finalizer path too, although nothing is released there.
            this._disposed = true;
        }

        /// <summary>
        /// Converts the event arguments so that they can be passed to the user (the original event recipient).
        /// </summary>
        /// <param name="eventArgs">The original event arguments.</param>
        /// <returns>Delegation for the event originator.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
        protected virtual EasyDAItemChangedEventArgs Undelegate([NotNull] EasyDAItemChangedEventArgs eventArgs)
        {
            Contract.Requires<ArgumentNullException>(eventArgs != null);
            Contract.Requires<ArgumentException>(
                (eventArgs == null)
                || (eventArgs.Arguments.Callback == null)
                || (eventArgs.Arguments.State != null));

            // BaseClientCallback and BaseClientOnItemChanged both convert through this method, so
            // an override affects both paths.
            var result = DelegatingEasyDAClient.UndelegateEventArgs(eventArgs);
            return result;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Base client to which the functionality is delegated.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IEasyDAClient _baseClient;

        #endregion

        #region Private data

        private bool _disposed;

        #endregion

    }
}
