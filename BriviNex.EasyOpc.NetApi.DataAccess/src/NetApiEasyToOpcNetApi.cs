#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;

using Opc.Da;

using System.Xml;
#endregion

namespace BriviNex.EasyOpc.NetApi.DataAccess
{
    /// <summary>
    /// Performs EasyOPC Data Access operations using the OPC.NET API.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [System.Security.SecuritySafeCritical]
    internal class NetApiEasyToOpcNetApi : IDisposable
    {
        #region Constants

        private const int ItemNotReturnedOperationErrorCode = -1;
        private const int FailedResultDefinedByNameOperationErrorCode = -1;
        private const int ResulIsNotSetOperationErrorCode = -1;
        private const int UndefindedResultOperationErrorCode = -1;
        private const int ReadMultipleItemValuesFromOneServerOperationErrorCode = -1;
        private const int ReadMultipleItemsFromOneServerOperationCode = -1;
        private const int GetMultiplePropertyValuesFromOneServerForMultiplePropertiesOperationErrorCode = -1;
        private const int WriteMultipleItemsFromOneServerOperationErrorCode = -1;
        private const int WriteMultipleItemValuesFromOneServerOperationErrorCode = -1;
        internal const int SubscriptionOperationErrorCode = -1;

        #endregion

        #region Fields

        [NotNull]
        private readonly NetApiOpcServerCache _opcServerCache;

        [NotNull]
        private readonly NetApiEasyDAClient _netApiEasyDaClient;

        [NotNull]
        private readonly NetApiSubscriptionHandleManager _subscriptionHandleManager;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="NetApiEasyToOpcNetApi" /> class.
        /// </summary>
        /// <param name="netApiEasyDaClient">The <see cref="NetApiEasyDAClient" /> that owns this object.</param>
        /// <param name="subscriptionHandleManager">The subscription handle manager object.</param>
        public NetApiEasyToOpcNetApi([NotNull] NetApiEasyDAClient netApiEasyDaClient, [NotNull] NetApiSubscriptionHandleManager subscriptionHandleManager)
        {
            _opcServerCache = NetApiOpcServerCache.GlobalNetApiOpcServerCache;
            _netApiEasyDaClient = netApiEasyDaClient;
            _subscriptionHandleManager = subscriptionHandleManager;
        }

        #region Enumeration

