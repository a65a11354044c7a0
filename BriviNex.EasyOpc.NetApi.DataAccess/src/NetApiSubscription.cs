/*
 * Keeps OPC DA item subscriptions on one server alive for a client. It splits the items over
 * server-side subscriptions by their group parameters and reports value changes and errors as
 * item-changed events. The public AddItems, RemoveItems, ModifyItems and CancelSubscription only
 * check state and queue work in _tasks, a list of delayed actions that a one-shot Timer drains in
 * OnTimer. Each action takes _privateActionLock, talks to the server link from GetServer and
 * passes the server's answers to ParseResult, which updates item states and the two item maps;
 * actions that leave items unfinished queue themselves again after the client's
 * TopicRetrialPeriod. Server status callbacks invalidate, restore or fail the items, and events
 * are collected in NetApiCacheEventArgs batches before reaching each item's callback and
 * ItemChanged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using JetBrains.Annotations;
using Opc;
using Opc.Da;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.OperationModel;


namespace BriviNex.EasyOpc.NetApi.DataAccess
{
    // Helping class for subscriptions.
    [SecuritySafeCritical]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    internal class NetApiSubscription : IDisposable
    {
        #region Constructors

        // constructor
        public NetApiSubscription(
            Guid subscriptionSetId,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] NetApiEasyDAClient netApiEasyDAClient,
            [NotNull] NetApiSubscriptionHandleManager subscriptionHandleManager,
            [NotNull] NetApiOpcServerCache opcServerCache,
            [NotNull] Action<NetApiSubscription> subscriptionCanceled)
        {
            // Both ids are assigned only here. SubscriptionId is a fresh Guid for each instance,
            // and it is what Equals and GetHashCode compare.
            SubscriptionSetId = subscriptionSetId;
            SubscriptionId = Guid.NewGuid();
            // The descriptor kept here is a new ServerDescriptor built from the argument. It is
            // the one handed to the server cache whenever GetServer creates a link.
            _serverDescriptor = new ServerDescriptor(serverDescriptor);
            _netApiEasyDAClient = netApiEasyDAClient;
            _opcServerCache = opcServerCache;
            // A Timer built with only a callback has infinite due time and period, so nothing runs
            // until AddTask arms it with Change. Every firing enters OnTimer, which drains due
            // actions from _tasks.
            _timer = new Timer(OnTimer);
            _subscriptionHandleManager = subscriptionHandleManager;
            // CancelSubscriptionTask calls this after the server subscriptions are destroyed and
            // the item handles are released, to tell the owner this instance is finished.
            _subscriptionCanceled = subscriptionCanceled;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns the descriptor built in the constructor, not the object the caller passed in.
        /// </summary>
        [NotNull]
        public ServerDescriptor ServerDescriptor
        { get { return _serverDescriptor; } }

        /// <summary>
        /// The setter is private and is used only in the constructor, so this identity stays fixed
        /// for the life of the object.
        /// </summary>
        public Guid SubscriptionId { get; private set; }

        public Guid SubscriptionSetId { get; private set; }

        #endregion

        #region Delegate Properties

        /// <summary>
        /// Handlers receive the item-changed events raised through OnItemChanged. In the direct
        /// path of RaiseMessage, the item's own callback runs first. Adding and removing handlers
        /// needs no lock.
        /// </summary>
        public event EasyDAItemChangedEventHandler ItemChanged
        {
            // This is an optimistic update. It reads the current delegate, builds the combined
            // one, and installs it with CompareExchange only if the field still holds what was
            // read. If another thread changed the field in between, CompareExchange returns that
            // newer value and the loop combines again against it. For example, two threads adding
            // A and B at once both start from null; one wins, and the other retries and installs
            // A+B instead of losing A.
            add { EasyDAItemChangedEventHandler easyDAItemChangedEventHandler = _itemChanged; EasyDAItemChangedEventHandler fundamental; do { fundamental = easyDAItemChangedEventHandler; EasyDAItemChangedEventHandler combined = (EasyDAItemChangedEventHandler)Delegate.Combine(fundamental, value); easyDAItemChangedEventHandler = Interlocked.CompareExchange(ref _itemChanged, combined, fundamental); } while (easyDAItemChangedEventHandler != fundamental); }
            // Uses the same compare-and-retry loop as add, with Delegate.Remove. Removing a
            // handler that is not present returns the same delegate, so the loop ends after one
            // pass with nothing changed.
            remove { EasyDAItemChangedEventHandler easyDAItemChangedEventHandler = _itemChanged; EasyDAItemChangedEventHandler fundamental; do { fundamental = easyDAItemChangedEventHandler; EasyDAItemChangedEventHandler combined = (EasyDAItemChangedEventHandler)Delegate.Remove(fundamental, value); easyDAItemChangedEventHandler = Interlocked.CompareExchange(ref _itemChanged, combined, fundamental); } while (easyDAItemChangedEventHandler != fundamental); }
        }

        /// <summary>
        /// OnItemChanged reads this field once into a local, so a handler removed concurrently
        /// cannot make it null between the check and the call.
        /// </summary>
        [NonSerialized] private EasyDAItemChangedEventHandler _itemChanged;

        #endregion

        #region Public methods

        // Equals
        public override bool Equals([CanBeNull] object obj)
        {
            if (ReferenceEquals(this, obj)) {
                return true;
            }
            NetApiSubscription objAsNetApiSubscription = obj as NetApiSubscription;
            // Equality is by SubscriptionId only. Since each instance draws its own new Guid in
            // the constructor, in practice an instance equals only itself, and this stays
            // consistent with GetHashCode.
            return (objAsNetApiSubscription != null) && (objAsNetApiSubscription.SubscriptionId == SubscriptionId);
        }

        // GetHashCode
        public override int GetHashCode()
        {
            // Hashes the same Guid that Equals compares, so equal instances hash alike.
            return SubscriptionId.GetHashCode();
        }

        /// <summary>
        /// Disposes synchronously on the caller's thread. _canceled is set first, so timer actions
        /// and public calls start returning early even before the locks are reached.
        /// </summary>
        public void Dispose()
        {
            _canceled = true;
            // _privateActionLock is taken before this, the same order used when
            // DestroyUnusedSubscriptions reaches CancelSubscription. While both are held, no
            // queued action or public call can run alongside the teardown.
            lock (_privateActionLock)
            lock (this) {
                Dispose(true);
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Public entry for new items. It does no server work itself; it only sorts the items,
        /// assigns their handles and queues actions.
        /// </summary>
        public void AddItems([NotNull] IEnumerable<NetApiDaItemSubscriptionArguments> opcItemSubscriptionArgumentsArray)
        {
            // The unlocked checks are a cheap early exit. They are repeated under the lock because
            // another thread may cancel or dispose in between.
            if (_disposed)
                return;
            if (_canceled)
                return;
            lock (this) {
                if (_disposed) {
                    return;
                }
                if (_canceled) {
                    return;
                }
                List<NetApiDaItemSubscriptionArguments> itemsToAdd = new List<NetApiDaItemSubscriptionArguments>();
                List<NetApiDaItemSubscriptionArguments> itemsToEvent = new List<NetApiDaItemSubscriptionArguments>();
                List<int> handles = new List<int>();
                // An item that already carries an Exception is not sent to the server. It is
                // marked PermanentErrorToEvent so that EventItems reports its error once. The
                // handle of every item, failed or not, is collected for assignment.
                foreach (NetApiDaItemSubscriptionArguments item in opcItemSubscriptionArgumentsArray) {
                    if (item.Exception == null) {
                        itemsToAdd.Add(item);
                    } else {
                        item.SubscriptionState = NetApiItemSubscriptionState.PermanentErrorToEvent;
                        itemsToEvent.Add(item);
                    }
                    handles.Add(item.Handle);
                }
                // Handles are assigned at once on the caller's thread, before the queued actions
                // run. The handle manager therefore links them to this instance even while the
                // adds are still pending.
                _subscriptionHandleManager.AssignHandles(handles.ToArray(), this);

                // Errors are reported from the timer thread through EventItems. It also registers
                // these items by handle, so a later RemoveItems or cancel can find and free them.
                if (itemsToEvent.Any()) {
                    AddTask(
                        () => EventItems(itemsToEvent, null), 0);
                }

                if (itemsToAdd.Any()) {
                    // The lambda passes a List, so overload resolution picks the private
                    // AddItems(IList), which does the server work, over this public IEnumerable
                    // overload. A delay of 0 runs it on the next timer firing.
                    AddTask(
                        () => AddItems(itemsToAdd), 0);
                }
            }
        }

        /// <summary>
        /// Unlike the other entry points, this one stops only on _disposed, not on _canceled.
        /// </summary>
        public void CancelSubscription()
        {
            if (_disposed) {
                return;
            }
            lock (this) {
                if (_disposed) {
                    return;
                }
                // Setting the flag under lock(this) makes a public AddItems, RemoveItems or
                // ModifyItems that is waiting for the lock return once it gets in. StartCancelTask
                // then clears the pending actions and hands the teardown to the thread pool.
                _canceled = true;
                StartCancelTask();
            }
        }

        /// <summary>
        /// Public removal by handle. The arguments array is captured by the queued action.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RemoveItems")]
        public void RemoveItems([NotNull] int[] handles)
        {
            if (_disposed) {
                return;
            }
            if (_canceled) {
                return;
            }
            lock (this) {
                if (_disposed) {
                    return;
                }
                if (_canceled) {
                    return;
                }
                // Handles are unassigned from the manager at once, but the items stay in this
                // instance's maps until RemoveItemsL1 runs on the timer thread. An empty array
                // still reaches the manager but queues no action.
                _subscriptionHandleManager.UnassignHandles(handles);

                // Create a Task
                if (handles.Any()) {
                    // RemoveItemsL1 is queued because the private RemoveItems overload takes item
                    // arguments, not handles.
                    AddTask(
                        () => RemoveItemsL1(handles), 0);
                }
            }
        }

        /// <summary>
        /// Public parameter change by handle. The arguments array is captured by the queued action
        /// and read only when that action runs; an empty array queues nothing.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ModifyItems")]
        public void ModifyItems(
            [NotNull] BriviNex.EasyOpc.DataAccess.OperationModel.DAHandleGroupArguments[] argumentsArray)
        {
            if (_disposed) {
                return;
            }
            if (_canceled) {
                return;
            }
            lock (this) {
                if (_disposed) {
                    return;
                }
                if (_canceled) {
                    return;
                }
                // Create a Task
                if (argumentsArray.Any()) {
                    AddTask(
                        () => ModifyItems0(argumentsArray), 0);
                }
            }
        }

        /// <summary>
        /// Runs on the timer thread. Handles that are not in _subscribedItemsByHandles, or that
        /// belong to invalid or permanently failed items, are skipped without an event.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ModifyItems")]
        private void ModifyItems0(
            [NotNull] IEnumerable<BriviNex.EasyOpc.DataAccess.OperationModel.DAHandleGroupArguments> argumentsArray)
        {
            if (_canceled || _disposed) {
                return;
            }
            lock (_privateActionLock) {
                if (_canceled || _disposed) {
                    return;
                }
                List<NetApiDaItemSubscriptionArguments> itemsToModified = new List<NetApiDaItemSubscriptionArguments>();
                foreach (BriviNex.EasyOpc.DataAccess.OperationModel.DAHandleGroupArguments arguments in
                    argumentsArray)
                {
                    NetApiDaItemSubscriptionArguments subsriptionArguments;
                    if (_subscribedItemsByHandles.TryGetValue(arguments.Handle, out subsriptionArguments)
                        && !subsriptionArguments.IsInvalidOrPermanentError())
                    {
                        // An item that can be modified now gets the new parameters as a pending
                        // GroupParametersToModified, which ModifyItems applies at the server. Its
                        // current GroupParameters stay unchanged until then.
                        if (subsriptionArguments.CanBeModified())
                        {
                            subsriptionArguments.GroupParametersToModified =
                                new BriviNex.EasyOpc.DataAccess.DAGroupParameters(arguments.GroupParameters);
                            itemsToModified.Add(subsriptionArguments);
                        }
                        else if (subsriptionArguments.IsWaitingToAdd())
                        {
                            // An item still waiting to be added has no server-side entry yet. Its
                            // Item and GroupParameters are updated in place, so the pending
                            // AddItems uses the new values.
                            NetApiEasyToOpcNetApi.SetItemParameters(
                                subsriptionArguments.Item,
                                arguments.GroupParameters);
                            subsriptionArguments.GroupParameters = arguments.GroupParameters.Clone();
                        }
                        // Called once for each matched handle, with the shared list. ModifyItems
                        // empties that list and puts back only the items it schedules for a retry.
                        ModifyItems(itemsToModified);
                    }
                }
            }
        }

        #endregion

        #region IDisposable implementation

        // Dispose(bool disposing)
        protected virtual void Dispose(bool disposing)
        {
            // Only the first call gets past this gate, even when several threads dispose at once.
            // Later calls return before doing any teardown.
            if (Interlocked.Exchange(ref _disposeEntered, 1) != 0) {
                return;
            }
            if (_disposed) {
                return;
            }

            if (disposing) {
                // StartCanceling empties the queue and stops the timer before the timer is
                // disposed, so no new action starts while the server subscriptions are being
                // destroyed.
                StartCanceling();
                // Runs the teardown inline. The null state is not a boxed true, so
                // CancelSubscriptionTask does not call Dispose back. _disposed is still false at
                // this point, which CancelSubscriptionTask needs in order to proceed.
                CancelSubscriptionTask(null);
                _timer.Dispose();
                // The link is released under _serverLock, the lock GetServer holds while using it.
                // Setting _server to null makes any later GetServer build a new link.
                lock (_serverLock) {
                    if (_server != null) {
                        _server.Dispose();
                        _server = null;
                    }
                }
            }
            // Set last, so the _disposed checks elsewhere keep passing until the teardown above
            // has finished.
            _disposed = true;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Inserts an action into the delayed queue. Once _canceled is set, nothing is queued, so
        /// work submitted during a cancel is dropped.
        /// </summary>
        private void AddTask(
            [NotNull] Action task,
            int delay,
            bool ifSameKeyInsertBefore = false)
        {
            if (_canceled) {
                return;
            }

            lock (_tasks) {
                if (_canceled) {
                    return;
                }

                // One tick count is taken for the whole insert. Every queued key is recalculated
                // against it, and the new key is built from it plus the delay.
                int tickCount = Environment.TickCount;
                for (int i = 0; i < _tasks.Count; i++) {
                    KeyValuePair<TickCountWithPeriod, Action> kvp = _tasks.ElementAt(i);
                    kvp.Key.Recalculate(tickCount);
                }
                // ifSameKeyInsertBefore is passed on to the sorted list. RestoreSubscriptions and
                // the retry in the private RemoveItems set it to true.
                _tasks.Add(new TickCountWithPeriod(tickCount, delay), task, ifSameKeyInsertBefore);

                // The timer is armed when the new action is the earliest in the queue. Otherwise,
                // OnTimer already re-arms it for the earliest one.
                if ((_tasks.Count == 1) || ReferenceEquals(_tasks.ElementAt(0).Value, task)) {
                    lock (_timerLock) {
                        // A period of -1 (Infinite) makes the timer fire once after delay; OnTimer
                        // re-arms it as needed.
                        _timer.Change(delay, -1);
                    }
                }
            }
        }

        /// <summary>
        /// Stops all pending work without waiting for an action that is already running. That
        /// action sees _canceled at its next check.
        /// </summary>
        private void StartCanceling()
        {
            // Set before taking the queue lock, so AddTask and OnTimer, which read the flag
            // without a lock, stop queuing and dequeuing at once.
            _canceled = true;
            lock (_tasks) {
                _tasks.Clear();
                lock (_timerLock) {
                    // Passing Infinite for both due time and period disarms the timer completely.
                    _timer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
                }
            }
        }

        // StartCancelTask
        private void StartCancelTask()
        {
            // Clearing the queue and disarming the timer happen synchronously. The teardown runs
            // on a pool thread with a boxed true, so it ends in Dispose. The caller holds
            // lock(this) here; the pool thread takes _privateActionLock and then this (inside
            // Dispose) without the caller's lock still held.
            StartCanceling();
            ThreadPool.QueueUserWorkItem(CancelSubscriptionTask, true);
        }

        // OnTimer
        private void OnTimer([CanBeNull] object state)
        {
            // The loop lets several actions that are already due run in one firing. It stops when
            // the queue is empty, when the head is not yet due, or when _canceled is set.
            Action element;

            do {
                if (_canceled) {
                    return;
                }
                element = null;
                lock (_tasks) {
                    if (_tasks.Count > 0) {
                        KeyValuePair<TickCountWithPeriod, Action> kvp = _tasks.ElementAt(0);
                        // The head is the earliest entry, and its remaining time is computed from
                        // the current tick. A non-positive value means it is due: it is removed
                        // under the lock and run after the lock is released, so other threads can
                        // queue work while it runs.
                        int recalculatedPeriod = kvp.Key.GetRecalculatedPeriod(Environment.TickCount);
                        if (recalculatedPeriod <= 0) {
                            element = kvp.Value;
                            _tasks.RemoveAt(0);
                        } else {
                            lock (_timerLock) {
                                // The head is not yet due, so the timer is re-armed for the
                                // remaining time and the loop ends because element is null. An
                                // empty queue leaves the timer disarmed until AddTask arms it
                                // again.
                                _timer.Change(recalculatedPeriod, System.Threading.Timeout.Infinite);
                            }
                        }
                    }
                }
                if (element != null) {
                    // Each queued action takes _privateActionLock itself. This keeps actions from
                    // overlapping if a re-armed timer fires while one is still running.
                    element();
                }
            } while (element != null);
        }

        /// <summary>
        /// Creates one server-side subscription with the requested update rate and locale, and
        /// registers its wrapper. It returns null, with exception set, when the connection, the
        /// locale conversion or the server call fails.
        /// </summary>
        [CanBeNull]
        private NetApiOpcDaSubscription CreateSubscription([NotNull] NetApiSubscriptionGlobalParameters parameters, [CanBeNull] out Exception exception)
        {
            NetApiOpcDaServerLink serverLink = GetServer(out exception);
            if (exception != null) {
                return null;
            }
            // Converts the numeric locale into the server's locale string. The conversion runs
            // backwards below, after the server answers.
            string localeId = serverLink.ToLocale(parameters.Locale, out exception);
            if (exception != null) {
                return null;
            }
            NetApiOpcDaServer server = serverLink.Server;
            SubscriptionState sentSubsState = new SubscriptionState {
                UpdateRate = parameters.UpdateRate,
                Locale = localeId
            };
            SubscriptionState retSubsState;
            // Subscription_DataChanged becomes the data callback, so the values the server sends
            // for items of this subscription arrive there.
            ISubscription retSubscription = server.CreateSubscription(
                sentSubsState, Subscription_DataChanged, out retSubsState, out exception);
            if (exception != null) {
                return null;
            }
            // The server may revise what was asked. If it echoed the locale string, the caller's
            // numeric locale is kept; otherwise the returned string is converted back. Likewise,
            // the returned update rate is what the wrapper keeps, for example 2000 ms after asking
            // for 1000 ms.
            long retLocaleId = (localeId == retSubsState.Locale) ? parameters.Locale : serverLink.GetLocale(retSubsState.Locale);

            NetApiOpcDaSubscription subscription = new NetApiOpcDaSubscription(
                new NetApiSubscriptionGlobalParameters(retSubsState.UpdateRate, retLocaleId),
                retSubscription);
            // Registers the wrapper as a key in the map with a null item, before any item is bound
            // to it.
            _subscribedItemsBySubscription.Add(subscription, null);
            return subscription;
        }

        /// <summary>
        /// Cancels one server subscription and drops its wrapper. It returns true on success. On
        /// failure the wrapper stays in the map and its still-subscribed items receive an error
        /// event.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private bool DestroySubscription([NotNull] NetApiOpcDaSubscription subscription)
        {
            Exception exception;
            try {
                NetApiOpcDaServerLink serverLink = GetServer(out exception);
                if (exception == null) {
                    serverLink.Server.CancelSubscription(
                        subscription.Subscription, Subscription_DataChanged, out exception);
                }
                if (exception == null) {
                    // The wrapper's Subscription is disposed only after the server accepted the
                    // cancel; after that, the key is removed if it is present.
                    subscription.Subscription.Dispose();
                    if (_subscribedItemsBySubscription.ContainsKey(subscription)) {
                        _subscribedItemsBySubscription.Remove(subscription);
                    }
                    return true;
                }
            } catch (Exception anyException) {
                exception = anyException;
            }

            NetApiEasyDAClient.CheckException(exception, false);
            List<NetApiDaItemSubscriptionArguments> itemsToEvent = new List<NetApiDaItemSubscriptionArguments>();
            List<NetApiDaItemSubscriptionArguments> subscriptionItems;
            // Only items that are still subscribed get the error. EventItems raises it for each of
            // them and adds any that are missing from the handle map.
            if (_subscribedItemsBySubscription.TryGetValue(subscription, out subscriptionItems)) {
                foreach (NetApiDaItemSubscriptionArguments item in subscriptionItems) {
                    if (item.IsSubscribed()) {
                        itemsToEvent.Add(item);
                    }
                }
            }
            EventItems(itemsToEvent, exception);
            return false;
        }

        // Subscription_DataChanged
        // This is called from its own worker thread
        private void Subscription_DataChanged([CanBeNull] object subscriptionHandle, [CanBeNull] object requestHandle, [CanBeNull] ItemValueResult[] values)
        {
            // A null or empty batch ends here, before any event batch is built.
            if (values == null) {
                return;
            }
            if (!values.Any()) {
                return;
            }
            NetApiCacheEventArgs cacheEventArgs = new NetApiCacheEventArgs();
            foreach (ItemValueResult itemValueResult in values) {
                // Values are matched to items through ClientHandle, which holds the argument
                // object itself. Values with any other handle, and items whose state does not
                // allow events, are dropped. All events of one batch are raised together at the
                // end.
                NetApiDaItemSubscriptionArguments item = itemValueResult.ClientHandle as NetApiDaItemSubscriptionArguments;
                if (!ReferenceEquals(item, null) && item.CanRaiseEvent()) {
                    RaiseMessage(item, itemValueResult, cacheEventArgs);
                }
            }
            RaiseMessages(cacheEventArgs);
        }

        /// <summary>
        /// Tries to destroy every server subscription and returns false if any of them failed; a
        /// failure does not stop the others from being tried.
        /// </summary>
        private bool Destroy()
        {
            bool retValue = true;
            lock (_subscriptionLock) {
                // A snapshot of the keys is needed because DestroySubscription removes entries
                // from the map that is being iterated.
                NetApiOpcDaSubscription[] subscriptionsCopy = _subscribedItemsBySubscription.Keys.ToArray();
                foreach (NetApiOpcDaSubscription subscription in subscriptionsCopy) {
                    if (!DestroySubscription(subscription)) {
                        retValue = false;
                    }
                }
            }
            return retValue;
        }

        // CancelSubscriptionTask
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void CancelSubscriptionTask([CanBeNull] object callDispose)
        {
            // Full teardown: server subscriptions are destroyed, every item handle is invalidated
            // and released, the handle map is emptied, and the owner is told through
            // _subscriptionCanceled. The boxed true from StartCancelTask makes it finish with
            // Dispose; the null from Dispose(true) does not.
            if (_disposed) {
                return;
            }
            lock (_privateActionLock) {
                if (_disposed) {
                    return;
                }

                // The result of Destroy is not checked. Handles are freed and the owner is
                // notified even when some server subscription could not be cancelled.
                Destroy();
                foreach (KeyValuePair<int, NetApiDaItemSubscriptionArguments> kvp in _subscribedItemsByHandles) {
                    // InvalidateHandle returns the handle the item held, or 0 when it had none.
                    // Only non-zero handles go back to the manager.
                    int handle = kvp.Value.InvalidateHandle();
                    if (handle != 0) {
                        _subscriptionHandleManager.FreeHandle(handle);
                    }
                }
                _subscribedItemsByHandles.Clear();
                _subscriptionCanceled(this);

                if ((callDispose is bool) && (bool)callDispose) {
                    // Dispose takes _privateActionLock again on this same thread, which Monitor
                    // allows because the lock is reentrant.
                    Dispose();
                }
            }
        }

        /// <summary>
        /// Rebuilds all subscriptions when the server reports that they should be restored. The old
        /// server-side subscriptions are forgotten rather than cancelled, and the live items are
        /// added again from scratch.
        /// </summary>
        private void RestoreSubscriptions()
        {
            if (_canceled || _disposed) {
                return;
            }
            lock (_privateActionLock) {
                if (_canceled || _disposed) {
                    return;
                }
                // Holding _tasks stops timer callbacks from taking any queued action until the
                // re-add is queued. AddTask below takes the same lock again on this thread.
                lock (_tasks) {
                    List<NetApiDaItemSubscriptionArguments> itemsToWait = new List<NetApiDaItemSubscriptionArguments>();
                    List<NetApiDaItemSubscriptionArguments> itemsToAdd = new List<NetApiDaItemSubscriptionArguments>();
                    foreach (NetApiDaItemSubscriptionArguments item in _subscribedItemsByHandles.Values) {
                        if (!item.IsInvalidOrPermanentError()) {
                            // Items that are waiting to be added or are active get PreparedToAdd
                            // and are re-added. Other items that are neither invalid nor in
                            // permanent error are dropped from the maps and their handles freed,
                            // without any server call. Invalid and permanent-error items remain in
                            // the handle map untouched.
                            if (item.IsWaitingToAddOrActive()) {
                                item.PreparedToAdd();
                                itemsToAdd.Add(item);
                            } else {
                                itemsToWait.Add(item);
                            }
                        }
                    }
                    // Clearing the map detaches every item from its old server subscription
                    // wrapper, so the re-add creates new ones.
                    _subscribedItemsBySubscription.Clear();

                    if (itemsToWait.Any()) {
                        RemoveItemsAndFreeHandles(itemsToWait);
                    }

                    if (itemsToAdd.Any()) {
                        // The re-add is queued with no delay and with ifSameKeyInsertBefore set to
                        // true.
                        AddTask(() => AddItems(itemsToAdd), 0, true);
                    }
                }
            }
        }

        /// <summary>
        /// Called on disconnect. Each server subscription wrapper is marked invalid, while the item
        /// maps are left intact so that RestoreSubscriptions can rebuild from them later.
        /// </summary>
        private void InvalidateSubscriptions()
        {
            if (_canceled || _disposed) {
                return;
            }

            lock (_privateActionLock) {
                if (_canceled || _disposed) {
                    return;
                }
                lock (_tasks) {
                    foreach (NetApiOpcDaSubscription opcSubscription in _subscribedItemsBySubscription.Keys) {
                        opcSubscription.InvalidateSubscription();
                    }
                }
            }
        }

        /// <summary>
        /// Adds items at the server. Items whose group parameters compare equal share one new
        /// server subscription; for example, three items with one parameter set and one item with
        /// another lead to two CreateSubscription calls. Items left unfinished are retried after
        /// TopicRetrialPeriod.
        /// </summary>
        private void AddItems(
            [NotNull] IList<NetApiDaItemSubscriptionArguments> itemsToAdd)
        {
            if (_canceled || _disposed) {
                return;
            }
            lock (_privateActionLock) {
                if (_canceled || _disposed) {
                    return;
                }

                DictionaryWithMultipleItemsForOneKey<NetApiSubscriptionGlobalParameters, NetApiDaItemSubscriptionArguments> itemsByParameters = new DictionaryWithMultipleItemsForOneKey<NetApiSubscriptionGlobalParameters, NetApiDaItemSubscriptionArguments>();
                // The loop runs backwards so that RemoveAt(i) does not shift entries that have not
                // been visited yet.
                for (int i = itemsToAdd.Count - 1; i >= 0; i--) {
                    NetApiDaItemSubscriptionArguments item = itemsToAdd[i];
                    if (!item.IsInvalidOrPermanentError()) {
                        // The first item registered for a handle stays in the map. A later item
                        // with the same handle is still added at the server but is not mapped.
                        if (!_subscribedItemsByHandles.ContainsKey(item.Handle)) {
                            _subscribedItemsByHandles.Add(item.Handle, item);
                        }
                        item.SubscriptionState = NetApiItemSubscriptionState.None;
                        // The grouping key is built from the item's current GroupParameters, not
                        // from any pending GroupParametersToModified.
                        itemsByParameters.Add(new NetApiSubscriptionGlobalParameters(item.GroupParameters), item);
                    } else {
                        itemsToAdd.RemoveAt(i);
                    }
                }
                // The list is emptied here and then refilled with what AddItemsToNewSubscription
                // leaves unfinished. This same list instance is the one the retry action captures.
                itemsToAdd.Clear();

                NetApiCacheEventArgs cacheEventArgs = new NetApiCacheEventArgs();
                foreach (KeyValuePair<NetApiSubscriptionGlobalParameters, List<NetApiDaItemSubscriptionArguments>> keyValue in itemsByParameters) {
                    List<NetApiDaItemSubscriptionArguments> items = keyValue.Value;
                    AddItemsToNewSubscription(keyValue.Key, items, cacheEventArgs);
                    // After the call, each group list holds only its failed and unanswered items,
                    // as arranged by ParseResult.
                    itemsToAdd.AddRange(
                        items);
                }
                RaiseMessages(cacheEventArgs);
            }

            if (itemsToAdd.Any()) {
                // The retry is queued after leaving the lock. The next pass skips permanent-error
                // items through IsInvalidOrPermanentError. Each pass creates new server
                // subscriptions rather than reusing existing ones.
                AddTask(() => AddItems(itemsToAdd), NetApiEasyDAClient.SharedParameters.Client.TopicRetrialPeriod);
            }
        }

        /// <summary>
        /// Adds one parameter group to a newly created server subscription. The server's answers
        /// become item states, and events are collected in cacheEventsArgs.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void AddItemsToNewSubscription(
            [NotNull] NetApiSubscriptionGlobalParameters subscriptionParameters,
            [NotNull] IList<NetApiDaItemSubscriptionArguments> itemsToAdd,
            [NotNull] NetApiCacheEventArgs cacheEventsArgs)
        {
            if (_canceled || _disposed) {
                return;
            }

            List<Item> itemsWorkDa = new List<Item>();
            // The Item array sent to the server is built in reverse list order. ParseResult
            // matches results back by client handle, not by position.
            for (int i = itemsToAdd.Count - 1; i >= 0; i--) {
                NetApiDaItemSubscriptionArguments item = itemsToAdd[i];
                itemsWorkDa.Add(
                    item.Item);
                item.SubscriptionState = NetApiItemSubscriptionState.None;
            }
            if (itemsToAdd.Any()) {
                Exception exception;
                ItemResult[] results = null;
                // A failed create leaves subscription null and results null. ParseResult then
                // reports every item with this exception and marks it for adding again.
                NetApiOpcDaSubscription subscription = CreateSubscription(subscriptionParameters, out exception);
                // Stays 0 unless the server link is reached.
                OpcTechnologies technology = 0;
                if (exception == null) {
                    NetApiOpcDaServerLink serverLink = GetServer(out exception);
                    if (exception == null) {
                        results = serverLink.Server.Subscription_AddItems(subscription, itemsWorkDa.ToArray(), out exception);
                        technology = serverLink.Server.Technology;
                    }
                }
                NetApiEasyDAClient.CheckException(exception, false);
                // On success, items become active and are bound to the new subscription. Failures
                // are marked permanent error and missing results adding error; both stay in the
                // list, and the retry adds only the latter again.
                ParseResult(
                    results, exception, itemsToAdd,
                    false, false, false,
                    succededState: NetApiItemSubscriptionState.Active,
                    unsuccededState: NetApiItemSubscriptionState.PermanentError,
                    unknownState: NetApiItemSubscriptionState.AddingError,
                    succededSetSubscription: true,
                    subscription: subscription,
                    unsuccededRaiseMessage: technology == OpcTechnologies.Ticks,
                    saveItem: true,
                    cacheEventArgs: cacheEventsArgs);
            }
        }

        /// <summary>
        /// Turns handles into items and releases the handles at once, before RemoveItems does the
        /// server removal. Handles not found in the map are ignored.
        /// </summary>
        private void RemoveItemsL1(
            [NotNull] IEnumerable<int> handles)
        {
            if (_canceled || _disposed) {
                return;
            }
            lock (_privateActionLock) {
                if (_canceled || _disposed) {
                    return;
                }
                // Add items to the work list
                List<NetApiDaItemSubscriptionArguments> itemsToRemove = new List<NetApiDaItemSubscriptionArguments>();
                foreach (int handle in handles) {
                    NetApiDaItemSubscriptionArguments subscriptionItem;
                    if (_subscribedItemsByHandles.TryGetValue(handle, out subscriptionItem)) {
                        _subscribedItemsByHandles.Remove(handle);
                        // The map entry is removed before the handle is invalidated, because the
                        // handle is its key.
                        int freeHandle = subscriptionItem.InvalidateHandle();
                        if (freeHandle != 0) {
                            _subscriptionHandleManager.FreeHandle(freeHandle);
                        }
                        itemsToRemove.Add(subscriptionItem);
                    }
                }
                // Calls the private IList overload. The list is changed there and may be captured
                // for a retry.
                RemoveItems(itemsToRemove);
            }
        }

        /// <summary>
        /// Removes items from their server subscriptions. Items that are not subscribed or not
        /// bound to a subscription need no server call: they are dropped from the list and their
        /// handles freed.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void RemoveItems(
            [NotNull] IList<NetApiDaItemSubscriptionArguments> itemsToRemove)
        {
            if (_canceled || _disposed) {
                return;
            }
            lock (_privateActionLock) {
                if (_canceled || _disposed) {
                    return;
                }
                // Find the items to be removed
                DictionaryWithMultipleItemsForOneKey<NetApiOpcDaSubscription, NetApiDaItemSubscriptionArguments> itemsBySubscription =
                    new DictionaryWithMultipleItemsForOneKey<NetApiOpcDaSubscription, NetApiDaItemSubscriptionArguments>();
                for (int i = itemsToRemove.Count - 1; i >= 0; i--) {
                    NetApiDaItemSubscriptionArguments item = itemsToRemove[i];
                    if (item.IsSubscribed() && (item.Subscription != null)) {
                        // Bound items are marked WaitForRemove and grouped by subscription, so
                        // each server subscription gets a single call.
                        item.SubscriptionState = NetApiItemSubscriptionState.WaitForRemove;
                        itemsBySubscription.Add(item.Subscription, item);
                    } else {
                        itemsToRemove.RemoveAt(i);
                        int handle = item.InvalidateHandle();
                        if (handle != 0) {
                            _subscriptionHandleManager.FreeHandle(handle);
                        }
                    }
                }

                if (itemsToRemove.Any()) {
                    // The list is emptied and refilled from the group lists. After each call, a
                    // group list holds only the items whose removal failed or got no answer.
                    itemsToRemove.Clear();
                    NetApiCacheEventArgs cacheEventArgs = new NetApiCacheEventArgs();
                    foreach (KeyValuePair<NetApiOpcDaSubscription, List<NetApiDaItemSubscriptionArguments>> keyValue in itemsBySubscription) {
                        List<NetApiDaItemSubscriptionArguments> items = keyValue.Value;
                        // freeHandleForSucceded is true here, so ParseResult takes successful
                        // removals out of both maps and frees their handles.
                        RemoveItemsFromOneSubscription(keyValue.Key, items, true, cacheEventArgs);
                        itemsToRemove.AddRange(items);
                    }
                    RaiseMessages(cacheEventArgs);
                }

                if (itemsToRemove.Any()) {
                    // Retries after TopicRetrialPeriod, with ifSameKeyInsertBefore set to true.
                    AddTask(() => RemoveItems(itemsToRemove), NetApiEasyDAClient.SharedParameters.Client.TopicRetrialPeriod, true);
                }

                // Runs even when nothing was removed at the server. Emptied server subscriptions
                // are destroyed, and an instance with no items left cancels itself.
                DestroyUnusedSubscriptions();
            }
        }

        /// <summary>
        /// Destroys server subscriptions that have no bound items left. The caller holds
        /// _privateActionLock.
        /// </summary>
        private void DestroyUnusedSubscriptions()
        {
            List<NetApiOpcDaSubscription> subscriptionsToRemove = new List<NetApiOpcDaSubscription>();
            foreach (KeyValuePair<NetApiOpcDaSubscription, List<NetApiDaItemSubscriptionArguments>> keyValue in _subscribedItemsBySubscription) {
                if (keyValue.Value.Count == 0) {
                    subscriptionsToRemove.Add(keyValue.Key);
                }
            }
            // The subscriptions are collected first because DestroySubscription removes entries
            // from the map being enumerated.
            foreach (NetApiOpcDaSubscription subscription in subscriptionsToRemove) {
                this.DestroySubscription(subscription);
            }
            // Cancel this subscription if there are no items
            if (_subscribedItemsByHandles.Count <= 0) {
                // With no items left by handle, the instance cancels itself. CancelSubscription
                // takes lock(this) after the caller's _privateActionLock, the order Dispose also
                // uses, and queues the teardown on the thread pool.
                CancelSubscription();
            }
        }

        /// <summary>
        /// Removes items from one server subscription. freeHandleForSucceded is true on the removal
        /// path, where items leave for good. It is false when ModifyItems removes items only to add
        /// them back with new parameters, so their handles and handle-map entries stay.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void RemoveItemsFromOneSubscription(
            [NotNull] NetApiOpcDaSubscription subscription,
            [NotNull] IList<NetApiDaItemSubscriptionArguments> itemsToRemove,
            bool freeHandleForSucceded,
            [NotNull] NetApiCacheEventArgs cacheEventsArgs)
        {
            if (_canceled || _disposed) {
                return;
            }

            List<ItemIdentifier> itemsWorkDa = new List<ItemIdentifier>();
            for (int i = itemsToRemove.Count - 1; i >= 0; i--) {
                NetApiDaItemSubscriptionArguments item = itemsToRemove[i];
                // Items that are not subscribed are dropped from the list; their handles are freed
                // only on the removal path.
                if (item.IsSubscribed()) {
                    itemsWorkDa.Add(
                        item.Item);
                    item.SubscriptionState = NetApiItemSubscriptionState.WaitForRemove;
                } else {
                    itemsToRemove.RemoveAt(i);
                    if (freeHandleForSucceded) {
                        int handle = item.InvalidateHandle();
                        if (handle != 0) {
                            _subscriptionHandleManager.FreeHandle(handle);
                        }
                    }
                }
            }

            if (itemsToRemove.Any()) {
                Exception exception;
                IdentifiedResult[] results = null;
                NetApiOpcDaServerLink serverLink = GetServer(out exception);
                if (exception == null) {
                    results = serverLink.Server.Subscription_RemoveItems(subscription, itemsWorkDa.ToArray(), out exception);
                }
                NetApiEasyDAClient.CheckException(exception, false);
                // Success marks items Removed and, because the subscription argument is null,
                // unbinds them from their old wrapper in the map. Failed and unanswered items
                // become Invalid, and on return the list holds only those.
                ParseResult(
                    results, exception, itemsToRemove,
                    freeHandleForSucceded, false, false,
                    succededState: NetApiItemSubscriptionState.Removed,
                    unsuccededState: NetApiItemSubscriptionState.Invalid,
                    unknownState: NetApiItemSubscriptionState.Invalid,
                    succededSetSubscription: true,
                    subscription: null,
                    unsuccededRaiseMessage: false,
                    saveItem: false,
                    cacheEventArgs: cacheEventsArgs);
            }
        }

        /// <summary>
        /// Applies pending GroupParametersToModified per server subscription. Items that keep the
        /// subscription's current parameters are modified item by item; the others are removed and
        /// added back, unless the whole subscription can move to their parameters instead. Items
        /// not finished in this pass are retried after TopicRetrialPeriod.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void ModifyItems([NotNull] IList<NetApiDaItemSubscriptionArguments> itemsToModify)
        {
            if (_canceled || _disposed) {
                return;
            }
            lock (_privateActionLock) {
                if (_canceled || _disposed) {
                    return;
                }
                // Find the items to be modified
                DictionaryWithMultipleItemsForOneKey<NetApiOpcDaSubscription, NetApiDaItemSubscriptionArguments> itemsToModifyInSubscription =
                    new DictionaryWithMultipleItemsForOneKey<NetApiOpcDaSubscription, NetApiDaItemSubscriptionArguments>();
                for (int i = itemsToModify.Count - 1; i >= 0; i--) {
                    NetApiDaItemSubscriptionArguments item = itemsToModify[i];
                    // Only items with a valid handle, a bound subscription and pending parameters
                    // take part. The rest are dropped, with no retry, when the list is cleared
                    // below.
                    if (item.IsHandleValid()
                        && item.CanBeModified()
                        && (item.Subscription != null)
                        && (item.GroupParametersToModified != null))
                    {
                        itemsToModifyInSubscription.Add(item.Subscription, item);
                    }
                }
                itemsToModify.Clear();

                NetApiCacheEventArgs cacheEventArgs = new NetApiCacheEventArgs();
                foreach (KeyValuePair<NetApiOpcDaSubscription, List<NetApiDaItemSubscriptionArguments>> keyValuePair in itemsToModifyInSubscription) {
                    NetApiOpcDaSubscription subscription = keyValuePair.Key;
                    List<NetApiDaItemSubscriptionArguments> items = keyValuePair.Value;
                    DictionaryWithMultipleItemsForOneKey<NetApiSubscriptionGlobalParameters, NetApiDaItemSubscriptionArguments> itemsByParameters =
                        new DictionaryWithMultipleItemsForOneKey<NetApiSubscriptionGlobalParameters, NetApiDaItemSubscriptionArguments>();
                    List<NetApiDaItemSubscriptionArguments> itemsWithSameGroupParameters =
                        new List<NetApiDaItemSubscriptionArguments>();
                    // Splits the requested items of this subscription into two sets: those whose
                    // pending parameters equal the subscription's current ones, and the rest
                    // grouped by their new parameters.
                    for (int i = items.Count - 1; i >= 0; i--) {
                        NetApiDaItemSubscriptionArguments item = items[i];
                        if (item.GroupParametersToModified != null) {
                            NetApiSubscriptionGlobalParameters groupParameters = new NetApiSubscriptionGlobalParameters(item.GroupParametersToModified);
                            if (subscription.Parameters.Equals(groupParameters)) {
                                itemsWithSameGroupParameters.Add(item);
                            } else {
                                itemsByParameters.Add(groupParameters, item);
                            }
                        }
                    }

                    // True when no requested item keeps the subscription's current parameters.
                    bool modifyWholeSubscription = itemsWithSameGroupParameters.Count <= 0;
                    List<NetApiDaItemSubscriptionArguments> subscriptionItems;
                    // Also true when the subscription holds items outside this request, because a
                    // state change for the subscription would affect them too.
                    if (!modifyWholeSubscription && _subscribedItemsBySubscription.TryGetValue(subscription, out subscriptionItems))
                    {
                        if (subscriptionItems.Any(subscriptionItem => !items.Contains(subscriptionItem)))
                        {
                            modifyWholeSubscription = true;
                        }
                    }

                    // Find items to modify:
                    List<NetApiDaItemSubscriptionArguments> itemsToModifySubscription = new List<NetApiDaItemSubscriptionArguments>();
                    NetApiSubscriptionGlobalParameters newSubscriptionGlobalParametersToModified = null;
                    // When true, the subscription keeps its parameters and only the items already
                    // matching them are modified in place. When false, all its items are in the
                    // request, so the subscription itself takes the first parameter group
                    // enumerated, which then stays. For example, a subscription at 1000 ms holding
                    // only A (kept at 1000 ms) and B (asking for 500 ms) is switched to 500 ms
                    // with B kept, while A is removed and re-added.
                    if (modifyWholeSubscription) {
                        itemsToModifySubscription = itemsWithSameGroupParameters;
                    } else if (itemsByParameters.Any()) {
                        var keyValuePair0 = itemsByParameters.ElementAt(0);
                        newSubscriptionGlobalParametersToModified = keyValuePair0.Key;
                        itemsToModifySubscription = itemsByParameters.ElementAt(0).Value;
                    }

                    // Every requested item outside the kept group is removed from the server
                    // subscription and added back. When no group was chosen, that means all of
                    // them.
                    List<NetApiDaItemSubscriptionArguments> itemsToModifyWithParameters = new List<NetApiDaItemSubscriptionArguments>(items);
                    itemsToModifyWithParameters.RemoveRange(itemsToModifySubscription);
                    List<NetApiDaItemSubscriptionArguments> itemsToAdd = new List<NetApiDaItemSubscriptionArguments>(itemsToModifyWithParameters);

                    bool modifyWithParameters = true;
                    // Handles stay because freeHandleForSucceded is false. Afterwards, the list
                    // holds only the items whose removal failed or got no answer.
                    RemoveItemsFromOneSubscription(keyValuePair.Key, itemsToModifyWithParameters, false, cacheEventArgs);
                    // It is better to change parameters together with items
                    // Than change parameters only
                    if (itemsToModifyWithParameters.Any()) {
                        // Those failed items go to the retry list instead of being re-added, and
                        // the state change for the kept group is skipped in this pass.
                        itemsToModify.AddRange(
                            itemsToModifyWithParameters);

                        itemsToAdd.RemoveRange(
                            itemsToModifyWithParameters);

                        modifyWithParameters = false;
                    }
                    if (itemsToAdd.Any()) {
                        // Items whose removal succeeded are prepared and re-added with no delay.
                        foreach (NetApiDaItemSubscriptionArguments item in itemsToAdd) {
                            item.PreparedToAdd();
                        }
                        AddTask(() => AddItems(itemsToAdd), 0);
                    }

                    // Change parameters only
                    if (modifyWithParameters) {
                        bool result = true;
                        // Modify the whole subscription
                        if (newSubscriptionGlobalParametersToModified != null) {
                            // The subscription-wide state change runs first. Item-level changes
                            // for the kept group run only if it succeeded or none was needed.
                            result = ModifyItemsForOneSubscription(subscription, newSubscriptionGlobalParametersToModified, cacheEventArgs);
                        }
                        if (result && itemsToModifySubscription.Any()) {
                            ModifyItemsForOneSubscription(subscription, itemsToModifySubscription, cacheEventArgs);
                        }
                        // Whatever is left to retry goes into the retry list: the failed or
                        // unanswered items after an item-level modify, or the whole kept group if
                        // the state change failed.
                        itemsToModify.AddRange(
                            itemsToModifySubscription);
                    }
                }
                RaiseMessages(cacheEventArgs);

                if (itemsToModify.Any()) {
                    // The retry reuses the same itemsToModify list instance.
                    AddTask(() => ModifyItems(itemsToModify), NetApiEasyDAClient.SharedParameters.Client.TopicRetrialPeriod);
                }
            }
        }

        /// <summary>
        /// Item-level modify within one server subscription. Items that cannot be modified, or for
        /// which PrepareToModifyItem returns false, are dropped from the list.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void ModifyItemsForOneSubscription(
            [NotNull] NetApiOpcDaSubscription subscription,
            [NotNull] IList<NetApiDaItemSubscriptionArguments> itemsToModify,
            [NotNull] NetApiCacheEventArgs cacheEventsArgs)
        {
            if (_canceled || _disposed) {
                return;
            }
            List<Item> itemsWorkDa = new List<Item>();
            for (int i = itemsToModify.Count - 1; i >= 0; i--) {
                NetApiDaItemSubscriptionArguments item = itemsToModify[i];
                if (item.CanBeModified() && item.PrepareToModifyItem())
                {
                    itemsWorkDa.Add(
                        item.Item);
                } else {
                    itemsToModify.RemoveAt(i);
                }
            }

            if (itemsToModify.Any()) {
                Exception exception;
                ItemResult[] results = null;
                NetApiOpcDaServerLink serverLink = GetServer(out exception);
                if (exception == null) {
                    results = serverLink.Server.Subscription_ModifyItems(subscription,
                        128,
                        itemsWorkDa.ToArray(), out exception);
                }
                NetApiEasyDAClient.CheckException(exception, false);
                // All three states are None, so ParseResult leaves item states alone, while
                // saveItem stores the server's Item for each success. Successful items leave the
                // list; failed and unanswered items stay in it.
                ParseResult(
                    results, exception, itemsToModify,
                    false, false, false,
                    succededState: NetApiItemSubscriptionState.None,
                    unsuccededState: NetApiItemSubscriptionState.None,
                    unknownState: NetApiItemSubscriptionState.None,
                    succededSetSubscription: false,
                    subscription: null,
                    unsuccededRaiseMessage: false,
                    saveItem: true,
                    cacheEventArgs: cacheEventsArgs);
                // Every item still in the list, whether failed or unanswered, gets
                // RevertModifyItem, so only changes the server accepted are kept.
                foreach (NetApiDaItemSubscriptionArguments item in itemsToModify)
                {
                    item.RevertModifyItem();
                }
            }
        }

        /// <summary>
        /// Changes the update rate and locale of a whole server subscription. It returns false with
        /// no server call when canceled or disposed. It also returns false, after raising an error
        /// event for each bound item, when the change fails.
        /// </summary>
        private bool ModifyItemsForOneSubscription(
            [NotNull] NetApiOpcDaSubscription subscription,
            [NotNull] NetApiSubscriptionGlobalParameters parameters,
            [NotNull] NetApiCacheEventArgs cacheEventsArgs)
        {
            if (_canceled || _disposed) {
                return false;
            }

            List<NetApiDaItemSubscriptionArguments> itemsInSubscription;
            if (!_subscribedItemsBySubscription.TryGetValue(subscription, out itemsInSubscription)) {
                itemsInSubscription = new List<NetApiDaItemSubscriptionArguments>();
            }
            // The new parameters are written into each bound item's GroupParameters before the
            // server call. On failure, the branch below writes the subscription's unchanged
            // parameters back.
            foreach (NetApiDaItemSubscriptionArguments item in itemsInSubscription) {
                parameters.SetToGroupParameters(item.GroupParameters);
            }
            Exception exception;
            NetApiOpcDaServerLink serverLink = GetServer(out exception);
            if (exception == null) {
                string localeId = serverLink.ToLocale(parameters.Locale, out exception);
                if (exception == null) {
                    SubscriptionState subscriptionStateOut = serverLink.Server.Subscription_ModifyState(subscription,
                        20, new SubscriptionState {
                            UpdateRate = parameters.UpdateRate,
                            Locale = localeId
                        }, out exception);
                    if (exception == null) {
                        // Uses the same locale round trip as CreateSubscription: the caller's
                        // numeric locale is kept when the server echoes the string.
                        long localeIdLCID = (localeId == subscriptionStateOut.Locale)
                            ? parameters.Locale
                            : serverLink.GetLocale(subscriptionStateOut.Locale);
                        subscription.SetParameters(new NetApiSubscriptionGlobalParameters(subscriptionStateOut.UpdateRate, localeIdLCID));
                    }
                }
            }
            NetApiEasyDAClient.CheckException(exception, false);
            if (exception != null) {
                foreach (NetApiDaItemSubscriptionArguments item in itemsInSubscription) {
                    subscription.Parameters.SetToGroupParameters(item.GroupParameters);
                    RaiseMessage(item, exception, cacheEventsArgs);
                }
                return false;
            }
            // On success, the wrapper ends up holding the requested parameters.
            subscription.SetParameters(parameters);
            return true;
        }

        /// <summary>
        /// Shared result handler for add, remove and modify. Results are matched to items through
        /// ClientHandle, only items still in itemsToWork are touched, and each handled item leaves
        /// the list. On return, the list holds the unanswered items followed by the failed ones,
        /// which callers retry. For example, if three items are sent and two results come back, one
        /// success and one failure: the success leaves, the failure is appended back, and the third
        /// gets unknownState and an event.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void ParseResult<TResult>(
            [CanBeNull] IEnumerable<TResult> results,
            [CanBeNull] Exception exception,
            [NotNull] ICollection<NetApiDaItemSubscriptionArguments> itemsToWork,
            bool succededRemove,
            bool unsuccededRemove,
            bool unknownRemove,
            NetApiItemSubscriptionState succededState,
            NetApiItemSubscriptionState unsuccededState,
            NetApiItemSubscriptionState unknownState,
            bool succededSetSubscription,
            [CanBeNull] NetApiOpcDaSubscription subscription,
            bool unsuccededRaiseMessage,
            bool saveItem,
            [CanBeNull] NetApiCacheEventArgs cacheEventArgs)
            where TResult : ItemIdentifier, IResult
        {
            // Without a caller batch, a local one is used and raised at the end; with a caller
            // batch, the caller raises it.
            NetApiCacheEventArgs cacheEventArguments = cacheEventArgs ?? new NetApiCacheEventArgs();
            List<NetApiDaItemSubscriptionArguments> itemsToRemove = new List<NetApiDaItemSubscriptionArguments>();
            List<NetApiDaItemSubscriptionArguments> itemErrors = new List<NetApiDaItemSubscriptionArguments>();
            if (results != null) {
                foreach (TResult itemIdentifier in results) {
                    if (itemIdentifier != null) {
                        NetApiDaItemSubscriptionArguments item = itemIdentifier.ClientHandle as NetApiDaItemSubscriptionArguments;
                        if (!ReferenceEquals(item, null) && itemsToWork.Contains(itemIdentifier.ClientHandle)) {
                            OperationResult operationResult = NetApiEasyToOpcNetApi.ToOperationResult(itemIdentifier, item.State, null, NetApiEasyToOpcNetApi.SubscriptionOperationErrorCode, false);
                            if (operationResult.Succeeded) {
                                if (saveItem) {
                                    item.SaveItem(itemIdentifier as Item);
                                }
                                if (succededState != NetApiItemSubscriptionState.None) {
                                    item.SubscriptionState = succededState;
                                }
                                // Rebinding moves the item out of its old wrapper's list and into
                                // the given subscription's list. A null subscription just unbinds
                                // it.
                                if (succededSetSubscription) {
                                    NetApiOpcDaSubscription itemSubscription = item.Subscription;
                                    if (itemSubscription != null) {
                                        _subscribedItemsBySubscription.Remove(itemSubscription, item);
                                    }
                                    item.Subscription = subscription;
                                    if (subscription != null) {
                                        _subscribedItemsBySubscription.Add(subscription, item);
                                    }
                                }
                                if (succededRemove) {
                                    itemsToRemove.Add(item);
                                }
                            } else {
                                if (unsuccededState != NetApiItemSubscriptionState.None) {
                                    item.SubscriptionState = unsuccededState;
                                }
                                if (unsuccededRemove) {
                                    itemsToRemove.Add(item);
                                }
                                itemErrors.Add(item);
                                // The failure event is raised with onlyIfIsNotSucceded set to
                                // true.
                                if (unsuccededRaiseMessage) {
                                    RaiseMessage(item, operationResult, true, cacheEventArguments);
                                }
                            }
                            // Removing handled items leaves in itemsToWork exactly those the
                            // server did not answer.
                            itemsToWork.Remove(item);
                        }
                    }
                }
            }
            if (unknownRemove) {
                itemsToRemove.AddRange(
                    itemsToWork);
            }
            if (itemsToWork.Any()) {
                foreach (NetApiDaItemSubscriptionArguments item in itemsToWork) {
                    if (unknownState != NetApiItemSubscriptionState.None) {
                        item.SubscriptionState = unknownState;
                    }
                    // Each unanswered item gets an event carrying the common exception. When there
                    // are neither results nor an exception, the event is built with
                    // itemNotReturned set to true.
                    RaiseMessage(
                        item,
                        exception, (results == null) && (exception == null), cacheEventArguments);
                }
            }
            // Items marked for removal leave both maps and give back their handles.
            if (itemsToRemove.Any()) {
                // Remove from dictionaries and free the handles
                RemoveItemsAndFreeHandles(itemsToRemove);
            }
            if (cacheEventArgs == null) {
                RaiseMessages(cacheEventArguments);
            }
            // Failed items are appended after the unanswered ones, so the caller can retry both.
            itemsToWork.AddRange(
                itemErrors);
        }

        /// <summary>
        /// Applies RemoveItemAndFreeHandles to each item in turn.
        /// </summary>
        private void RemoveItemsAndFreeHandles([NotNull] IEnumerable<NetApiDaItemSubscriptionArguments> items)
        {
            foreach (NetApiDaItemSubscriptionArguments item in items) {
                RemoveItemAndFreeHandles(item);
            }
        }

        /// <summary>
        /// Removes an item from both maps and frees its handle. A Handle of 0 means the item has no
        /// handle-map entry. The handle is used as a key before InvalidateHandle clears it.
        /// </summary>
        private void RemoveItemAndFreeHandles([NotNull] NetApiDaItemSubscriptionArguments item)
        {
            if (item.Handle != 0) {
                _subscribedItemsByHandles.Remove(item.Handle);
            }
            if (item.Subscription != null) {
                _subscribedItemsBySubscription.Remove(item.Subscription, item);
            }
            int handle = item.InvalidateHandle();
            if (handle != 0) {
                _subscriptionHandleManager.FreeHandle(handle);
            }
        }

        // GetServer
        [NotNull]
        private NetApiOpcDaServerLink GetServer([CanBeNull] out Exception exception)
        {
            // The link is created once, on first use, with OnServerStatusChanged as its status
            // callback, and Connect is called on every call. The link is returned even when
            // Connect fails, so callers must check exception. _lastTechnology is refreshed here
            // for converting values in the data callback.
            lock (_serverLock) {
                if (_server == null) {
                    _server = _opcServerCache.CreateOpcServerLink(_serverDescriptor, _netApiEasyDAClient, OnServerStatusChanged);
                }
                _lastTechnology = _server.Server.Technology;
                _server.Connect(out exception);
                return _server;
            }
        }

        /// <summary>
        /// Reports errors for a list of items under _privateActionLock. Items missing from the
        /// handle map are added to it, so a later removal or cancel frees them.
        /// </summary>
        private void EventItems(
            [NotNull] IList<NetApiDaItemSubscriptionArguments> itemsToEvent,
            [CanBeNull] Exception commonException)
        {
            lock (_privateActionLock) {
                NetApiCacheEventArgs cacheEventArgs = new NetApiCacheEventArgs();
                for (int i = itemsToEvent.Count - 1; i >= 0; i--) {
                    NetApiDaItemSubscriptionArguments item = itemsToEvent[i];
                    if (!_subscribedItemsByHandles.ContainsKey(item.Handle)) {
                        _subscribedItemsByHandles.Add(item.Handle, item);
                    }
                    // With a common exception, every item gets it. Otherwise, only items that
                    // carry their own exception and are still PermanentErrorToEvent are reported;
                    // moving them to PermanentError stops a second run from reporting them again.
                    if (commonException != null) {
                        RaiseMessage(item, commonException, cacheEventArgs);
                    } else if ((item.Exception != null) &&
                        (item.SubscriptionState == NetApiItemSubscriptionState.PermanentErrorToEvent))
                    {
                        RaiseMessage(item, item.Exception, cacheEventArgs);
                        item.SubscriptionState = NetApiItemSubscriptionState.PermanentError;
                    }
                }
                RaiseMessages(cacheEventArgs);
            }
        }

        /// <summary>
        /// Builds an OperationResult with no result object, only the exception and the
        /// itemNotReturned flag, and raises it even if it counts as success.
        /// </summary>
        private void RaiseMessage(
            [NotNull] NetApiDaItemSubscriptionArguments opcItem,
            [CanBeNull] Exception exception,
            bool itemNotReturned,
            [CanBeNull] NetApiCacheEventArgs cacheEventArgs)
        {
            RaiseMessage(opcItem, NetApiEasyToOpcNetApi.ToOperationResult(null, opcItem.State, exception, NetApiEasyToOpcNetApi.SubscriptionOperationErrorCode, itemNotReturned: itemNotReturned), false, cacheEventArgs);
        }

        /// <summary>
        /// Shorthand for an error event with itemNotReturned set to false.
        /// </summary>
        private void RaiseMessage(
            [NotNull] NetApiDaItemSubscriptionArguments opcItem,
            [NotNull] Exception exception,
            [CanBeNull] NetApiCacheEventArgs cacheEventArgs)
        {
            RaiseMessage(opcItem, exception, false, cacheEventArgs);
        }

        private void RaiseMessage(
            [NotNull] NetApiDaItemSubscriptionArguments opcItem,
            [NotNull] OperationResult operationResult,
            bool onlyIfIsNotSucceded,
            [CanBeNull] NetApiCacheEventArgs cacheEventArgs)
        {
            // Events are suppressed for items whose handle was invalidated, so items that were
            // removed or cancelled stop reporting.
            if (onlyIfIsNotSucceded && operationResult.Succeeded) {
                return;
            }
            if (!opcItem.IsHandleValid()) {
                return;
            }
            // Each event gets its own descriptor and parameter objects built from the item's, plus
            // the item's handle, exception and error code.
            ServerDescriptor serverDescriptor = new ServerDescriptor(opcItem.ServerDescriptor);
            DAItemDescriptor daItemDescriptor = new DAItemDescriptor(opcItem.ItemDescriptor);
            DAGroupParameters groupParameters = new DAGroupParameters(opcItem.GroupParameters);
            Object state = opcItem.State;
            EasyDAItemSubscriptionArguments easyDAItemSubscriptionArguments =
                new EasyDAItemSubscriptionArguments(serverDescriptor, daItemDescriptor, groupParameters, null, state);
            EasyDAItemChangedEventArgs easyDAItemChangedEventArgs =
                new EasyDAItemChangedEventArgs(easyDAItemSubscriptionArguments, opcItem.Handle) {
                    Exception = operationResult.Exception,
                    ErrorCode = operationResult.ErrorCode
                };
            RaiseMessage(opcItem, easyDAItemChangedEventArgs, cacheEventArgs);
        }

        private void RaiseMessage(
            [NotNull] NetApiDaItemSubscriptionArguments opcItem,
            [NotNull] ItemValueResult itemValueResult,
            [CanBeNull] NetApiCacheEventArgs cacheEventArgs)
        {
            if (!opcItem.IsHandleValid()) {
                return;
            }
            // Converts the server value into a value, timestamp and quality result, using the
            // technology recorded by the last GetServer call. The event's state object comes from
            // this conversion.
            DAVtqResult daVtqResult = NetApiEasyToOpcNetApi.ToDAVtqResult(opcItem.State, itemValueResult, -1, _lastTechnology);
            ServerDescriptor serverDescriptor = new ServerDescriptor(opcItem.ServerDescriptor);
            DAItemDescriptor daItemDescriptor = new DAItemDescriptor(opcItem.ItemDescriptor);
            DAGroupParameters groupParameters = new DAGroupParameters(opcItem.GroupParameters);
            Object state = daVtqResult.State;
            EasyDAItemSubscriptionArguments easyDAItemSubscriptionArguments =
                new EasyDAItemSubscriptionArguments(serverDescriptor,daItemDescriptor, groupParameters, null, state);
            EasyDAItemChangedEventArgs easyDAItemChangedEventArgs =
                new EasyDAItemChangedEventArgs(easyDAItemSubscriptionArguments, opcItem.Handle) {
                    Exception = daVtqResult.Exception,
                    ErrorCode = daVtqResult.ErrorCode,
                    Vtq = daVtqResult.Vtq
                };
            RaiseMessage(opcItem, easyDAItemChangedEventArgs,  cacheEventArgs);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void RaiseMessage(
            [NotNull] NetApiDaItemSubscriptionArguments opcItem,
            [NotNull] EasyDAItemChangedEventArgs e,
            [CanBeNull] NetApiCacheEventArgs cacheEventArgs)
        {
            // With a batch, the event and the item's callback are stored for later. Without one,
            // the callback runs first and then ItemChanged; exceptions from the callback are
            // swallowed so ItemChanged still runs.
            if (cacheEventArgs != null) {
                cacheEventArgs.Add(e, opcItem.Callback);
                return;
            }
            if (opcItem.Callback != null) {
                try {
                    opcItem.Callback(_netApiEasyDAClient, e);
                } catch {
                }
            }
            OnItemChanged(_netApiEasyDAClient, e);
        }

        public void RaiseMessages([NotNull] NetApiCacheEventArgs cacheEventArgs)
        {
            // The batch delivers its own events, and OnItemChanged is handed over for the
            // ItemChanged part.
            cacheEventArgs.RaiseMessages(_netApiEasyDAClient, OnItemChanged);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void OnItemChanged(
            [NotNull] object sender,
            [NotNull] EasyDAItemChangedEventArgs easyDAItemChangedEventArgs)
        {
            // Handler exceptions are swallowed, so a failing subscriber cannot break the timer
            // thread or the server callback that raised the event.
            EasyDAItemChangedEventHandler d = _itemChanged;
            if (d == null) {
                return;
            }
            try {
                d(sender, easyDAItemChangedEventArgs);
            } catch {
            }
        }

        /// <summary>
        /// Status callback from the link created in GetServer. A disconnect invalidates the server
        /// subscriptions. An OK status restores them when asked and raises nothing else. An error
        /// status raises events only when the status actually changed, so a repeated error is not
        /// reported again.
        /// </summary>
        private void OnServerStatusChanged([NotNull] object sender, [NotNull] NetApiOpcDaServerStatusEventArgs e)
        {
            if (e.ServerDisconnected) {
                InvalidateSubscriptions();
            }
            if (e.ServerStatus.IsOk) {
                if (e.RestoreSubscription) {
                    RestoreSubscriptions();
                }
                return;
            }
            if (!e.ServerStatusChanged) {
                return;
            }
            // The status exception goes, in one batch, to each item whose state allows events.
            Exception exception = e.ServerStatus.StatusException;

            if (_canceled || _disposed) {
                return;
            }
            lock (_privateActionLock) {
                if (_canceled || _disposed) {
                    return;
                }
                NetApiCacheEventArgs cacheEventArgs = new NetApiCacheEventArgs();
                foreach (KeyValuePair<int, NetApiDaItemSubscriptionArguments> keyValuePair in _subscribedItemsByHandles) {
                    NetApiDaItemSubscriptionArguments item = keyValuePair.Value;
                    if (item.CanRaiseEvent())
                    {
                        RaiseMessage(item, exception, cacheEventArgs);
                    }
                }
                RaiseMessages(cacheEventArgs);
            }
        }

        #endregion

        #region Private fields

        /// <summary>
        /// Created lazily by GetServer and disposed and cleared by Dispose(true); it is read and
        /// written only under _serverLock.
        /// </summary>
        [CanBeNull]
        private NetApiOpcDaServerLink _server;

        /// <summary>
        /// Written by GetServer and read without a lock by the data callback when converting
        /// values.
        /// </summary>
        private OpcTechnologies _lastTechnology;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ServerDescriptor _serverDescriptor;

        [NotNull]
        private readonly NetApiEasyDAClient _netApiEasyDAClient;

        [NotNull]
        private readonly NetApiOpcServerCache _opcServerCache;

        /// <summary>
        /// Read without locks by every entry point and action; volatile makes a change made on
        /// another thread visible immediately. Once set to true it is never reset.
        /// </summary>
        private volatile bool _canceled;

        /// <summary>
        /// Stays 0 until Dispose(bool) first runs, when Interlocked.Exchange flips it to 1.
        /// </summary>
        private int _disposeEntered;

        /// <summary>
        /// Set at the end of Dispose(bool). Like _canceled, it is checked both outside and inside
        /// the locks.
        /// </summary>
        private volatile bool _disposed;

        [NotNull]
        private readonly Timer _timer;

        /// <summary>
        /// Gets handle assignment from the public AddItems and unassignment from the public
        /// RemoveItems, plus FreeHandle whenever an item's handle is invalidated.
        /// </summary>
        [NotNull]
        private readonly NetApiSubscriptionHandleManager _subscriptionHandleManager;

        [NotNull]
        private readonly Action<NetApiSubscription> _subscriptionCanceled;

        [NotNull]
        private readonly object _serverLock = new object();

        /// <summary>
        /// Serializes all actions that touch the item maps and the server. Where lock(this) is also
        /// needed, this lock is taken first.
        /// </summary>
        [NotNull]
        private readonly object _privateActionLock = new object();

        /// <summary>
        /// Maps each server subscription wrapper to the items bound to it. It changes in
        /// CreateSubscription, DestroySubscription, ParseResult rebinding,
        /// RemoveItemAndFreeHandles, and the clear in RestoreSubscriptions.
        /// </summary>
        [NotNull]
        private readonly DictionaryWithMultipleItemsForOneKey<NetApiOpcDaSubscription, NetApiDaItemSubscriptionArguments> _subscribedItemsBySubscription = new DictionaryWithMultipleItemsForOneKey<NetApiOpcDaSubscription, NetApiDaItemSubscriptionArguments>();

        /// <summary>
        /// Taken only by Destroy.
        /// </summary>
        [NotNull]
        private readonly object _subscriptionLock = new object();

        /// <summary>
        /// Maps each handle to its item arguments. It is the registry of the items this instance
        /// owns, including items in error.
        /// </summary>
        [NotNull]
        private readonly Dictionary<int, NetApiDaItemSubscriptionArguments> _subscribedItemsByHandles = new Dictionary<int, NetApiDaItemSubscriptionArguments>();

        /// <summary>
        /// Pending actions ordered by due time, with the head being the next to run. Access is
        /// guarded by locking the list itself.
        /// </summary>
        [NotNull]
        private readonly SortedListWithSameKey<TickCountWithPeriod, Action> _tasks = new SortedListWithSameKey<TickCountWithPeriod, Action>();

        /// <summary>
        /// Serializes Timer.Change calls. It is taken only inside the _tasks lock: in AddTask,
        /// StartCanceling and OnTimer.
        /// </summary>
        [NotNull]
        private readonly object _timerLock = new object();

        #endregion
    }
}
