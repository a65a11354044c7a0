using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using JetBrains.Annotations;
using Opc;
using Opc.Da;
using Server = Opc.Da.Server;

namespace BriviNex.EasyOpc.NetApi.DataAccess
{
    /// <summary>
    /// The operations of the server object: connecting, status, locales, reading, writing,
    /// properties, browsing and subscriptions. Each reports its failure through an
    /// <c>out Exception</c> instead of throwing; a failure of the OPC .NET API is wrapped in a
    /// <see cref="NetApiException"/>.
    /// </summary>
    internal partial class NetApiOpcDaServer
    {
        /// <summary>
        /// Set once a client call has started the status timer; from then on each status check sets
        /// the timer again.
        /// </summary>
        private volatile bool _timerServerStatusStarted;

        #region Connection and status

        /// <summary>
        /// Connects to the OPC server, if not connected, and links its shutdown event.
        /// </summary>
        /// <param name="lockServer"><c>true</c> to take the server lock; <c>false</c> when the
        /// caller already holds it.</param>
        /// <param name="clientCall"><c>true</c> for a call on behalf of a client: while a failure
        /// disables connecting, the failure is returned without a new attempt (the status timer
        /// retries later), and the first such call starts the status timer.
        /// <c>false</c> for the status check, which is the retry.</param>
        /// <param name="exception">If there was an error, the exception that caused it. Otherwise, <c>null</c>.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void Connect(bool lockServer, bool clientCall, [CanBeNull] out Exception exception)
        {
            exception = GetDisposedException();
            if (exception != null)
                return;
            if (clientCall && _connectDisabled)
            {
                exception = _serverStatusException;
                if (exception != null)
                    return;
            }

            bool lockTaken = false;
            try
            {
                if (lockServer)
                    Monitor.Enter(_serverLock, ref lockTaken);
                Server server = GetServer(out exception);
                if (server != null)
                {
                    try
                    {
                        ConnectToServer(_proxy, server, ServerKey.ServerDescriptor.NetworkSecurity, _connectionGroupName);
                        if (!_serverShutdownLinked)
                        {
                            server.ServerShutdown += Server_ServerShutdown;
                            _serverShutdownLinked = true;
                        }
                    }
                    catch (Exception e)
                    {
                        exception = e;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(_serverLock);
            }

            if (clientCall && !_timerServerStatusStarted)
                StartStatusTimer();
        }

        /// <summary>
        /// Starts the periodic status check at once; <see cref="ServerStatusRecognize"/> sets the
        /// timer again after each check.
        /// </summary>
        private void StartStatusTimer()
        {
            lock (_timerServerStatusLock)
            {
                if (_disposed || _timerServerStatusStarted)
                    return;
                _timerServerStatusStarted = true;
                _timerServerStatus.Change(0, Timeout.Infinite);
            }
        }

        /// <summary>
        /// Gets the status of the OPC server.
        /// </summary>
        /// <param name="lockServer"><c>true</c> to take the server lock; <c>false</c> when the
        /// caller already holds it.</param>
        /// <param name="exception">If there was an error, the exception that caused it. Otherwise, <c>null</c>.</param>
        [CanBeNull]
        public ServerStatus GetStatus(bool lockServer, [CanBeNull] out Exception exception)
        {
            return Call(lockServer, server => server.GetStatus(), out exception);
        }

        /// <summary>
        /// Gets the locales that the OPC server supports.
        /// </summary>
        [CanBeNull]
        public string[] GetSupportedLocales([CanBeNull] out Exception exception)
        {
            return Call(true, server => server.GetSupportedLocales(), out exception);
        }

        /// <summary>
        /// Gets the current locale of the OPC server.
        /// </summary>
        [CanBeNull]
        public string GetLocale([CanBeNull] out Exception exception)
        {
            return Call(true, server => server.GetLocale(), out exception);
        }

        #endregion

        #region Reading, writing, properties and browsing

        /// <summary>
        /// Reads the items; one result per item, in order.
        /// </summary>
        [CanBeNull]
        public ItemValueResult[] Read([NotNull] Item[] items, [CanBeNull] out Exception exception)
        {
            return Call(true, server => server.Read(items), out exception);
        }

        /// <summary>
        /// Writes the item values; one result per item, in order.
        /// </summary>
        [CanBeNull]
        public IdentifiedResult[] Write([NotNull] ItemValue[] items, [CanBeNull] out Exception exception)
        {
            return Call(true, server => server.Write(items), out exception);
        }

        /// <summary>
        /// Gets the properties of the items; one collection per item, in order.
        /// </summary>
        /// <param name="itemIdentifiers">The items.</param>
        /// <param name="propertyIDs">The properties to get; <c>null</c> for all.</param>
        /// <param name="returnPropertyValues">Whether the values of the properties are returned.</param>
        /// <param name="exception">If there was an error, the exception that caused it. Otherwise, <c>null</c>.</param>
        [CanBeNull]
        public ItemPropertyCollection[] GetProperties([NotNull] ItemIdentifier[] itemIdentifiers, [CanBeNull] PropertyID[] propertyIDs,
            bool returnPropertyValues, [CanBeNull] out Exception exception)
        {
            return Call(true, server => server.GetProperties(itemIdentifiers, propertyIDs, returnPropertyValues), out exception);
        }

        /// <summary>
        /// Browses the children of an item (<c>null</c> for the root).
        /// </summary>
        /// <param name="itemIdentifier">The parent item; <c>null</c> for the root.</param>
        /// <param name="filters">The browse filters.</param>
        /// <param name="position">Where a next page starts; <c>null</c> when all elements are returned.</param>
        /// <param name="exception">If there was an error, the exception that caused it. Otherwise, <c>null</c>.</param>
        [CanBeNull]
        public BrowseElement[] Browse([CanBeNull] ItemIdentifier itemIdentifier, [NotNull] BrowseFilters filters,
            [CanBeNull] out BrowsePosition position, [CanBeNull] out Exception exception)
        {
            BrowsePosition nextPosition = null;
            BrowseElement[] elements = Call(true, server => server.Browse(itemIdentifier, filters, out nextPosition), out exception);
            position = nextPosition;
            return elements;
        }

        /// <summary>
        /// Browses the next page of a browse.
        /// </summary>
        [CanBeNull]
        public BrowseElement[] BrowseNext([CanBeNull] ref BrowsePosition position, [CanBeNull] out Exception exception)
        {
            BrowsePosition nextPosition = position;
            BrowseElement[] elements = Call(true, server => server.BrowseNext(ref nextPosition), out exception);
            // After a failure the position is not used again.
            position = (exception == null) ? nextPosition : null;
            return elements;
        }

        #endregion

        #region Subscriptions

        /// <summary>
        /// Creates a subscription on the OPC server and links its data change event.
        /// </summary>
        /// <param name="state">The requested subscription state.</param>
        /// <param name="dataChanged">The handler of the data change event.</param>
        /// <param name="revisedState">The state that the server applied.</param>
        /// <param name="exception">If there was an error, the exception that caused it. Otherwise, <c>null</c>.</param>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public ISubscription CreateSubscription([NotNull] SubscriptionState state, [NotNull] DataChangedEventHandler dataChanged,
            [CanBeNull] out SubscriptionState revisedState, [CanBeNull] out Exception exception)
        {
            revisedState = null;
            ISubscription subscription = Call(true, server => server.CreateSubscription(state), out exception);
            if (subscription == null)
                return null;
            try
            {
                subscription.DataChanged += dataChanged;
                revisedState = subscription.GetState();
                return subscription;
            }
            catch (Exception e)
            {
                // A subscription that cannot be set up is cancelled, so the server keeps nothing.
                Exception cancelException;
                CancelSubscription(subscription, dataChanged, out cancelException);
                exception = new NetApiException(e);
                return null;
            }
        }

        /// <summary>
        /// Unlinks the data change event of a subscription and cancels it on the OPC server.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void CancelSubscription([NotNull] ISubscription subscription, [NotNull] DataChangedEventHandler dataChanged,
            [CanBeNull] out Exception exception)
        {
            try
            {
                subscription.DataChanged -= dataChanged;
            }
            catch { }
            Call(true, server =>
            {
                server.CancelSubscription(subscription);
                return subscription;
            }, out exception);
        }