        /// <summary>
        /// Browses the server on a specified branch, applying specified filter parameters.
        /// </summary>
        /// <param name="serverDescriptor">Specifies the server to browse.</param>
        /// <param name="parentNodeDescriptor">Specifies the parent branch. Set NodePath to the empty string
        /// to browse the root branch.</param>
        /// <param name="browseParameters">Filter parameters. To get all children of a branch node, use DABrowseFilter.All.</param>
        /// <returns>Collection of child nodes.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [NotNull]
        public DANodeElementCollection BrowseNodes([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor parentNodeDescriptor, [NotNull] DABrowseParameters browseParameters)
        {
            DANodeElementCollection result = new DANodeElementCollection();

            Exception exception;
            try
            {
                exception = _netApiEasyDaClient.CheckServerDescriptor(serverDescriptor) ?? NetApiEasyDAClient.CheckNodeDescriptor(parentNodeDescriptor);
                if (exception == null)
                {
                    bool noBrowse;
                    bool removeHasChildren;
                    bool postFiltering;

                    Opc.Da.BrowseFilters daBrowseFilters = ToDaBrowseFilters(browseParameters, out noBrowse, out removeHasChildren, out postFiltering);
                    // DABrowseFilter.None yields an empty collection without connecting to the
                    // server.
                    if (noBrowse)
                        return result;

                    using (NetApiOpcDaServerLink opcServerLink = this._opcServerCache.CreateOpcServerLink(serverDescriptor, this._netApiEasyDaClient))
                    {
                        opcServerLink.Connect(out exception);
                        if (exception == null)
                        {
                            Opc.ItemIdentifier itemId = ToItemIdentifier(parentNodeDescriptor);

                            BrowsePosition position;

                            BrowseElement[] elements = opcServerLink.Server.Browse(itemId, daBrowseFilters, out position, out exception);
                            if (exception == null)
                            {
                                do
                                {
                                    if (elements != null)
                                    {
                                        foreach (BrowseElement element in elements)
                                        {
                                            if (element != null)
                                            {
                                                // For LeavesOnly the server is asked for items, but
                                                // an item can also have children; such elements are
                                                // dropped here so that only true leaves are
                                                // returned.
                                                if ((!removeHasChildren) || (!element.HasChildren))
                                                {
                                                    // Access-rights and data-type filters are applied on
                                                    // the client, using the property values requested in
                                                    // the browse filters.
                                                    if ((!postFiltering) || PostFiltering(element, browseParameters))
                                                        result.Add(ToDANodeElement(element, parentNodeDescriptor.BrowsePath, opcServerLink.Server.Technology));
                                                }

                                            }
                                        }
                                    }

                                    // A null position means the server returned everything;
                                    // otherwise BrowseNext continues paging until it fails or the
                                    // position becomes null.
                                    if (position == null)
                                        break;
                                    elements = opcServerLink.Server.BrowseNext(ref position, out exception);
                                } while (exception == null);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                exception = e;
            }
            // Browse failures are thrown to the caller, unlike the multi-item reads and writes,
            // which return one failed result per argument.
            NetApiEasyDAClient.CheckException(exception, isOtherMethod: true);
            return result;
        }

        #endregion

        #region Unsubscription

        private Guid _activeSubscriptionSetId = Guid.NewGuid();
        [NotNull]
        private readonly object _activeSubscriptionSetIdLock = new object();

        /// <summary>
        /// Returns a currently active subscription set identifier.
        /// </summary>
        /// <value>A globally unique identifier of type <see cref="Guid"/>.</value>
        /// <remarks>
        /// <para>
        /// This property provides necessary concurrency control to help unsubscriptions
        /// in the presence of unusual delays in processing.
        /// </para>
        /// </remarks>
        public Guid ActiveSubscriptionSetId
        {
            get
            {
                // Note: This needs to be lock-protected, because the "set" is protected.
                // (and because it is not easy to avoid tearing with Guids)
                lock (_activeSubscriptionSetIdLock)
                {
                    return _activeSubscriptionSetId;
                }
            }
        }

        /// <summary>
        /// Called before a general unsubscribe (e.g. in the Connect method).
        /// It invalidates current subscription set and returns the list of subscription IDs that should be canceled.
        /// </summary>
        /// <remarks>Subscription events may keep arriving for some time after the subscriptions are canceled.
        /// By the time this happens, the original subscription (based on subscription handles) may not be valid.
        /// Invalidating the subscription set ID guards against acting on such events.
        /// </remarks>
        [NotNull]
        public Guid[] BeforeUnsubscribeAll()
        {
            // Dispose logic
            if(_disposing || _disposed)
            {
                return new Guid[0];
            }

            // The set identifier is replaced before the snapshot is taken, so any subscribe call
            // that finishes after this point sees a different identifier and cancels its own
            // subscription instead of landing in the returned list.
            lock (_activeSubscriptionSetIdLock)
            {
                // Dispose logic
                if(_disposing || _disposed)
                {
                    return new Guid[0];
                }

                // Invalidate active subscription set
                _activeSubscriptionSetId = Guid.NewGuid();

                // Take a snapshot
                lock(_subscriptions)
                {
                    // Dispose logic
                    if(_disposing || _disposed)
                    {
                        return new Guid[0];
                    }

                    // The snapshot is taken under the lock so the returned identifiers stay
                    // consistent while other threads add or remove subscriptions.
                    NetApiSubscription[] subscriptionsArr = this._subscriptions.Values.ToArray();
                    int n = subscriptionsArr.Length;

                    Guid[] result = new Guid[n];
        
                    for (int i = 0; i < n; i++)
                    {
                        result[i] = subscriptionsArr[i].SubscriptionId;
                    }
                    
                    return result;
                }
            }
        }

        #endregion

        #region CommonProperties

        /// <summary>
        /// Browses all properties of a specified item.
        /// </summary>
        /// <param name="serverDescriptor">Specifies the server to browse.</param>
        /// <param name="nodeDescriptor">Specifies the OPC item (branch or leaf) to browse.</param>
        /// <returns>Collection of property elements.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [NotNull]
        public DAPropertyElementCollection BrowseProperties([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            DAPropertyElementCollection result = new DAPropertyElementCollection();

            Exception exception;
            try
            {
                exception = _netApiEasyDaClient.CheckServerDescriptor(serverDescriptor) ?? NetApiEasyDAClient.CheckNodeDescriptor(nodeDescriptor);
                if (exception == null)
                {
                    using (NetApiOpcDaServerLink opcServerLink = this._opcServerCache.CreateOpcServerLink(serverDescriptor, this._netApiEasyDaClient))
                    {
                        opcServerLink.Connect(out exception);
                        if (exception == null)
                        {
                            Opc.ItemIdentifier itemID = ToItemIdentifier(nodeDescriptor);

                            ItemPropertyCollection[] opcProperties = opcServerLink.Server.GetProperties(new Opc.ItemIdentifier[] { itemID }, null, false, out exception);
                            if (exception == null)
                            {
                                // A null property array becomes a "result is not set" error
                                // through ToOperationResult.
                                if (opcProperties == null)
                                    exception = ToOperationResult(null, null, null, exceptionErrorCode: 0, itemNotReturned: false).Exception;
                                else if (opcProperties.Length != 1)
                                    exception = new NetApiException(Resource1.OpcNetApiHelper_GetProperties_ReturnsBadCountOfItems_Text);
                                else
                                {
                                    ItemPropertyCollection properties = opcProperties[0];
                                    if (properties != null)
                                    {
                                        OperationResult operationResult = ToOperationResult(properties, null, null, exceptionErrorCode: 0, itemNotReturned: false);
                                        if (operationResult.Exception != null)
                                            exception = operationResult.Exception;
                                        else
                                        {
                                            foreach (ItemProperty itemProperty in properties)
                                            {
                                                if (itemProperty != null)
                                                    result.Add(ToDAPropertyElement(itemProperty));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                exception = e;
            }
            NetApiEasyDAClient.CheckException(exception, isOtherMethod: true);
            return result;
        }

        #endregion

        #region Reading

        /// <summary>
        /// Reads item values from multiple items on one server.
        /// </summary>
        /// <param name="argumentsArray">Arguments.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <returns>Array of VTQ results for each element of the argument array.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [NotNull]
        public DAVtqResult[] ReadMultipleItemsFromOneServer([NotNull] DAReadItemArguments[] argumentsArray, [NotNull] ServerDescriptor serverDescriptor)
        {
            Exception exception;
            try
            {
                exception = _netApiEasyDaClient.CheckAllowedMode()
                                 ?? _netApiEasyDaClient.CheckServerDescriptor(serverDescriptor);
                if (exception == null)
                {
                    using (NetApiOpcDaServerLink opcServerLink = this._opcServerCache.CreateOpcServerLink(serverDescriptor, this._netApiEasyDaClient))
                    {
                        opcServerLink.Connect(out exception);
                        if (exception == null)
                        {
                            // Arguments that fail validation are marked failed here; the helper is
                            // expected to skip them, and their error stays in the result.
                            NetApiItemArguments[] netApiItemArgumentsArray = ToOpcItemArguments(argumentsArray, serverDescriptor, operationErrorCode: ItemNotReturnedOperationErrorCode);

                            OpcNetApiHelper.ReadMultipleItemsFromOneServer(opcServerLink.Server, netApiItemArgumentsArray, false, false, FailedResultDefinedByNameOperationErrorCode);

                            int length = argumentsArray.Length;
                            DAVtqResult[] daVtqResultsArray = new DAVtqResult[length];
                            // Results are built by index, so the helper output must keep the same
                            // length and order as argumentsArray.
                            for (int i = 0; i < length; i++)
                            {
                                daVtqResultsArray[i] = ToDAVtqResult(netApiItemArgumentsArray[i].State, netApiItemArgumentsArray[i].ItemValue, netApiItemArgumentsArray[i].Result(ReadMultipleItemsFromOneServerOperationCode), ResulIsNotSetOperationErrorCode, opcServerLink.Server.Technology);
                            }
                            return daVtqResultsArray;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                exception = e;
            }
            // Any exception, including one from a failed connection, is turned into per-item
            // results instead of being thrown.
            NetApiEasyDAClient.CheckException(exception, isOtherMethod: false);
            return GetDAVtqResultWithException(argumentsArray, exception, UndefindedResultOperationErrorCode);
        }

        /// <summary>
        /// Reads item values without quality and timestamp information from multiple items on one server.
        /// </summary>
        /// <param name="argumentsArray">Arguments.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <returns>Array of value results for each element of the argument array.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public ValueResult[] ReadMultipleItemValuesFromOneServer([NotNull] DAReadItemArguments[] argumentsArray, [NotNull] ServerDescriptor serverDescriptor)
        {
            Exception exception;
            try
            {
                exception = _netApiEasyDaClient.CheckAllowedMode()
                                 ?? _netApiEasyDaClient.CheckServerDescriptor(serverDescriptor);
                if (exception == null)
                {
                    using (NetApiOpcDaServerLink opcServerLink = this._opcServerCache.CreateOpcServerLink(serverDescriptor, this._netApiEasyDaClient))
                    {
                        opcServerLink.Connect(out exception);
                        if (exception == null)
                        {
                            NetApiItemArguments[] netApiItemArgumentsArray = ToOpcItemArguments(argumentsArray, serverDescriptor, operationErrorCode: ItemNotReturnedOperationErrorCode);

                            OpcNetApiHelper.ReadMultipleItemsFromOneServer(opcServerLink.Server, netApiItemArgumentsArray, false, true, FailedResultDefinedByNameOperationErrorCode);

                            ValueResult[] valueResultArray = new ValueResult[argumentsArray.Length];
                            for (int i = 0; i < argumentsArray.Length; i++)
                            {
                                // The value is reported without quality or timestamp; isDataType
                                // is false because these are item values, not property values.
                                valueResultArray[i] = ToValueResult(netApiItemArgumentsArray[i].State, netApiItemArgumentsArray[i].ItemValue, netApiItemArgumentsArray[i].Result(ReadMultipleItemValuesFromOneServerOperationErrorCode), ResulIsNotSetOperationErrorCode, false);
                            }
                            return valueResultArray;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                exception = e;
            }
            NetApiEasyDAClient.CheckException(exception, isOtherMethod: false);
            return GetValueResultWithException(argumentsArray, exception, UndefindedResultOperationErrorCode);
        }


        /// <summary>
        /// Gets array of value results where each result carries a given exception.
        /// </summary>
        /// <typeparam name="TArguments">The argument type.</typeparam>
        /// <param name="argumentsArray">The array of arguments.</param>
        /// <param name="exception">The exception to use..</param>
        /// <param name="exceptionErrorCode">The exception error code to use.</param>
        /// <returns>Array of value results.</returns>
        [NotNull]
        public ValueResult[] GetValueResultWithException<TArguments>([NotNull] TArguments[] argumentsArray, [NotNull] Exception exception, int exceptionErrorCode)
            where TArguments : OperationArguments
        {
            int length = argumentsArray.Length;
            ValueResult[] valueResultArray = new ValueResult[length];
            for (int i = 0; i < length; i++)
            {
                // Every argument gets the same exception with its own State, so the result array
                // always matches the input length and order.
                valueResultArray[i] = ToValueResult(argumentsArray[i].State, null, ToOperationResult(null, argumentsArray[i].State, exception, exceptionErrorCode, false), exceptionErrorCode, false);
            }  
            return valueResultArray;
        }

        /// <summary>
        /// Gets array of operation results where each result carries a given exception.
        /// </summary>
        /// <typeparam name="TArguments">The argument type.</typeparam>
        /// <param name="argumentsArray">The array of arguments.</param>
        /// <param name="exception">The exception to use..</param>
        /// <param name="exceptionErrorCode">The exception error code to use.</param>
        /// <returns>Array of operation results.</returns>
        [NotNull]
        public OperationResult[] GetOperationResultWithException<TArguments>([NotNull] TArguments[] argumentsArray, [NotNull] Exception exception, int exceptionErrorCode)
            where TArguments : OperationArguments
        {
            int length = argumentsArray.Length;
            OperationResult[] operationResultArray = new OperationResult[length];
            for (int i = 0; i < length; i++)
            {
                operationResultArray[i] = ToOperationResult(null, argumentsArray[i].State, exception, exceptionErrorCode, false);
            }
            return operationResultArray;
        }

        /// <summary>
        /// Gets array of VTQ results where each result carries a given exception.
        /// </summary>
        /// <typeparam name="TArguments">The argument type.</typeparam>
        /// <param name="argumentsArray">The array of arguments.</param>
        /// <param name="exception">The exception to use..</param>
        /// <param name="exceptionErrorCode">The exception error code to use.</param>
        /// <returns>Array of VTQ results.</returns>
        [NotNull]
        public DAVtqResult[] GetDAVtqResultWithException<TArguments>([NotNull] TArguments[] argumentsArray, [NotNull] Exception exception, int exceptionErrorCode)
            where TArguments : OperationArguments
        {
            int length = argumentsArray.Length;
            DAVtqResult[] daVtqResultArray = new DAVtqResult[length];
            for (int i = 0; i < length; i++)
            {
                // ClientServer is passed only because a failed result carries no value, so the
                // technology is never used here.
                daVtqResultArray[i] = ToDAVtqResult(argumentsArray[i].State, null, ToOperationResult(null, argumentsArray[i].State, exception, exceptionErrorCode, false), exceptionErrorCode, OpcTechnologies.ClientServer);
            }
            return daVtqResultArray;
        }

        #endregion

        #region Writing

        /// <summary>
        /// Writes item value, quality and timestamp for multiple items on one server.
        /// </summary>
        /// <param name="argumentsArray">Arguments.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <returns>Array of operation results for each element of the argument array.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public OperationResult[] WriteMultipleItemsFromOneServer([NotNull] DAItemVtqArguments[] argumentsArray, [NotNull] ServerDescriptor serverDescriptor)
        {
            Exception exception;
            try
            {
                exception = _netApiEasyDaClient.CheckAllowedMode()
                              ?? _netApiEasyDaClient.CheckServerDescriptor(serverDescriptor);
                if (exception == null)
                {
                    using (NetApiOpcDaServerLink opcServerLink = this._opcServerCache.CreateOpcServerLink(serverDescriptor, this._netApiEasyDaClient))
                    {
                        opcServerLink.Connect(out exception);
                        if (exception == null)
                        {
                            NetApiItemArguments[] netApiItemArgumentsArray = ToOpcItemArguments(argumentsArray, serverDescriptor, operationErrorCode: WriteMultipleItemsFromOneServerOperationErrorCode);

                            OpcNetApiHelper.WriteMultipleItemsFromOneServer(opcServerLink.Server, netApiItemArgumentsArray, FailedResultDefinedByNameOperationErrorCode);

                            OperationResult[] operationResultArray = new OperationResult[argumentsArray.Length];
                            for (int i = 0; i < argumentsArray.Length; i++)
                            {
                                operationResultArray[i] = netApiItemArgumentsArray[i].Result(WriteMultipleItemsFromOneServerOperationErrorCode);
                            }
                            return operationResultArray;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                exception = e;
            }
            NetApiEasyDAClient.CheckException(exception, isOtherMethod: false);
            return GetOperationResultWithException(argumentsArray, exception, UndefindedResultOperationErrorCode);
        }

        /// <summary>
        /// Writes item value without quality and timestamp information to multiple items on one server.
        /// </summary>
        /// <param name="argumentsArray">Arguments.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <returns>Array of operation results for each element of the argument array.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public OperationResult[] WriteMultipleItemValuesFromOneServer([NotNull] DAItemValueArguments[] argumentsArray, [NotNull] ServerDescriptor serverDescriptor)
        {
            Exception exception;
            try
            {
                exception = _netApiEasyDaClient.CheckAllowedMode()
                              ?? _netApiEasyDaClient.CheckServerDescriptor(serverDescriptor);
                if (exception == null)
                {
                    using (NetApiOpcDaServerLink opcServerLink = this._opcServerCache.CreateOpcServerLink(serverDescriptor, this._netApiEasyDaClient))
                    {
                        opcServerLink.Connect(out exception);
                        if (exception == null)
                        {
                            NetApiItemArguments[] netApiItemArgumentsArray = ToOpcItemArguments(argumentsArray, serverDescriptor, operationErrorCode: WriteMultipleItemValuesFromOneServerOperationErrorCode);

                            OpcNetApiHelper.WriteMultipleItemsFromOneServer(opcServerLink.Server, netApiItemArgumentsArray, FailedResultDefinedByNameOperationErrorCode);

                            int length = argumentsArray.Length;
                            OperationResult[] operationResultArray = new OperationResult[length];
                            for (int i = 0; i < length; i++)
                            {
                                operationResultArray[i] = netApiItemArgumentsArray[i].Result(WriteMultipleItemValuesFromOneServerOperationErrorCode);
                            }
                            return operationResultArray;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                exception = e;
            }
            NetApiEasyDAClient.CheckException(exception, isOtherMethod: false);
            return GetOperationResultWithException(argumentsArray, exception, UndefindedResultOperationErrorCode);
        }

        #endregion

        #region Subscriptions

        [NonSerialized]
        private EasyDAItemChangedEventHandler _itemChanged;

        [NotNull]
        private readonly Dictionary<ServerDescriptor, NetApiSubscription> _subscriptions = new Dictionary<ServerDescriptor, NetApiSubscription>();

        /// <summary>
        /// Subscribes to multiple items on one server.
        /// </summary>
        /// <param name="itemSubscriptionHandleArgumentsArray">(key,value) pairs where keys are item handles and values are item subscription parameters.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="subscriptionSetId">Subscription set ID.</param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public void SubscribeMultipleItemsFromOneServer([NotNull] KeyValuePair<int, EasyDAItemSubscriptionArguments>[] itemSubscriptionHandleArgumentsArray,
            [NotNull] ServerDescriptor serverDescriptor, Guid subscriptionSetId)
        {
            // Dispose logic
            if(_disposing || _disposed)
            {
                return;
            }

            // A request whose set identifier is already stale is dropped before any subscription
            // object is created.
            if (ActiveSubscriptionSetId != subscriptionSetId)
                return;

            Exception exception = NetApiEasyDAClient.CheckException(_netApiEasyDaClient.CheckServerDescriptor(serverDescriptor), isOtherMethod: false);

            // See if such subscription exists
            NetApiSubscription subscription;
            lock (_subscriptions)
            {
                // Dispose logic
                if(_disposing || _disposed)
                {
                    return;
                }
                
                // Make sure the key is in the list, even after error; we need this to loop in the back part of the method. 
                if (exception != null)
                    serverDescriptor = ServerDescriptor.Null;

                if (! _subscriptions.TryGetValue(serverDescriptor, out subscription))
                {
                    subscription = new NetApiSubscription(subscriptionSetId, serverDescriptor, _netApiEasyDaClient, _subscriptionHandleManager, _opcServerCache, OnSubscriptionCanceled);
                    subscription.ItemChanged += OnItemChanged;
                    _subscriptions.Add(serverDescriptor, subscription);
                }
            }

            subscription.AddItems(ToOpcItemSubscriptionItemArguments(itemSubscriptionHandleArgumentsArray, serverDescriptor, exception));

            // The set can be invalidated by BeforeUnsubscribeAll while AddItems runs outside the
            // lock; this second check cancels a subscription that was added to a set that is no
            // longer active, so it does not outlive the unsubscribe-all.
            if (ActiveSubscriptionSetId != subscriptionSetId)
                UnsubscribeAllItems(subscription.SubscriptionId);
        }

        /// <summary>
        /// Removes subscriptions for the specified items.
        /// </summary>
        /// <param name="handles">Item handles of subscriptions to remove.</param>
        /// <param name="subscription">Subscription.</param>
        public void UnsubscribeMultipleItems([NotNull] int[] handles, [NotNull] NetApiSubscription subscription)
        {
            // An operation on a subscription from an invalidated set is not applied; the whole
            // subscription is cancelled instead, because its handles may no longer be valid.
            if (!IsInActiveSet(subscription))
            {
                UnsubscribeAllItems(subscription);
                return;
            }

            subscription.RemoveItems(handles);
        }

        /// <summary>
        /// Changes subscription parameters for multiple items.
        /// </summary>
        /// <param name="argumentsArray">Array of (key, value) pairs to change;
        /// Key is the handle; value is the array of subscription paramaters.</param>
        /// <param name="subscription">The <see cref="NetApiSubscription"/> object.</param>
        public void ChangeMultipleItemSubscriptions([NotNull] DAHandleGroupArguments[] argumentsArray, [NotNull] NetApiSubscription subscription)
        {
            // Same rule as for removal: a stale subscription is cancelled rather than modified.
            if (!IsInActiveSet(subscription))
            {
                UnsubscribeAllItems(subscription);
                return;
            }

            subscription.ModifyItems(argumentsArray);
        }

        private bool IsInActiveSet([NotNull] NetApiSubscription subscription)
        {
            // Locking the subscription keeps its set identifier read consistent with any update
            // made under the same lock.
            lock (subscription)
            {
                return subscription.SubscriptionSetId == ActiveSubscriptionSetId;
            }
        }

        /// <summary>
        /// Unsubscribes from all items in one subscription.
        /// </summary>
        /// <param name="subscriptionId">ID of the subscription from which to unsubscribe.</param>
        public void UnsubscribeAllItems(Guid subscriptionId)
        {
            // Dispose logic
            if(_disposing || _disposed)
            {
                return;
            }
            
            lock (_subscriptions)
            {
                // Dispose logic
                if(_disposing || _disposed)
                {
                    return;
                }
                
                NetApiSubscription subscription = _subscriptions.Values.FirstOrDefault(subscription1 => subscription1 != null && subscription1.SubscriptionId == subscriptionId);
                if(subscription == null)
                {
                    return;
                }
                
                // This call re-enters the _subscriptions lock on the same thread, which Monitor
                // allows.
                UnsubscribeAllItems(subscription);
            }
        }
        
        /// <summary>
        /// Unsubscribes from all items in one subscription.
        /// </summary>
        /// <param name="subscription">The subscription from which to unsubscribe.</param>
        public void UnsubscribeAllItems([NotNull] NetApiSubscription subscription)
        {
            // Dispose logic
            if(_disposing || _disposed)
            {
                return;
            }
            
            lock (_subscriptions)
            {
                // Dispose logic
                if(_disposing || _disposed)
                {
                    return;
                }
                
                // Removal is keyed by server descriptor, so only one subscription per server can
                // be tracked at a time.
                if (_subscriptions.ContainsKey(subscription.ServerDescriptor))
                    _subscriptions.Remove(subscription.ServerDescriptor);
            }
            // Cancellation runs outside the _subscriptions lock, so a callback from the
            // subscription that takes that lock, such as OnSubscriptionCanceled, cannot deadlock
            // with this thread.
            subscription.CancelSubscription();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets property values from multiple items from one server and from multiple properties.
        /// </summary>
        /// <param name="argumentsArray">Arguments.</param>
        /// <param name="multipleProperties">Variable describing the base server descriptor and multiple property identifier.</param>
        /// <returns>Property value or exception.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public ValueResult[] GetMultiplePropertyValuesFromOneServerForMultipleProperties([NotNull] DAPropertyArguments[] argumentsArray, [NotNull] NetApiMultiplePropertiesKey multipleProperties)
        {
            Exception exception;
            try
            {
                exception = _netApiEasyDaClient.CheckServerDescriptor(multipleProperties.ServerDescriptor);
                if (exception == null)
                {
                    using (NetApiOpcDaServerLink opcServerLink = this._opcServerCache.CreateOpcServerLink(multipleProperties.ServerDescriptor, this._netApiEasyDaClient))
                    {
                        opcServerLink.Connect(out exception);
                        if (exception == null)
                        {
                            NetApiPropertyArguments[] netApiPropertyArgumentsArray = ToOpcPropertyArguments(argumentsArray, multipleProperties.ServerDescriptor, operationErrorCode: ItemNotReturnedOperationErrorCode);

                            OpcNetApiHelper.GetMultiplePropertyValuesFromOneServer(opcServerLink.Server, netApiPropertyArgumentsArray, FailedResultDefinedByNameOperationErrorCode);

                            ValueResult[] valueResultArray = new ValueResult[argumentsArray.Length];
                            for (int i = 0; i < argumentsArray.Length; i++)
                            {
                                // Only the DATATYPE property is converted from a .NET Type to a
                                // variant type code.
                                valueResultArray[i] = ToValueResult(netApiPropertyArgumentsArray[i].State, netApiPropertyArgumentsArray[i].ItemValue, netApiPropertyArgumentsArray[i].Result(GetMultiplePropertyValuesFromOneServerForMultiplePropertiesOperationErrorCode), ResulIsNotSetOperationErrorCode, netApiPropertyArgumentsArray[i].PropertyID == Opc.Da.Property.DATATYPE);
                            }
                            return valueResultArray;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                exception = e;
            }
            NetApiEasyDAClient.CheckException(exception, isOtherMethod: false);
            return GetValueResultWithException(argumentsArray, exception, UndefindedResultOperationErrorCode);
        }

        #endregion

        /// <summary>
        /// Occurs when a subscribed item changes.
        /// </summary>
        public event EasyDAItemChangedEventHandler ItemChanged
        {
            add
            {
                EasyDAItemChangedEventHandler eventHandlerCopy;
                EasyDAItemChangedEventHandler original;
                // Lock-free add: retried until no other thread changed the delegate between the
                // read and the CompareExchange, so concurrent adds are not lost.
                do
                {
                    original = _itemChanged;
                    EasyDAItemChangedEventHandler newValue = (EasyDAItemChangedEventHandler)Delegate.Combine(original, value);
                    eventHandlerCopy = Interlocked.CompareExchange(ref _itemChanged, newValue, original);
                } while (eventHandlerCopy != original);
            }
            remove
            {
                EasyDAItemChangedEventHandler eventHandlerCopy;
                EasyDAItemChangedEventHandler original;
                // Lock-free remove using the same retry loop as add.
                do
                {
                    original = _itemChanged;
                    EasyDAItemChangedEventHandler newValue = (EasyDAItemChangedEventHandler)Delegate.Remove(original, value);
                    eventHandlerCopy = Interlocked.CompareExchange(ref _itemChanged, newValue, original);
                } while (eventHandlerCopy != original);
            }
        }
        
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Indicating whether <see cref="Dispose(bool)"/> has been entered
        /// </summary>
        private int _disposeEntered;

        /// <summary>
        /// Indicates whether the instance is in the phase of disposing (and disposed).
        /// </summary>
        private volatile bool _disposing;
        
        /// <summary>
        /// Indicates whether the instance has been disposed.
        /// </summary>
        private volatile bool _disposed;
        
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected void Dispose(bool disposing)
        {
            // Dispose method can reach this point from multiple paths
            if(Interlocked.Exchange(ref _disposeEntered, 1) != 0)
            {
                return;
            }

            // Mark the instance as entered into disposing
            _disposing = true;

            if (disposing)
            {
                // Release managed resources here...
                lock(_subscriptions)
                {
                    // Each subscription is disposed while the lock is held, so no new subscription
                    // can be added during the loop.
                    foreach(KeyValuePair<ServerDescriptor, NetApiSubscription> pair in _subscriptions)
                    {
                        pair.Value.Dispose();
                    }
                    _subscriptions.Clear();
                }
            }

            // Mark the instance as disposed
            _disposed = true;
        }

        #region Conversion methods

        /// <summary>
        /// Server scheme aliases.
        /// </summary>
        [NotNull]
        private static readonly string[] Schemes = { "opcda", "http", "opc.xmlda", "opcae", "opcbatch", "opcdx", "opchda", "opc.http", "opc.tcp", "dcom" };

        /// <summary>
        /// Server scheme aliases that replace <see cref="Schemes"/>.
        /// </summary>
        [NotNull]
        private static readonly string[] PatchSchemes = { "opcda", "http", "http", "opcae", "opcbatch", "opcdx", "opchda", "opc.http", "opc.tcp", "opcda" };

        /// <summary>
        /// Converts <see cref="ServerDescriptor"/> to <see cref="Opc.URL"/>.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <returns>The <see cref="Opc.URL"/> instance.</returns>
        [NotNull]
        public static Opc.URL ToUrl([NotNull] ServerDescriptor serverDescriptor)
        {
            // Just patch the string in several specific cases, so that it can be parsed as a URL.

            string serverUri = Uri.UnescapeDataString(serverDescriptor.UrlString);

            int serverUriLength = serverUri.Length;

            // Schemes and PatchSchemes are parallel arrays; index i of one maps to index i of the
            // other, so both must keep the same length and order. The first matching prefix wins,
            // so "opcda" is tried before longer aliases that start the same way.
            for (int i = 0; i < Schemes.Length; i++)
            {
                string scheme = Schemes[i];

                string patchScheme = PatchSchemes[i];

                if (serverUri.StartsWith(scheme, StringComparison.OrdinalIgnoreCase))
                {
                    // serverUri starts with a known scheme.

                    int schemeLength = scheme.Length;

                    // Case 1: Just the scheme.
                    if (serverUriLength == schemeLength)
                    {
                        serverUri = patchScheme;
                        break;
                    }
                    // Case 2: Scheme plus colon in position where colon can be.

                    if (serverUri[schemeLength] == ':')
                    {
                        // Case 2.1: There is something after the colon, and it's not a slash.
                        if (serverUriLength > schemeLength + 1 && serverUri[schemeLength + 1] != '/')
                        {
                            // Necessary patch: from "opcda:machine:prog" to "opcda:///machine:prog"

                            serverUri = patchScheme + @":///" + serverUri.Substring(schemeLength + 1);
                        }
                        else
                        {
                            // Case 2.2: Various combinations of just scheme and one or more slashes.
                            //           Only patch replaces the scheme here.

                            serverUri = patchScheme + serverUri.Substring(schemeLength);
                        }
                        break;
                    }
                }
            }

            return new Opc.URL(serverUri);
        }

        /// <summary>
        /// Converts <see cref="DANodeDescriptor"/> to an <see cref="Opc.ItemIdentifier"/>.
        /// </summary>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <returns>An <see cref="Opc.ItemIdentifier"/>.</returns>
        [CanBeNull]
        public static Opc.ItemIdentifier ToItemIdentifier([NotNull] DANodeDescriptor nodeDescriptor)
        {
            // A null node path becomes an empty string; a missing item ID gives a null identifier,
            // which is how the root branch is browsed.
            return ToItemIdentifier(nodeDescriptor.NodePath ?? "", nodeDescriptor.ItemId);
        }

        /// <summary>
        /// Converts <see cref="DANodeDescriptor"/> to an <see cref="Opc.ItemIdentifier"/>.
        /// </summary>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="clientHandle">Client handle.</param>
        /// <returns>An <see cref="Opc.ItemIdentifier"/>.</returns>
        [CanBeNull]
        public static Opc.ItemIdentifier ToItemIdentifier([NotNull] DANodeDescriptor nodeDescriptor, [CanBeNull] object clientHandle)
        {
            Opc.ItemIdentifier itemIdentifier = ToItemIdentifier(nodeDescriptor.NodePath ?? "", nodeDescriptor.ItemId);
            if (itemIdentifier != null)
                itemIdentifier.ClientHandle = clientHandle;
            return itemIdentifier;
        }

        /// <summary>
        /// Converts EasyOPC DA value to NET API value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Value usable by the OPC.NET API.</returns>
        /// <remarks>It only converts value if it is a <c>null</c> value.</remarks>
        [CanBeNull]
        public static object ToNetApiValue([CanBeNull] object value)
        {
            if (value == null)
            {
                return null;
            }
            return value;
        }

        /// <summary>
        /// Converts NET API value to EasyOPC DA value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="isDataType">Indicates that the value is actually the value of the data type property.</param>
        /// <returns>Value usable by EasyOPC.</returns>
        /// <remarks>It converts a variety of value cases that are otherwise not properly converted to the value used by EasyOPC.</remarks>
        [CanBeNull]
        public static object ToDAValue([CanBeNull] object value, bool isDataType)
        {
            if (value == null)
            {
                // A missing data type value is reported as 0 instead of null, so callers that cast
                // it to short do not fail.
                return isDataType ? (object)(short)0 : null;
            }
            Type type = value.GetType();
            // In some OPC implementation, the type may be/is of type RuntimeType, which is a sub-class of Type and is hidden;
            // we cannot, for example, do "value is Type" or "type == typeof(RuntimeType)" in that case.
            // With the following condition, we cover - if lucky - both cases:
            // - the normal case, which is expected to occur
            // - the occasional, odd case (including sub-classes of Type, in theory),
            //   which previously resulted in an exception.
            //
            if (type == typeof(Type) || string.Equals(type.FullName, "System.RuntimeType"))
                return (short)(int) ToVarType(value as Type);
            // Quality, accessRights and euType values from the API are turned into plain numbers
            // so they can be converted to CLS types.
            if (type == typeof (Quality))
                return ((Quality) value).GetCode();
            if (type == typeof (accessRights))
                return (int) value;
            if (type == typeof (euType))
                return (int) value;
            return value;
        }

        /// <summary>
        /// Converts <see cref="Opc.Da.ItemValue"/> to DAVtq.
        /// </summary>
        /// <param name="state">Custom state.</param>
        /// <param name="itemValueResult">Item value result.</param>
        /// <param name="operationErrorCode">Supposed item value result error code.</param>
        /// <param name="technology">OPC servers technology.</param>
        /// <returns>A result with the value, quality and timestamp or exception.</returns>
        [NotNull]
        public static DAVtqResult ToDAVtqResult([CanBeNull] object state, [CanBeNull] ItemValueResult itemValueResult, int operationErrorCode, OpcTechnologies technology)
        {
            OperationResult operationResult = ToOperationResult(itemValueResult, state, null, operationErrorCode, false);
            if (operationResult.Succeeded)
            {
                try
                {
                    // On success the error code from the result is kept, so a success code other
                    // than zero still reaches the caller.
                    return new DAVtqResult(state, operationResult.Exception, operationResult.ErrorCode, itemValueResult == null ? null : ToDAVtq(itemValueResult, technology));
                }
                catch (InvalidCastException argumentException)
                {
                    operationResult = ToOperationResult(null, state, argumentException, operationErrorCode, false);
                }
            }
            
            return new DAVtqResult(state, operationResult.Exception, operationResult.ErrorCode);
        }

        /// <summary>
        /// Determines whether the specified quality is good (good, or good with local override).
        /// </summary>
        /// <param name="quality">The quality.</param>
        /// <returns>
        ///   <c>true</c> if the specified quality is good; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsGoodQuality(Quality quality)
        {
            if (quality.QualityBits == qualityBits.good)
            {
                return true;
            }

            if (quality.QualityBits == qualityBits.goodLocalOverride)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Converts EasyOPC DA VTQ to <see cref="Opc.Da.ItemValue"/>.
        /// </summary>
        /// <param name="itemValue">The <see cref="Opc.Da.ItemValue"/> instance.</param>
        /// <param name="vtq">The DAVtq instance.</param>
        public static void SetItemValueByDAVtq([NotNull] ItemValue itemValue, [NotNull] DAVtq vtq)
        {
            itemValue.Value = ToNetApiValue(vtq.Value);
            // The quality is given as a raw 16-bit code; both quality and timestamp are marked as
            // specified, so the server writes them too.
            itemValue.Quality = new Quality((short)vtq.Quality.InternalValue);
            itemValue.QualitySpecified = true;
            // A Local timestamp is converted to UTC; a Utc or Unspecified timestamp keeps its
            // ticks and is labelled Utc, so Unspecified values are taken as already UTC.
            itemValue.Timestamp = (vtq.Timestamp.Kind == DateTimeKind.Local) ? vtq.Timestamp.ToUniversalTime() : new DateTime(vtq.Timestamp.Ticks, DateTimeKind.Utc);
            itemValue.TimestampSpecified = true;
        }

        /// <summary>
        /// Converts EasyOPC DA value to <see cref="Opc.Da.ItemValue"/>.
        /// </summary>
        /// <param name="itemValue">The <see cref="Opc.Da.ItemValue"/> instance.</param>
        /// <param name="netApiValue">The value in <see cref="BriviNex.BaseLib.Cls"/> format.</param>
        public static void SetItemValueByValue([NotNull] ItemValue itemValue, [CanBeNull] object netApiValue)
        {
            itemValue.Value = netApiValue;
            // Only the value is written; quality and timestamp are left to the server.
            itemValue.QualitySpecified = false;
            itemValue.TimestampSpecified = false;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Creates an <see cref="Opc.ItemIdentifier"/> from a node path and an item ID.
        /// </summary>
        /// <param name="nodePath">Node path.</param>
        /// <param name="itemId">Item ID.</param>
        /// <returns>An <see cref="Opc.ItemIdentifier"/>.</returns>
        [CanBeNull]
        private static Opc.ItemIdentifier ToItemIdentifier([NotNull, LocalizationRequired(false)] string nodePath, [CanBeNull, LocalizationRequired(false)] string itemId)
        {
            // A null or empty item ID gives a null identifier instead of an item with an empty
            // name.
            if (string.IsNullOrEmpty(itemId))
                return null;
            return new Opc.ItemIdentifier(nodePath, itemId);
        }

        /// <summary>
        /// Converts <see cref="DABrowseParameters"/> to <see cref="Opc.Da.BrowseFilters"/>.
        /// </summary>
        /// <param name="browseParameters">The browse parameters.</param>
        /// <param name="noBrowse">[out] Contains a value indicating no browsing at all should be performed,
        /// and the result will simply be empty.</param>
        /// <param name="removeHasChildren">[out] Contains a value indicating that returned elements
        /// that have children should be left out.</param>
        /// <param name="postFiltering">[out] Contains a value indicating that browsing result
        /// first needs to be post-filtered through <see cref="PostFiltering"/>.</param>
        /// <returns><see cref="Opc.Da.BrowseFilters"/></returns>
        /// <exception cref="NotSupportedException">
        ///   <para>The <see cref="DABrowseParameters.BrowseFilter"/> property contains an unsupported combination of flags.</para>
        /// </exception>
        [NotNull]
        private static BrowseFilters ToDaBrowseFilters([NotNull] DABrowseParameters browseParameters, out bool noBrowse, out bool removeHasChildren, out bool postFiltering)
        {
            noBrowse = false;
            removeHasChildren = false;
            postFiltering = false;

            BrowseFilters browseFilters = new BrowseFilters();

            // DAAccessRights.None means no access-rights filter, so the ACCESSRIGHTS property is
            // only requested otherwise.
            bool propertiesValuesAreNeeded = browseParameters.AccessRightsFilter != DAAccessRights.None;

            switch (browseParameters.BrowseFilter)
            {
                case DABrowseFilter.None:
                    noBrowse = true;
                    return browseFilters;
                case DABrowseFilter.Branches:
                    browseFilters.BrowseFilter = browseFilter.branch;
                    break;
                case DABrowseFilter.Flat:
                    // Flat browsing is rejected with an exception, which BrowseNodes catches and
                    // throws again through CheckException.
                    throw new NotSupportedException(Resource1.ToDaBrowseFilters_DABrowseFilterFlatIsNotSupported_Text);
                case DABrowseFilter.Leaves:
                    browseFilters.BrowseFilter = browseFilter.item;
                    removeHasChildren = true;
                    break;
            }

            // VarTypes.Empty means no data-type filter.
            bool propertiesTypesAreNeeded = browseParameters.DataTypeFilter != VarTypes.Empty;

            // Empty filter strings are sent as null so the server does not filter by them.
            browseFilters.ElementNameFilter = string.IsNullOrEmpty(browseParameters.ElementNameFilter) ? null : browseParameters.ElementNameFilter;
            browseFilters.VendorFilter = string.IsNullOrEmpty(browseParameters.VendorFilter) ? null : browseParameters.VendorFilter;
            if (propertiesValuesAreNeeded || propertiesTypesAreNeeded)
            {
                // property ids
                if (propertiesValuesAreNeeded && propertiesTypesAreNeeded)
                {
                    browseFilters.PropertyIDs = new[] { Opc.Da.Property.ACCESSRIGHTS, Opc.Da.Property.DATATYPE };
                }
                else
                {
                    if (propertiesValuesAreNeeded)
                    {
                        browseFilters.PropertyIDs = new[]{ Opc.Da.Property.ACCESSRIGHTS };
                    }
                    else
                    {
                        browseFilters.PropertyIDs = new[]{ Opc.Da.Property.DATATYPE };
                    }
                }

                // others
                browseFilters.ReturnPropertyValues = true;
                postFiltering = true;
            }

            return browseFilters;
        }

        private static bool PostFiltering([NotNull] BrowseElement element, [NotNull] DABrowseParameters browseParameters)
        {
            bool filteringByAccessRights = browseParameters.AccessRightsFilter != DAAccessRights.None;
            bool filteringByDataType = browseParameters.DataTypeFilter != VarTypes.Empty;

            try
            {
                if (filteringByAccessRights)
                {
                    // ToDAValue turns the Property.AccessRights value into an int.
                    int daAccessRights = GetPropertyValue<int>(element.Properties, Opc.Da.Property.ACCESSRIGHTS);
                    // Every bit requested in the filter must be present. For example, filter 3
                    // against rights 1 gives 1, which is not 3, so the element is removed.
                    if (((DAAccessRight)((int)daAccessRights & (int)browseParameters.AccessRightsFilter)) != browseParameters.AccessRightsFilter)
                        return false;
                }

                if (filteringByDataType)
                {
                    // ToDAValue turns the Property.DataType value into a short.
                    short dataType = GetPropertyValue<short>(element.Properties, Opc.Da.Property.DATATYPE); 
                    if (dataType != (int)browseParameters.DataTypeFilter)
                        return false;
                }
            }
            catch (InvalidCastException)
            {
                return false;
            }
            catch (OperationException)
            {
                return false;
            }

            return true;
        }

        [CanBeNull]
        private static TResult GetPropertyValue<TResult>([CanBeNull] ItemProperty[] properties, PropertyID propertyID)
        {
            if (properties != null)
            {
                for (int i = 0; i < properties.Length; i++)
                {
                    if (properties[i] != null && properties[i].ID == propertyID)
                    {
                        // The unboxing cast needs the exact boxed type; any other type throws
                        // InvalidCastException, which PostFiltering handles.
                        return (TResult)ToDAValue(properties[i].Value, propertyID == Opc.Da.Property.DATATYPE);
                    }
                }
            }
            // A missing property is reported by throwing, which PostFiltering treats as a
            // mismatch.
            throw new OperationException();
        }

        /// <summary>
        /// Converts <see cref="Opc.Da.BrowseElement"/> to <see cref="DANodeElement"/>.
        /// </summary>
        /// <param name="element">The element to convert.</param>
        /// <param name="basePath">Base browse path.</param>
        /// <param name="technology">OPC specification technology</param>
        /// <returns>The instance of type <see cref="DANodeElement"/>.</returns>
        [NotNull]
        private static DANodeElement ToDANodeElement([NotNull] BrowseElement element, [CanBeNull] BrowsePath basePath, OpcTechnologies technology)
        {
            string name = element.Name ?? "Unknown";

            string baseName = name;

            // No browse path is built when the parent has none.
            BrowsePath browsePath = (basePath == null) ? null : new BrowsePath(basePath, name);

            // ComplexData elements get no node path; other technologies get an empty path when the
            // element has none.
            string nodePath = technology != OpcTechnologies.ComplexData ? element.ItemPath ?? "" : null;

            // An element counts as a branch when it is not an item or when it has children, so one
            // element can be both an item and a branch.
            return new DANodeElement(baseName, browsePath, nodePath, element.ItemName, !element.IsItem || element.HasChildren, element.IsItem, element.HasChildren);
        }

        /// <summary>
        /// Convert an <see cref="ItemProperty"/> to an <see cref="DAPropertyElement"/>.
        /// </summary>
        /// <param name="itemProperty">Property to convert.</param>
        /// <returns>The instance of type <see cref="DAPropertyElement"/>.</returns>
        [NotNull]
        private static DAPropertyElement ToDAPropertyElement([NotNull] ItemProperty itemProperty)
        {
            return new DAPropertyElement(ToDAPropertyId(itemProperty.ID),
                                    itemProperty.ID.Name ?? new XmlQualifiedName(),
                                    ToVarType(itemProperty.DataType),
                                    itemProperty.Description ?? "",
                                    itemProperty.ItemName ?? "",
                                    itemProperty.ItemPath ?? "");
        }

        /// <summary>
        /// Converts dataType to an <see cref="VarType"/>;
        /// </summary>
        /// <param name="dataType">Data type object.</param>
        /// <returns>Variant type of the argument expressed in terms of EasyOPC; <see cref="VarType"/>.</returns>
        [NotNull]
        private static VarType ToVarType([CanBeNull] Type dataType)
        {
            // In some OPC implementation, the type may be/is of type RuntimeType, which is a sub-class of Type and is hidden;
            // we cannot, for example, do "value is Type" or "type == typeof(RuntimeType)" in that case.
            // With the following condition, we cover - if lucky - both cases:
            // - the normal case, which is expected to occur
            // - the occasional, odd case (including sub-classes of Type, in theory),
            //   which, if not covered, is expected to result in an exception later on.
            //
            if (dataType == typeof(Type) || (dataType != null && string.Equals(dataType.FullName, "System.RuntimeType")))
                return VarTypes.Int16;
            if (dataType == typeof(object))
                return VarTypes.Empty;
            if (dataType == typeof(Quality))
                return VarTypes.Int16;
            if (dataType == typeof(accessRights))
                return VarTypes.Int32;
            if (dataType == typeof(euType))
                return VarTypes.Int32;
            VarType result;
            if (dataType != null && VarTypeUtilities.FindVarType(dataType, out result))
                if (result != null) return result;
            // Types that cannot be mapped become Empty instead of throwing.
            return VarTypes.Empty;
        }

        /// <summary>
        /// Converts <see cref="Opc.Da.PropertyID"/> to the <see cref="DAPropertyId"/> type.
        /// </summary>
        /// <param name="propertyID">COM OPC Property ID</param>
        /// <returns>EasyOPC Unified Property Id</returns>
        [NotNull]
        private static DAPropertyId ToDAPropertyId(PropertyID propertyID)
        {
            return new DAPropertyId((uint)propertyID.Code);
        }

        /// <summary>
        /// Converts <see cref="DAPropertyDescriptor"/> to <see cref="Opc.Da.PropertyID"/>.
        /// </summary>
        /// <param name="propertyDescriptor">EasyOPC <see cref="DAPropertyDescriptor"/>.</param>
        /// <returns>OPC .NET API <see cref="Opc.Da.PropertyID"/>.</returns>
        private static PropertyID ToPropertyID([NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            // A null property ID is looked up as code 0.
            int numericalValue = propertyDescriptor.PropertyId.IsNull ? 0 : (int)propertyDescriptor.PropertyId.NumericalValue;

            // Replace property ID with one found in Property class (in a fairly kludgy way).
            foreach (System.Reflection.FieldInfo fieldInfo in typeof(Property).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
            {
                if (fieldInfo.FieldType == typeof(PropertyID))
                {
                    PropertyID propertyID = (PropertyID)fieldInfo.GetValue(typeof(PropertyID));
                    if (numericalValue == propertyID.Code)
                    {
                        return propertyID;
                    }
                }
            }

            // Not found in the Property class, use a non-standard property.
            if (propertyDescriptor.QualifiedName.IsEmpty)
                return new PropertyID(numericalValue);
            return new PropertyID(propertyDescriptor.QualifiedName.Name, numericalValue, propertyDescriptor.QualifiedName.Namespace);
        }

        /// <summary>
        /// Converts <see cref="Opc.Da.ItemValue"/> to DAVTQ and associated operation results.
        /// </summary>
        /// <param name="state">Custom state.</param>
        /// <param name="itemValue">Item value.</param>
        /// <param name="operationResult">Item value result.</param>
        /// <param name="operationErrorCode">Supposed item value result error code.</param>
        /// <param name="technology">OPC servers technology.</param>
        /// <returns>A result with the value, quality and timestamp or exception.</returns>
        [NotNull]
        private static DAVtqResult ToDAVtqResult([CanBeNull] object state, [CanBeNull] ItemValue itemValue, [NotNull] OperationResult operationResult, int operationErrorCode, OpcTechnologies technology)
        {
            if (operationResult.Succeeded)
            {
                try
                {
                    if (itemValue != null)
                    {
                        return new DAVtqResult(state, ToDAVtq(itemValue, technology));
                    }
                    else
                        operationResult = ToOperationResult(null, state, null, operationErrorCode, true);
                }
                catch (InvalidCastException argumentException)
                {
                    operationResult = ToOperationResult(null, state, argumentException, operationErrorCode, false);
                }
            }

            return new DAVtqResult(state, operationResult.Exception, operationResult.ErrorCode);
        }

        /// <summary>
        /// Converts <see cref="Opc.Da.ItemValue"/> to value result and associated operation results.
        /// </summary>
        /// <param name="state">Custom state.</param>
        /// <param name="itemValue">Item value.</param>
        /// <param name="operationResult">Item value result.</param>
        /// <param name="operationErrorCode">Supposed item value result error code.</param>
        /// <param name="isDataType">Value is a data type (when <c>true</c>).</param>
        /// <returns>A result with the value or exception.</returns>
        [NotNull]
        private static ValueResult ToValueResult([CanBeNull] object state, [CanBeNull] ItemValue itemValue, [NotNull] OperationResult operationResult, int operationErrorCode, bool isDataType)
        {
            if (operationResult.Succeeded)
            {
                try
                {
                    if (itemValue != null)
                    {
                        return new ValueResult(state, Cls.ConvertToClsType(ToDAValue(itemValue.Value, isDataType)));
                    }
                    else
                        operationResult = ToOperationResult(null, state, null, operationErrorCode, true);
                }
                catch (InvalidCastException argumentException)
                {
                    operationResult = ToOperationResult(null, state, argumentException, operationErrorCode, false);
                }
            }

            return new ValueResult(state, operationResult.Exception, operationResult.ErrorCode);
        }

        /// <summary>
        /// Converts the result with an exception to an <see cref="OperationResult"/>.
        /// </summary>
        /// <param name="result">The result to use when there is no exception.</param>
        /// <param name="state">The state associated with this result.</param>
        /// <param name="e">An exception to use, or <c>null</c>.</param>
        /// <param name="exceptionErrorCode">The error code to use when <paramref name="e"/> is not <c>null</c>.</param>
        /// <param name="itemNotReturned">Whether no result is expected to exist because the item was not returned by the server.</param>
        /// <returns>The operation result.</returns>
        [NotNull]
        [System.Diagnostics.Contracts.ContractVerification(false)]
        public static OperationResult ToOperationResult([CanBeNull] Opc.IResult result, [CanBeNull] object state, [CanBeNull] Exception e, int exceptionErrorCode, bool itemNotReturned)
        {
            // Checks run in priority order: item not returned, then an explicit exception, then a
            // missing result, then the result's own code.
            if (itemNotReturned)
                return new OperationResult(state, new NetApiException(Resource1.ToOperationResult_RequestedItemIsNotReturned_Text), ItemNotReturnedOperationErrorCode);
            if (e != null)
                return new OperationResult(state, e, exceptionErrorCode);
            if(result == null)
                return new OperationResult(state, new NetApiException(Resource1.ToOperationResult_ResultIsNotSet_Text), ResulIsNotSetOperationErrorCode);

            if (result.ResultID.Succeeded())
                return new OperationResult(state, null, result.ResultID.Code == FailedResultDefinedByNameOperationErrorCode ? 0 : result.ResultID.Code);

            if (result.ResultID.Failed())
                return new OperationResult(state, new Opc.ResultException(result), result.ResultID.Code == FailedResultDefinedByNameOperationErrorCode ? FailedResultDefinedByNameOperationErrorCode : result.ResultID.Code);

            // A result that neither succeeded nor failed is still treated as a failure, with code
            // -1.
            return new OperationResult(state, new Opc.ResultException(result), FailedResultDefinedByNameOperationErrorCode);
        }
        
        /// <summary>
        /// Converts <see cref="Opc.Da.ItemValue"/> to a <see cref="DAVtq"/>.
        /// </summary>
        /// <param name="itemValue">Item value.</param>
        /// <param name="technology">OPC servers technology.</param>
        /// <returns>An <see cref="DAVtq"/>.</returns>
        /// <exception cref="InvalidCastException">
        ///   The timestamp or the quality of the item value is not specified.
        /// </exception>
        [NotNull]
        private static DAVtq ToDAVtq([NotNull] ItemValue itemValue, OpcTechnologies technology)
        {
            DateTime dateTime;
            if (technology == OpcTechnologies.ComplexData)
            {
                // ComplexData values may come without a timestamp; the file-time epoch is used
                // instead.
                dateTime = (itemValue.TimestampSpecified) ? itemValue.Timestamp : DateTime.FromFileTimeUtc(0);
            }
            else
            {
                if (! itemValue.TimestampSpecified)
                    throw new InvalidCastException(Resource1.ToDAVtq_TimestampIsNotSpecified_Text);
                dateTime = itemValue.Timestamp;
            }
            
            Quality quality;
            if (technology == OpcTechnologies.Alarms)
            {
                // Alarms values may come without a quality; Good is used instead.
                Quality defaultQuality = Quality.Good;
                quality = (itemValue.QualitySpecified) ? itemValue.Quality : defaultQuality;
            }
            else
            {
                if (! itemValue.QualitySpecified)
                    throw new InvalidCastException(Resource1.ToDAVtq_QualityIsNotSpecified_Text);
                quality = itemValue.Quality;
            }
            
            // The timestamp is always converted to UTC, and the quality is stored as its unsigned
            // 16-bit code.
            return new DAVtq(Cls.ConvertToClsType(ToDAValue(itemValue.Value, false)), dateTime.ToUniversalTime(), new DAQuality((ushort)quality.GetCode()));
        }

        /// <summary>
        /// Converts an array of data object instances to an array of instances of the <see cref="NetApiItemArguments" /> type.
        /// </summary>
        /// <typeparam name="TArgument">Type of the argument.</typeparam>
        /// <param name="argumentsArray">Input data.</param>
        /// <param name="expectedServerDescriptor">Expected <see cref="ServerDescriptor"/>.</param>
        /// <param name="operationErrorCode">Error value assigned early to all results.</param>
        /// <returns>An array of instances of the <see cref="NetApiItemArguments" /> type.</returns>
        [NotNull]
        private static NetApiItemArguments[] ToOpcItemArguments<TArgument>([NotNull] IList<TArgument> argumentsArray, [NotNull] ServerDescriptor expectedServerDescriptor, int operationErrorCode) where TArgument : DAItemArguments
        {
            NetApiItemArguments[] netApiItemArgumentsArray = new NetApiItemArguments[argumentsArray.Count];
            for (int i = 0; i < argumentsArray.Count; i++)
            {
                DAItemArguments args2 = argumentsArray[i];
                Exception exception = NetApiEasyDAClient.CheckException(CheckArgumentServerDescriptor(args2.ServerDescriptor, expectedServerDescriptor) ?? NetApiEasyDAClient.CheckNodeDescriptor(args2.ItemDescriptor), isOtherMethod: false);
                // The type checks run from most to least specific argument type, so each argument
                // picks the constructor that carries its value, VTQ or read parameters.
                DAItemVtqArguments vtqArgs = args2 as DAItemVtqArguments;
                if (vtqArgs != null)
                {
                    netApiItemArgumentsArray[i] = new NetApiItemArguments(vtqArgs.ItemDescriptor, vtqArgs.State, vtqArgs.Vtq);
                    // Invalid arguments still get an entry, so result indexes stay aligned with
                    // the input; the preset result marks them failed.
                    if (exception != null)
                        netApiItemArgumentsArray[i].SetResult(exception, operationErrorCode);
                    continue;
                }

                DAItemValueArguments valueArgs = args2 as DAItemValueArguments;
                if (valueArgs != null)
                {
                    netApiItemArgumentsArray[i] = new NetApiItemArguments(valueArgs.ItemDescriptor, valueArgs.State, valueArgs.Value);
                    if (exception != null)
                        netApiItemArgumentsArray[i].SetResult(exception, operationErrorCode);
                    continue;
                }
                
                DAReadItemArguments readArgs = args2 as DAReadItemArguments;
                if (readArgs != null)
                {
                    netApiItemArgumentsArray[i] = new NetApiItemArguments(readArgs.ItemDescriptor, readArgs.ReadParameters, readArgs.State);
                    if (exception != null)
                        netApiItemArgumentsArray[i].SetResult(exception, operationErrorCode);
                    continue;
                }

                netApiItemArgumentsArray[i] = new NetApiItemArguments(args2.ItemDescriptor, args2.State);
                if (exception != null)
                    netApiItemArgumentsArray[i].SetResult(exception, operationErrorCode);
            }
            return netApiItemArgumentsArray;
        }

        /// <summary>
        /// Convert OPC item properties argument array from EasyOPC argument array.
        /// </summary>
        /// <param name="argumentsArray">EasyOPC item properties arguments.</param>
        /// <param name="expectedServerDescriptor">Expected server descriptor.</param>
        /// <param name="operationErrorCode">Operation error code assigned early to results with an error.</param>
        /// <returns>OPC item properties arguments.</returns>
        [NotNull]
        private static NetApiPropertyArguments[] ToOpcPropertyArguments([NotNull] DAPropertyArguments[] argumentsArray, [NotNull] ServerDescriptor expectedServerDescriptor, int operationErrorCode)
        {
            NetApiPropertyArguments[] netApiPropertyArgumentsArray = new NetApiPropertyArguments[argumentsArray.Length];
            for (int i = 0; i < argumentsArray.Length; i++)
            {
                DAPropertyArguments arguments = argumentsArray[i];
                Exception exception = NetApiEasyDAClient.CheckException(CheckArgumentServerDescriptor(arguments.ServerDescriptor, expectedServerDescriptor) ?? NetApiEasyDAClient.CheckNodeDescriptor(arguments.NodeDescriptor) ?? NetApiEasyDAClient.CheckPropertyDescriptor(arguments.PropertyDescriptor), false);
                // ToPropertyID runs even when validation failed, so it must accept the descriptor
                // given here.
                netApiPropertyArgumentsArray[i] = new NetApiPropertyArguments(arguments.NodeDescriptor, ToPropertyID(arguments.PropertyDescriptor), arguments.State);
                if (exception != null)
                {
                    netApiPropertyArgumentsArray[i].SetResult(exception, operationErrorCode);
                }
            }
            return netApiPropertyArgumentsArray;
        }

        /// <summary>
        /// Converts item descriptor and group descriptor to *.NET API item.
        /// </summary>
        /// <param name="nodeDescriptor">Item descriptor.</param>
        /// <param name="groupParameters">Subscription parameters.</param>
        /// <returns>Item argument for native API.</returns>
        [NotNull]
        public static Item ToItem([NotNull] DANodeDescriptor nodeDescriptor, [NotNull] DAGroupParameters groupParameters)
        {
            Item itemArgument = new Item(ToItemIdentifier(nodeDescriptor));
            SetItemParameters(itemArgument, groupParameters);
            return itemArgument;
        }

        /// <summary>
        /// Sets Item parameters according to the group parameters and returns what was set.
        /// </summary>
        /// <param name="item">The item to modify.</param>
        /// <param name="groupParameters">The group parameters to apply.</param>
        /// <returns>Change mask.</returns>
        public static int SetItemParameters([NotNull] Item item, [NotNull] DAGroupParameters groupParameters)
        {
            StateMask masks = 0;
            // The deadband is only changed when it differs, and the mask reports whether it did;
            // DeadbandSpecified is always set, even without a change.
            if (item.Deadband.CompareTo(groupParameters.PercentDeadband) != 0)
            {
                masks |= StateMask.Deadband;
                item.Deadband = groupParameters.PercentDeadband;
            }
            
            item.DeadbandSpecified = true;

            return (int)masks;
        }

        /// <summary>
        /// Sets group subscription parameters from an item.
        /// </summary>
        /// <param name="groupParameters">The group parameters to modify.</param>
        /// <param name="item">The item to take the parameters from.</param>
        /// <returns>A value indicating whether some slipped parameters were set.</returns>
        public static bool SetGroupParameters([NotNull] DAGroupParameters groupParameters, [NotNull] Item item)
        {
            if (item.DeadbandSpecified)
            {
                // Returns true only when the group value had to be updated from the item.
                if (groupParameters.PercentDeadband.CompareTo(item.Deadband) != 0)
                {
                    groupParameters.PercentDeadband = item.Deadband;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Converts an array of data object instances to an array of instances of the <see cref="NetApiDaItemSubscriptionArguments" /> type.
        /// </summary>
        /// <param name="argumentsArray">Input data.</param>
        /// <param name="expectedServerDescriptor">Expected <see cref="ServerDescriptor"/>.</param>
        /// <param name="permanentException">An exception that is preselected to apply to all items.</param>
        /// <returns>An array of instances of the <see cref="NetApiDaItemSubscriptionArguments" /> type.</returns>
        [NotNull]
        private static NetApiDaItemSubscriptionArguments[] ToOpcItemSubscriptionItemArguments([NotNull] KeyValuePair<int, EasyDAItemSubscriptionArguments>[] argumentsArray,
            [NotNull] ServerDescriptor expectedServerDescriptor, [CanBeNull] Exception permanentException)
        {
            NetApiDaItemSubscriptionArguments[] netApiItemArgumentsArray = new NetApiDaItemSubscriptionArguments[argumentsArray.Length];
            for (int i = 0; i < argumentsArray.Length; i++)
            {
                int handle = argumentsArray[i].Key;
                EasyDAItemSubscriptionArguments args = argumentsArray[i].Value;
        
                netApiItemArgumentsArray[i] = new NetApiDaItemSubscriptionArguments(args, handle);

                if (permanentException == null)
                {
                    // Once an error is found, permanentException is kept and applied to that item
                    // and all later items, even valid ones.
                    if (! expectedServerDescriptor.Equals(args.ServerDescriptor))
                        permanentException = NetApiEasyDAClient.CheckException(new ArgumentException(Resource1.ToOpcItemSubscriptionItemArguments_NotExpectedArgument_Text), isOtherMethod: false);
                }
                
                if (permanentException == null)
                    permanentException = NetApiEasyDAClient.CheckException(NetApiEasyDAClient.CheckNodeDescriptor(args.ItemDescriptor), isOtherMethod: false);
                    
                if (permanentException != null)
                {
                    // Failed items are still passed to the subscription, which reports the error
                    // through an item-changed event instead of a return value.
                    netApiItemArgumentsArray[i].Exception = permanentException;
                    netApiItemArgumentsArray[i].SubscriptionState = NetApiItemSubscriptionState.PermanentErrorToEvent;
                }
            }
            return netApiItemArgumentsArray;
        }
        #endregion
        
        #region Private methods - eventing
        /// <summary>
        /// Handles the ItemChanged event of the netApiSubscription.
        /// </summary>
        /// <param name="sender">The <see cref="NetApiSubscription"/> instance sending item changes.</param>
        /// <param name="easyDAItemChangedEventArgs">The <see cref="EasyDAItemChangedEventArgs"/> instance containing the event data.</param>
        private void OnItemChanged([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs easyDAItemChangedEventArgs)
        {
            // Dispose logic
            if(_disposing || _disposed)
            {
                return;
            }

            // The delegate is copied to a local so that a concurrent unsubscribe between the null
            // check and the call cannot cause a null reference.
            EasyDAItemChangedEventHandler eventHandler = _itemChanged;
            if (eventHandler != null)
                eventHandler(_netApiEasyDaClient, easyDAItemChangedEventArgs);
        }

        /// <summary>
        /// Called by the instance of the <see cref="NetApiSubscription"/> class when the "cancel subscription" was attempted.
        /// </summary>
        /// <param name="subscription">The <see cref="NetApiSubscription"/> instance to unsubscribe from items on.</param>
        private void OnSubscriptionCanceled([NotNull] NetApiSubscription subscription)
        {
            // Dispose logic
            if(_disposing || _disposed)
            {
                return;
            }
            
            NetApiSubscription existingSubscription;
            lock (_subscriptions)
            {
                // Dispose logic
                if(_disposing || _disposed)
                {
                    return;
                }
                
                // Only the exact instance is removed; a newer subscription that was registered for
                // the same server after this one was replaced stays in place.
                if (_subscriptions.TryGetValue(subscription.ServerDescriptor, out existingSubscription))
                {
                    if (subscription.Equals(existingSubscription))
                        _subscriptions.Remove(subscription.ServerDescriptor);
                }
            }
        }

        #endregion
        /// <summary>
        /// Checks the server descriptor.
        /// </summary>
        /// <param name="argumentServerDescriptor">Server argument descriptor.</param>
        /// <param name="expectedServerDescriptor">Expected server descriptor.</param>
        /// <returns><see cref="ArgumentException"/> if the server descriptors do not match.</returns>
        [CanBeNull]
        private static Exception CheckArgumentServerDescriptor([NotNull] ServerDescriptor argumentServerDescriptor, [NotNull] ServerDescriptor expectedServerDescriptor)
        {
            // object.Equals compares by value when ServerDescriptor overrides Equals and handles
            // null on either side.
            if (!object.Equals(argumentServerDescriptor, expectedServerDescriptor))
                return new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Resource1.CheckServerDescriptor_NotExpectedServerDescriptor_TextFormat, expectedServerDescriptor));
            return null;
        }
    }
}
