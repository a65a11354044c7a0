/*
 * Acts as an OPC Data Access client by checking arguments, rejecting calls once disposal has
 * begun, and passing the work to a NetApiEasyToOpcNetApi translator. Batch calls are split into
 * groups, by server descriptor, by owning subscription or by a multiple-properties key, and each
 * group goes to the translator in one call. A single NetApiSubscriptionHandleManager is shared
 * with the translator: this class allocates handles from it and reads snapshots of it to map each
 * handle back to its subscription. The translator's ItemChanged events are raised again as this
 * component's ItemChanged, with this component as sender. BrowseServers and BrowseAccessPaths
 * never reach the translator; they only produce exceptions or empty results.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Engine;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.NetApi.DataAccess
{
    /// <summary>
    /// An OPC-DA client component.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Api")]
    [ToolboxItem(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.VSI", "CX5207:DesignerImpliesDesignable")]
    public class NetApiEasyDAClient : Component, IEasyDAClient, IEasyDAClientSettings
    {
        /// <summary>
        /// Base value for subscription handles: it is passed to the handle manager and is the lower
        /// bound that HandleRanges reports.
        /// </summary>
        private const int HandleOffset = -2134897664;

        /// <summary>
        /// Shared with the translator through its constructor, so handles allocated here are the
        /// ones the translator's subscriptions are recorded under. The change and unsubscribe
        /// methods read snapshots of it to find each handle's subscription.
        /// </summary>
        [NotNull]
        private readonly NetApiSubscriptionHandleManager _subscriptionHandleManager
            = new NetApiSubscriptionHandleManager(HandleOffset);

        /// <summary>
        /// Receives every browse, read, write and subscription call that this class forwards, and
        /// is the source of item change events. Created once in the constructor and disposed in
        /// Dispose.
        /// </summary>
        [NotNull]
        private readonly NetApiEasyToOpcNetApi _netApiEasyToOpc;

        /// <summary>
        /// Set as soon as Dispose starts, so public operations arriving during teardown are
        /// rejected with ObjectDisposedException, not only those arriving after it.
        /// </summary>
        private volatile bool _disposing;
        /// <summary>
        /// Set only after the translator has been unhooked and disposed; each public operation
        /// checks both flags.
        /// </summary>
        private volatile bool _disposed;

        /// <summary>
        /// 1, if <see cref="Dispose" /> has been entered; zero otherwise.
        /// </summary>
        private int _disposeEntered;

        /// <summary>
        /// Backing field for InstanceParameters; the setter rejects null.
        /// </summary>
        private EasyDAInstanceParameters _instanceParameters;

        /// <summary>
        /// Backing field for IsolatedParameters; the setter rejects null.
        /// </summary>
        private EasyDAAdaptableParameters _isolatedParameters;

        // For isolation
        private readonly Guid _instanceGuid = Guid.NewGuid();

        /// <summary>
        /// Initializes a new instance of the <see cref="NetApiEasyDAClient" /> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public NetApiEasyDAClient()
        {
            {
                // Both parameter properties are assigned before the translator is built with this,
                // so they are already non-null when the translator receives the instance.
                InstanceParameters = EasyDAInstanceParameters.Default;
                IsolatedParameters = new EasyDAAdaptableParameters();

                _netApiEasyToOpc = new NetApiEasyToOpcNetApi(this, _subscriptionHandleManager);
                // Routes translator events through OnItemChanged; Dispose removes this handler
                // before disposing the translator.
                _netApiEasyToOpc.ItemChanged += OnItemChanged;
            }
        }

        /// <summary>
        /// Initializes the <see cref="NetApiEasyDAClient" /> class.
        /// </summary>
        static NetApiEasyDAClient()
        {
            // Static defaults are shared by every instance and are set once, before any instance
            // is created.
            AdaptableParameters = EasyDAAdaptableParameters.Default;
            SharedParameters = EasyDASharedParameters.Default;
        }

        /// <summary>
        /// Adaptable parameters for non-isolated client objects.
        /// </summary>
        [Description("Adaptable parameters for non-isolated client objects.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public static EasyDAAdaptableParameters AdaptableParameters { get; set; }

        /// <summary>
        /// Settings that are always shared by all instances of the component.
        /// </summary>
        [Description("Parameters that are always shared by all instances of the component.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public static EasyDASharedParameters SharedParameters { get; set; }

        /// <summary>
        /// Non-isolated instances all report Guid.Empty; isolated ones report the random Guid
        /// created for this instance.
        /// </summary>
        public Guid IsolatedGuid
        {
            get { return Isolated ? _instanceGuid : Guid.Empty; }
        }

        public IEnumerable<Range<int>> HandleRanges
        {
            get
            {
                // One inclusive range starting at HandleOffset: -2134897664 + 0x0FFFFFFF
                // (268435455) gives an upper bound of -1866462209. Both ends are negative, so the
                // sum does not overflow.
                return new[] { Range.Create(HandleOffset, HandleOffset + 0x0FFFFFFF) };
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public OpcTechnologies SupportedTechnologies
        {
            // Mask used by CheckServerDescriptor to accept or reject a descriptor's technology.
            get { return OpcTechnologies.Com | OpcTechnologies.Xml; }
        }

        public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            // Browsing servers never yields elements. Each requested technology flag adds an
            // exception: Com adds a NotImplementedException and Xml adds a NotSupportedException.
            Contract.Requires<ArgumentNullException>(location != null);

            List<Exception> exceptionList = new List<Exception>();

            if ((technologies & OpcTechnologies.Com) != 0)
            {
                exceptionList.Add(new NotImplementedException(string.Format(CultureInfo.CurrentCulture,
                    Resource1.NetApiEasyDAClient_BrowseServers_OPCCOMNotImplemented_TextFormat, location)));
            }

            if ((technologies & OpcTechnologies.Xml) != 0)
            {
                exceptionList.Add(new NotSupportedException(string.Format(CultureInfo.CurrentCulture,
                    Resource1.NetApiEasyDAClient_BrowseServers_OPCXMLDANotSupported_TextFormat, location)));
            }

            // Process accumulated exceptions
            CheckException(exceptionList.SingleOrAggregate(), isOtherMethod: true);

            // Reached only when CheckException threw nothing, for example when neither the Com nor
            // the Xml flag was requested.
            ServerElementCollection serverElements = ServerElementCollection.Empty;

            return serverElements;
        }

        public DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor,
            DABrowseParameters browseParameters)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null);
            Contract.Requires<ArgumentNullException>(parentNodeDescriptor != null);
            Contract.Requires<ArgumentNullException>(browseParameters != null);

            // Same guard as the other forwarding methods: it applies both while disposing and
            // after disposal.
            if (_disposing || _disposed)
                throw new ObjectDisposedException(GetType().FullName);

            DANodeElementCollection nodeElements = _netApiEasyToOpc.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);

            return nodeElements;
        }

        public string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null);
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null);

            // Processing "expected" conditions

            CheckException(CheckServerDescriptor(serverDescriptor), isOtherMethod: true);

            string[] accessPaths = new string[0];

            return accessPaths;
        }

        public DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null);
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null);

            if (_disposing || _disposed)
                throw new ObjectDisposedException(GetType().FullName);

            DAPropertyElementCollection propertyElements = _netApiEasyToOpc.BrowseProperties(serverDescriptor, nodeDescriptor);

            return propertyElements;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            // Validation happens in order: null array, null elements, disposal. Nothing is
            // allocated until all three pass.
            Contract.Requires<ArgumentNullException>(itemSubscriptionArgumentsArray != null);
            Contract.Requires<ArgumentException>((itemSubscriptionArgumentsArray == null) ||
                Contract.ForAll(itemSubscriptionArgumentsArray, elem => elem != null));

            if (_disposing || _disposed)
                throw new ObjectDisposedException(GetType().FullName);

            // Generate guids for subscription
            Guid subscriptionsetId = _netApiEasyToOpc.ActiveSubscriptionSetId;

            // Generate handles
            int arrayLength = itemSubscriptionArgumentsArray.Length;
            // Handles are allocated in input order before any subscribing, so
            // subscriptionHandles[i] always belongs to itemSubscriptionArgumentsArray[i]. An empty
            // input returns an empty array and forms no groups.
            int[] subscriptionHandles = new int[arrayLength];
            for (int index = 0; index < arrayLength; index++)
            {
                subscriptionHandles[index] = _subscriptionHandleManager.AllocateHandle();
            }

            // Pair handles with arguments
            var pairsOfHandleAndArgument = new KeyValuePair<int, EasyDAItemSubscriptionArguments>[arrayLength];
            for (int index = 0; index < arrayLength; index++)
            {
                pairsOfHandleAndArgument[index] =
                    new KeyValuePair<int, EasyDAItemSubscriptionArguments>(subscriptionHandles[index], itemSubscriptionArgumentsArray[index]);
            }

            // Pairs are grouped by server descriptor and each server gets one call carrying its
            // handles. For example, arguments for servers A, B, A with handles h0, h1, h2 send
            // (h0, h2) to A and (h1) to B.
            pairsOfHandleAndArgument.GroupForEach(keySelector: argument => argument.Value.ServerDescriptor,
                action: (serverDescriptor, groupArgumentsArray) =>
                {
                    _netApiEasyToOpc.SubscribeMultipleItemsFromOneServer(groupArgumentsArray.ToArray(), serverDescriptor, subscriptionsetId);
                }
            );

            // Returns the allocated handles in input order, whatever order the groups were
            // processed in.
            return subscriptionHandles;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null);
            Contract.Requires<ArgumentException>((argumentsArray == null) ||
                Contract.ForAll(argumentsArray, elem => elem != null));

            if (_disposing || _disposed)
                throw new ObjectDisposedException(GetType().FullName);

            // A single snapshot serves both the check and the grouping below, so both use the same
            // handle-to-subscription mapping.
            Dictionary<int, NetApiSubscription> handles = _subscriptionHandleManager.GetAssignedHandlesSnapshot();

            // Verify all the handles are known
            for (int index = 0; index < argumentsArray.Length; index++)
            {
                DAHandleGroupArguments arguments = argumentsArray[index];
                int handle = arguments.Handle;
                if (!handles.ContainsKey(handle))
                {
                    throw new ArgumentException(
                        string.Format(CultureInfo.CurrentCulture, Resource1.NetApiEasyDAClient_ChangeMultipleItemSubscriptions_UnknownHandle_TextFormat, handle, index));
                }
            }

            // Arguments are grouped by the subscription that owns their handle, so each
            // subscription receives one change call carrying all of its arguments.
            argumentsArray.GroupForEach(keySelector: (arguments) => handles[arguments.Handle],
                action: (NetApiSubscription subscription, IEnumerable<DAHandleGroupArguments> subscriptionHandles) =>
                {
                    _netApiEasyToOpc.ChangeMultipleItemSubscriptions(subscriptionHandles.ToArray(), subscription);
                }
            );
        }

        public void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            Contract.Requires<ArgumentNullException>(handlesToUnsubscribe != null);

            if (_disposing || _disposed)
                throw new ObjectDisposedException(GetType().FullName);

            Dictionary<int, NetApiSubscription> handles = _subscriptionHandleManager.GetAssignedHandlesSnapshot();

            // Verify all the handles are known
            int index = 0;
            // The sequence is materialized once, so it is enumerated only a single time although
            // the check and the grouping both use it.
            int[] handlesToUnsubscribeArray = handlesToUnsubscribe.ToArray();
            foreach (int handleToUnsubscribe in handlesToUnsubscribeArray)
            {
                // As in ChangeMultipleItemSubscriptions, validation finishes before any
                // unsubscription; index counts positions so the error can report where the unknown
                // handle was.
                if (!handles.ContainsKey(handleToUnsubscribe))
                {
                    throw new ArgumentException(
                        string.Format(CultureInfo.CurrentCulture, Resource1.NetApiEasyDAClient_UnsubscribeMultipleItems_UnknownHandle_TextFormat, handleToUnsubscribe, index));
                }
                index++;
            }

            // Makes sense to use multi-threading, as unsubscribing tag may take a lot of time
            handlesToUnsubscribeArray.GroupForEach(
                keySelector: (handleToUnsubscribe) => handles[handleToUnsubscribe],
                action: (NetApiSubscription subscription, IEnumerable<int> subscriptionHandles) =>
                {
                    _netApiEasyToOpc.UnsubscribeMultipleItems(subscriptionHandles.ToArray(), subscription);
                }
            );
        }

        public void UnsubscribeAllItems()
        {
            if (_disposing || _disposed)
                throw new ObjectDisposedException(GetType().FullName);

            // BeforeUnsubscribeAll must run first because it supplies the subscription ids. Each
            // id is then unsubscribed through FullyParallel.ForEach.
            Guid[] subscriptionIdsArray = _netApiEasyToOpc.BeforeUnsubscribeAll();
            FullyParallel.ForEach(subscriptionIdsArray, subscriptionId => _netApiEasyToOpc.UnsubscribeAllItems(subscriptionId));
        }

        [field: NonSerialized]
        public event EasyDAItemChangedEventHandler ItemChanged;

        public bool IsKnownItemSubscriptionHandle(int handle)
        {
            // Answered by the shared handle manager, so it reflects handles allocated by
            // SubscribeMultipleItems.
            return _subscriptionHandleManager.IsKnownItemSubscriptionHandle(handle);
        }

        #region // Methods - IEasyDAClient

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null);
            Contract.Requires<ArgumentException>((argumentsArray == null) ||
                Contract.ForAll(argumentsArray, elem => elem != null));

            if (_disposing || _disposed)
                throw new ObjectDisposedException(GetType().FullName);

            // Arguments are grouped by server descriptor and each server is read with one
            // translator call; GroupSelect builds the returned array from the group results.
            DAVtqResult[] results = argumentsArray.GroupSelect(argument => argument.ServerDescriptor,
                (serverDescriptor, groupArgumentsArray) =>
                {
                    return _netApiEasyToOpc.ReadMultipleItemsFromOneServer(groupArgumentsArray.ToArray(), serverDescriptor);
                }
            );

            return results;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public ValueResult[] ReadMultipleItemValues(DAReadItemArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null);
            Contract.Requires<ArgumentException>((argumentsArray == null) ||
                Contract.ForAll(argumentsArray, elem => elem != null));

            if (_disposing || _disposed)
                throw new ObjectDisposedException(GetType().FullName);

            // Same grouping as ReadMultipleItems, but the translator returns values only.
            ValueResult[] results = argumentsArray.GroupSelect(argument => argument.ServerDescriptor,
                (serverDescriptor, groupArgumentsArray) =>
                {
                    return _netApiEasyToOpc.ReadMultipleItemValuesFromOneServer(groupArgumentsArray.ToArray(), serverDescriptor);
                }
            );

            return results;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null);
            Contract.Requires<ArgumentException>((argumentsArray == null) ||
                Contract.ForAll(argumentsArray, elem => elem != null));

            if (_disposing || _disposed)
                throw new ObjectDisposedException(GetType().FullName);

            // The key list is built from the whole array before grouping, because the key selector
            // below looks each argument's key up in this list.
            List<NetApiMultiplePropertiesKey> keys = NetApiMultiplePropertiesKey.MakeMultipleKeyList(argumentsArray);

            // Arguments that map to the same multiple-properties key are sent together in one
            // translator call.
            ValueResult[] results = argumentsArray.GroupSelect(
                keySelector: (arguments) => NetApiMultiplePropertiesKey.GetMultipleKey(arguments, keys),
                action: (multiplePropertiesKey, groupArgumentsArray) =>
                {
                    return _netApiEasyToOpc.GetMultiplePropertyValuesFromOneServerForMultipleProperties(groupArgumentsArray.ToArray(), multiplePropertiesKey);
                }
            );

            return results;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null);
            Contract.Requires<ArgumentException>((argumentsArray == null) ||
                Contract.ForAll(argumentsArray, elem => elem != null));

            if (_disposing || _disposed)
                throw new ObjectDisposedException(GetType().FullName);

            // Writes are grouped by server descriptor, one translator call per server.
            OperationResult[] results = argumentsArray.GroupSelect(argument => argument.ServerDescriptor,
                (serverDescriptor, groupArgumentsArray) =>
                {
                    return _netApiEasyToOpc.WriteMultipleItemsFromOneServer(groupArgumentsArray.ToArray(), serverDescriptor);
                }
            );

            return results;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null);
            Contract.Requires<ArgumentException>((argumentsArray == null) ||
                Contract.ForAll(argumentsArray, elem => elem != null));

            if (_disposing || _disposed)
                throw new ObjectDisposedException(GetType().FullName);

            // Same per-server grouping as WriteMultipleItems, for value-only writes.
            OperationResult[] results = argumentsArray.GroupSelect(argument => argument.ServerDescriptor,
                (serverDescriptor, groupArgumentsArray) =>
                {
                    return _netApiEasyToOpc.WriteMultipleItemValuesFromOneServer(groupArgumentsArray.ToArray(), serverDescriptor);
                }
            );

            return results;
        }

        #endregion // Methods - IEasyDAClient

        #region // Common properties - IEasyOPCClient

        /// <summary>
        /// Parameters that are common to all instances of the client component.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public EasyDAInstanceParameters InstanceParameters
        {
            get { return _instanceParameters; }
            set
            {
                // Rejects null, so the getter never returns null after the constructor has run.
                Contract.Requires<ArgumentNullException>(value != null);

                _instanceParameters = value;
            }
        }

        /// <summary>
        /// Adaptable parameters for isolated client objects (under development).
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public EasyDAAdaptableParameters IsolatedParameters
        {
            get { return _isolatedParameters; }
            set
            {
                // Rejects null, in the same way as InstanceParameters.
                Contract.Requires<ArgumentNullException>(value != null);

                _isolatedParameters = value;
            }
        }

        /// <summary>
        /// Returns true if the client component is isolated.
        /// </summary>
        public bool Isolated
        {
            // IsolatedGuid reports the per-instance Guid only while this is true.
            get;
            set;
        }

        #endregion // Common properties - IEasyOPCClient

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="NetApiEasyDAClient" /> is reclaimed by garbage collection.
        /// </summary>
        /// <param name="disposing">
        /// If <see langword="true" />, <see cref="Dispose(Boolean)" /> has been called directly
        /// or indirectly by a user's code; managed and unmanaged resources can be disposed.
        /// If <see langword="false" />, 
        /// <see cref="Dispose(Boolean)" /> has been called by the runtime from inside the
        /// finalizer and you should not reference other objects; only unmanaged resources can be disposed.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Do not re-enter.
            if (Interlocked.Exchange(ref _disposeEntered, 1) == 0)
            {
                // Set first so that public operations start failing before the translator is torn
                // down.
                _disposing = true;

                // When called from the finalizer, the translator is a managed object and is left
                // alone.
                if (disposing)
                {
                    // The handler is detached before disposal, so the translator can no longer
                    // raise events through this component.
                    _netApiEasyToOpc.ItemChanged -= OnItemChanged;
                    _netApiEasyToOpc.Dispose();
                }

                _disposed = true;
            }
            // Runs on every call, whether or not the guarded body ran.
            base.Dispose(disposing);
        }

        #region // Internals

        [CanBeNull]
        internal static Exception CheckException([CanBeNull] Exception exception, bool isOtherMethod)
        {
            if (exception == null)
                return null;

            if (IsCodingError(exception))
                throw exception;

            if (isOtherMethod)
            {
                throw new OperationModel.OpcException(string.Format(CultureInfo.CurrentCulture,
                    Resource1.NetApiEasyDAClient_CheckException_OPCEceptionMessage_TextFormat,
                    exception.Message), -1, exception);
            }

            return exception;
        }

        internal static bool IsCodingError([CanBeNull] Exception exception)
        {
            if (exception == null)
                return false;

            // A NullReferenceException always counts as a coding error.
            if (exception is NullReferenceException)
                return true;

            // ArgumentNullException derives from ArgumentException, so it also reaches this branch
            // and counts as a coding error.
            ArgumentException argumentException = exception as ArgumentException;
            if (argumentException != null)
            {
                // The three null-descriptor messages created by the Check methods below count as
                // operation errors rather than coding errors. Messages are compared exactly, so
                // changing those resource texts changes this classification.
                if (argumentException.Message == Resource1.NetApiEasyDAClient_CheckServerDescriptor_IsNull_Text)
                    return false;

                if (argumentException.Message == Resource1.NetApiEasyDAClient_CheckNodeDescriptor_IsNull_Text)
                    return false;

                if (argumentException.Message == Resource1.NetApiEasyDAClient_CheckPropertyDescriptor_IsNull_Text)
                    return false;

                return true;
            }

            return false;
        }

        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        internal static Exception CheckNodeDescriptor([NotNull] DANodeDescriptor nodeDescriptor)
        {
            // The problem is returned rather than thrown, so the caller can decide through
            // CheckException whether to throw or wrap it.
            if (nodeDescriptor.IsNull)
                return new ArgumentException(Resource1.NetApiEasyDAClient_CheckNodeDescriptor_IsNull_Text);

            return null;
        }

        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        internal static Exception CheckPropertyDescriptor([NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            if (propertyDescriptor.IsNull)
                return new ArgumentException(Resource1.NetApiEasyDAClient_CheckPropertyDescriptor_IsNull_Text);

            return null;
        }

        [CanBeNull]
        internal Exception CheckAllowedMode()
        {
            // Returns a NotSupportedException when the instance mode forbids synchronous methods,
            // and null otherwise.
            if (!InstanceParameters.Mode.AllowSynchronousMethod)
            {
                return new NotSupportedException(Resource1.NetApiEasyDAClient_CheckAllowedMode_NotSupportedAsynchronousMethod_Text);
            }

            return null;
        }

        [CanBeNull]
        internal Exception CheckServerDescriptor([NotNull] ServerDescriptor serverDescriptor)
        {
            // IsNull is tested before the technology, so a null descriptor always produces the
            // ArgumentException that IsCodingError treats as an operation error.
            if (serverDescriptor.IsNull)
                return new ArgumentException(Resource1.NetApiEasyDAClient_CheckServerDescriptor_IsNull_Text);

            OpcTechnologies technology = serverDescriptor.Technology;

            // A technology passes if it shares any bit with Com | Xml. For example, Com gives a
            // non-zero result and returns null, while a value with neither bit returns a
            // NotSupportedException naming the technology.
            if ((technology & SupportedTechnologies) == 0)
            {
                return new NotSupportedException(string.Format(CultureInfo.CurrentCulture,
                    Resource1.NetApiEasyDAClient_CheckServerDescriptor_NotSupportedTechnology_TextFormat, technology));
            }

            return null;
        }

        private void OnItemChanged([NotNull] object sender,
            [NotNull] EasyDAItemChangedEventArgs easyDAItemChangedEventArgs)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null invocation. The sender passed on is this
            // component rather than the translator.
            EasyDAItemChangedEventHandler itemChangedHandler = ItemChanged;
            if (itemChangedHandler != null)
                itemChangedHandler(this, easyDAItemChangedEventArgs);
        }

        #endregion // Internals
    }
}