        /// <summary>
        /// Adds items to a subscription; the results carry the client handles of the items.
        /// </summary>
        [CanBeNull]
        public ItemResult[] Subscription_AddItems([NotNull] NetApiOpcDaSubscription subscription, [NotNull] Item[] items,
            [CanBeNull] out Exception exception)
        {
            return Call(subscription, opcSubscription => opcSubscription.AddItems(items), out exception);
        }

        /// <summary>
        /// Removes items from a subscription.
        /// </summary>
        [CanBeNull]
        public IdentifiedResult[] Subscription_RemoveItems([NotNull] NetApiOpcDaSubscription subscription, [NotNull] ItemIdentifier[] items,
            [CanBeNull] out Exception exception)
        {
            return Call(subscription, opcSubscription => opcSubscription.RemoveItems(items), out exception);
        }

        /// <summary>
        /// Changes the items of a subscription, in the parts that <paramref name="masks"/> names.
        /// </summary>
        [CanBeNull]
        public ItemResult[] Subscription_ModifyItems([NotNull] NetApiOpcDaSubscription subscription, int masks, [NotNull] Item[] items,
            [CanBeNull] out Exception exception)
        {
            return Call(subscription, opcSubscription => opcSubscription.ModifyItems(masks, items), out exception);
        }

        /// <summary>
        /// Changes the state of a subscription, in the parts that <paramref name="masks"/> names,
        /// and returns the state that the server applied.
        /// </summary>
        [CanBeNull]
        public SubscriptionState Subscription_ModifyState([NotNull] NetApiOpcDaSubscription subscription, int masks, [NotNull] SubscriptionState state,
            [CanBeNull] out Exception exception)
        {
            return Call(subscription, opcSubscription => opcSubscription.ModifyState(masks, state), out exception);
        }

        #endregion

        #region Calls

        /// <summary>
        /// Calls the OPC server object, unless this object is disposed or the server object is
        /// released.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private TResult Call<TResult>(bool lockServer, [NotNull] Func<Server, TResult> call, [CanBeNull] out Exception exception)
            where TResult : class
        {
            exception = GetDisposedException();
            if (exception != null)
                return null;
            Server server;
            if (lockServer)
            {
                lock (_serverLock)
                    server = GetServer(out exception);
            }
            else
            {
                server = GetServer(out exception);
            }
            if (server == null)
                return null;
            try
            {
                return call(server);
            }
            catch (Exception e)
            {
                exception = new NetApiException(e);
                return null;
            }
        }

        /// <summary>
        /// Calls the OPC subscription of <paramref name="subscription"/>, unless this object is
        /// disposed or the subscription is no longer valid.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private TResult Call<TResult>([NotNull] NetApiOpcDaSubscription subscription, [NotNull] Func<ISubscription, TResult> call,
            [CanBeNull] out Exception exception)
            where TResult : class
        {
            exception = GetDisposedException() ?? InvalidSubscriptionException(subscription);
            if (exception != null)
                return null;
            try
            {
                return call(subscription.Subscription);
            }
            catch (Exception e)
            {
                exception = new NetApiException(e);
                return null;
            }
        }

        #endregion
    }
}
