/*
 * Presents a set of member OPC Data Access clients as a single IEasyDAClient by routing each
 * request to the member that should handle it. Reads, writes, property reads, node browsing and
 * new subscriptions go to the first member whose supported technologies intersect the request's
 * server descriptor technology. Batch calls are grouped per member and run in parallel through
 * FullyParallel. Calls that take existing subscription handles go to the member whose handle
 * ranges contain each handle, and BeforeAdd rejects overlapping ranges so that this lookup is
 * unambiguous. Subscription bookkeeping is serialized on one private lock, and member ItemChanged
 * events are re-raised with the composite as sender.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.OperationModel;
using JetBrains.Annotations;
namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Composite of EasyDAClient components. It combines multiple clients and presents them as one.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("BriviNex.VSI", "CX5207:DesignerImpliesDesignable")]
    [ToolboxItem(false)]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class CompositeEasyDAClient : DisposableInterfaceCompositorBase<IEasyDAClient>, IEasyDAClient
    {
        #region Private methods

        /// <summary>
        /// Materializes the handles once and asks the given member about each one in turn. The
        /// first unknown handle throws an ArgumentException naming its value and its index within
        /// this sequence, which is the per-member group and not the caller's original array. For
        /// example, with handles {7, 9} where 9 is unknown, the message reports handle 9 at index
        /// 1.
        /// </summary>
        private static void CheckItemSubscriptionHandles([NotNull] IEasyDAClient client, [NotNull] IEnumerable<int> handles)
        {
            int[] handlesArray = handles.ToArray();
            for (int i = 0; i < handlesArray.Length; i++)
            {
                int handle = handlesArray[i];
                if (!client.IsKnownItemSubscriptionHandle(handle))
                    throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                        "Unknown handle {0} at index {1} in an argument to composite OPC Data Access client.", handle, i));
            }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Concatenates every member's ranges, in member order, into a new list, so an empty
        /// composite yields an empty sequence.
        /// </summary>
        public IEnumerable<Range<int>> HandleRanges
        {
            get
            {
                // Produce array of ranges
                List<Range<int>> resultRanges = new List<Range<int>>();

                foreach (IEasyDAClient client in Interfaces)
                    resultRanges.AddRange(client.HandleRanges);

                // All done.
                return resultRanges;
            }
        }

        /// <summary>
        /// ORs all member flags together, starting from None. For example, members supporting A and
        /// B yield A|B, and an empty composite yields None.
        /// </summary>
        public OpcTechnologies SupportedTechnologies
        {
            get
            {
                ReadOnlyCollection<IEasyDAClient> interfaces = Interfaces;
                return
                    interfaces.Aggregate<IEasyDAClient, OpcTechnologies>(
                        OpcTechnologies.None, (current, client) => current | client.SupportedTechnologies);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// A handle outside every member range returns false here rather than throwing as
        /// SelectClient does. A handle inside a member's range that the member itself does not know
        /// also returns false.
        /// </summary>
        public bool IsKnownItemSubscriptionHandle(int handle)
        {
            lock (_synchronizeItemSubscriptions)
            {
                IEasyDAClient client;
                return FindClient(handle, out client) && client.IsKnownItemSubscriptionHandle(handle);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null, "argumentsArray");
            // The null test in this clause keeps the element check from dereferencing a null
            // array, even though the line above already rejects null.
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");

            // Each element is assigned by its ServerDescriptor technology, and each member then
            // receives its group as one array. If any element's technology matches no member,
            // SelectClient throws ArgumentException for the whole call.
            return FullyParallel.GroupSelect(argumentsArray, arguments => SelectClient(arguments.ServerDescriptor),
                (client, enumerable) => client.ReadMultipleItems(enumerable.ToArray()));
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public ValueResult[] ReadMultipleItemValues(DAReadItemArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null, "argumentsArray");
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");

            // Uses the same per-technology grouping as ReadMultipleItems and forwards to the
            // members' value-only read.
            return FullyParallel.GroupSelect(argumentsArray, arguments => SelectClient(arguments.ServerDescriptor),
                (client, enumerable) => client.ReadMultipleItemValues(enumerable.ToArray()));
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null, "argumentsArray");
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");

            // Uses the same per-technology grouping, here forwarding property reads to each
            // member.
            return FullyParallel.GroupSelect(argumentsArray, arguments => SelectClient(arguments.ServerDescriptor),
                (client, enumerable) => client.GetMultiplePropertyValues(enumerable.ToArray()));
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null, "argumentsArray");
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");

            // Uses the same per-technology grouping; write results come from the members.
            return FullyParallel.GroupSelect(argumentsArray, arguments => SelectClient(arguments.ServerDescriptor),
                (client, enumerable) => client.WriteMultipleItems(enumerable.ToArray()));
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null, "argumentsArray");
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");

            // Uses the same per-technology grouping for value-only writes.
            return FullyParallel.GroupSelect(argumentsArray, arguments => SelectClient(arguments.ServerDescriptor),
                (client, enumerable) => client.WriteMultipleItemValues(enumerable.ToArray()));
        }

        public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            Contract.Requires<ArgumentNullException>(location != null, "location");

            // Collect the clients to call into a list with the subset of requested technologies
            List<KeyValuePair<IEasyDAClient, OpcTechnologies>> clientsAndTechnologies =
                new List<KeyValuePair<IEasyDAClient, OpcTechnologies>>();
            // With None requested, or with no member sharing any requested flag, no member is
            // called and an empty collection is returned without throwing.
            if (technologies != OpcTechnologies.None)
            {
                foreach (IEasyDAClient client in Interfaces)
                {
                    OpcTechnologies clientTechnologies = client.SupportedTechnologies;
                    // Each member, taken in order, claims the flags it shares with what is still
                    // requested. For a request of A|B, where member 1 supports A and member 2
                    // supports A|B, member 1 browses A and member 2 browses only B.
                    OpcTechnologies commonTechnology = clientTechnologies & technologies;
                    if (commonTechnology != OpcTechnologies.None)
                    {
                        clientsAndTechnologies.Add(new KeyValuePair<IEasyDAClient, OpcTechnologies>(client, commonTechnology));
                        // Removing the claimed flags ensures later members are asked only for what
                        // remains, so no flag is browsed twice.
                        technologies &= ~commonTechnology;
                        if (technologies == OpcTechnologies.None)
                            break;
                    }
                }
            }
            // Call all these clients with their requested technologies
            ValueResult<ServerElementCollection>[] results = FullyParallel.Select(clientsAndTechnologies, pair =>
                {
                    // Only OpcException is turned into a failed result; any other exception
                    // escapes the parallel call.
                    try
                    {
                        ServerElementCollection result = pair.Key.BrowseServers(location, pair.Value);
                        return new ValueResult<ServerElementCollection>(null, result);
                    }
                    catch (OpcException opcException)
                    {
                        // The inner exception is preferred when present, and the OpcException
                        // error code is kept on the result.
                        Exception innerException = opcException.InnerException;
                        return new ValueResult<ServerElementCollection>(null,
                            innerException ?? opcException, opcException.ErrorCode);
                    }
                });

            // Combine the results and the exceptions
            ServerElementCollection resultCollection = new ServerElementCollection();
            {
                List<Exception> exceptionList = null;

                // Combine the results and the exceptions
                foreach (ValueResult<ServerElementCollection> serverElementCollectionResult in results)
                {
                    // Failed results contribute their exception, and successful ones are merged
                    // into the combined collection.
                    Exception exception = serverElementCollectionResult.Exception;
                    if (exception != null)
                    {
                        if (exceptionList == null)
                            exceptionList = new List<Exception>();
                        exceptionList.Add(exception);
                    }
                    else
                    {
                        ServerElementCollection serverElementCollection = serverElementCollectionResult.Value;
                        resultCollection.AddRange(serverElementCollection);
                    }
                }
                // If all operations have failed, throw an aggregate or just that exception
                if (exceptionList != null)
                {
                    int clientCount = clientsAndTechnologies.Count;
                    // The method throws only when every call failed; partial failures are dropped.
                    // With two members where one fails, the other's servers are returned. If both
                    // fail, an OpcException with code -1 wraps the single exception or an
                    // aggregate of both.
                    if (exceptionList.Count == clientCount)
                        throw new OpcException(string.Format(CultureInfo.CurrentCulture,
                            "Error browsing for servers in a composite OPC Data Access client. "
                            + "All {0} operation(s) have failed. The inner exception contains details "
                            + "about the problem.", clientCount), -1, ExceptionUtilities.SingleOrAggregate(exceptionList));
                }
            }

            // All done.
            return resultCollection;
        }

        public DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
            DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(parentNodeDescriptor != null, "parentNodeDescriptor");
            Contract.Requires<ArgumentNullException>(browseParameters != null, "browseParameters");

            // The whole browse goes to the one member chosen by technology, and an unmatched
            // technology throws ArgumentException.
            DANodeElementCollection daNodeElementCollection =
                SelectClient(serverDescriptor).BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
            return daNodeElementCollection;
        }

        public string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");

            // Access paths come from the single member chosen for the server descriptor.
            return SelectClient(serverDescriptor).BrowseAccessPaths(serverDescriptor, nodeDescriptor);
        }

        public DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor,
            DANodeDescriptor nodeDescriptor)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");

            // Properties come from the single member chosen for the server descriptor.
            return SelectClient(serverDescriptor).BrowseProperties(serverDescriptor, nodeDescriptor);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            Contract.Requires<ArgumentNullException>(itemSubscriptionArgumentsArray != null, "itemSubscriptionArgumentsArray");
            Contract.Requires<ArgumentException>((itemSubscriptionArgumentsArray == null) ||
                Contract.ForAll(itemSubscriptionArgumentsArray, elem => elem != null),
                "Null element in itemSubscriptionArgumentsArray.");

            // Holds the same lock as change, unsubscribe and IsKnownItemSubscriptionHandle, so
            // these handle operations on the composite do not run concurrently with each other.
            lock (_synchronizeItemSubscriptions)
            {
                return FullyParallel.GroupSelect(itemSubscriptionArgumentsArray,
                    arguments => SelectClient(arguments.ServerDescriptor),
                    (client, enumerable) => client.SubscribeMultipleItems(enumerable.ToArray()));
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null, "argumentsArray");
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");

            lock (_synchronizeItemSubscriptions)
            {
                // Take all handles and check whether they all belong to the same client
                IEasyDAClient client = SingleClient(argumentsArray.Select(args => args.Handle));
                if (client != null)
                {
                    // Fast and simple
                    client.ChangeMultipleItemSubscriptions(argumentsArray);
                    return;
                }

                // Need to do this the slow way
                FullyParallel.GroupForEach(argumentsArray, arguments => SelectClient(arguments.Handle),
                    (clientObj, enumerable) =>
                    {
                        IEasyDAClient clientToUse = clientObj;
                        IEnumerable<DAHandleGroupArguments> argsArrayToUse = enumerable;
                        CheckItemSubscriptionHandles(clientToUse, argsArrayToUse.Select(args => args.Handle));
                    });
                // Regroups the same way and sends each member only its own arguments.
                FullyParallel.GroupForEach(argumentsArray, arguments => SelectClient(arguments.Handle),
                    (clientObj, enumerable) => clientObj.ChangeMultipleItemSubscriptions(enumerable.ToArray()));
            }
        }

        public void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            Contract.Requires<ArgumentNullException>(handlesToUnsubscribe != null, "handlesToUnsubscribe");

            // Reuses the argument when it is already an array; otherwise enumerates it once.
            int[] handlesToUnsubscribeArray = handlesToUnsubscribe as int[] ?? handlesToUnsubscribe.ToArray();

            lock (_synchronizeItemSubscriptions)
            {
                // Take all handles and check whether they all belong to the same client
                IEasyDAClient client = SingleClient(handlesToUnsubscribeArray);
                if (client != null)
                {
                    // Fast and simple
                    client.UnsubscribeMultipleItems(handlesToUnsubscribeArray);
                    return;
                }

                // Need to do this the slow way
                FullyParallel.GroupForEach(handlesToUnsubscribeArray, handle => SelectClient(handle),
                    (clientObj, enumerable) =>
                    {
                        IEasyDAClient clientToUse = clientObj;
                        IEnumerable<int> handlesToUnsubscribeToUse = enumerable;
                        CheckItemSubscriptionHandles(clientToUse, handlesToUnsubscribeToUse);
                    });
                FullyParallel.GroupForEach(handlesToUnsubscribeArray, handle => SelectClient(handle),
                    (clientObj, enumerable) => clientObj.UnsubscribeMultipleItems(enumerable.ToArray()));
            }
        }

        public void UnsubscribeAllItems()
        {
            // Not taken under the subscription lock; every member is told to drop all its
            // subscriptions in parallel.
            FullyParallel.ForEach(Interfaces, client => client.UnsubscribeAllItems());
        }

        /// <summary>
        /// Marking the backing field NonSerialized keeps subscribers out of serialization.
        /// ClientOnItemChanged raises this event.
        /// </summary>
        [field: NonSerialized]
        public event EasyDAItemChangedEventHandler ItemChanged;

        #endregion

        #region Overridden methods

        /// <summary>
        /// Attaching the handler after the base add means events flow only from members that were
        /// accepted.
        /// </summary>
        protected override void AfterAdd(IEasyDAClient service)
        {
            Contract.Requires<ArgumentNullException>(service != null, "service");
            base.AfterAdd(service);

            service.ItemChanged += ClientOnItemChanged;
        }
        
        /// <summary>
        /// The overlap check keeps every handle mapped to at most one member, which FindClient
        /// relies on. For example, existing ranges 1–100 and a new 50–150 throw ArgumentException
        /// for "service" before the member is added.
        /// </summary>
        protected override void BeforeAdd(IEasyDAClient service)
        {
            Contract.Requires<ArgumentNullException>(service != null, "service");
            base.BeforeAdd(service);

            // Get the handle ranges from the new service,
            IEnumerable<Range<int>> newHandleRanges = service.HandleRanges;
            // Materialized once because the ranges are scanned again for each existing member.
            IList<Range<int>> newHandleRangesList = newHandleRanges as IList<Range<int>> ?? newHandleRanges.ToList();
            // Iterate over all services that are already in the composite...
            foreach (IEasyDAClient client in Interfaces)
            {
                // If any range from the composite members overlaps any range in newServiceHandleRangesList, ...
                if (newHandleRangesList.Any((range) => Range.Overlapped(client.HandleRanges, range).Any()))
                    throw new ArgumentException(Resource1.CompositeEasyDAClient_Add_HandleRangeOverlap, "service");
            }
        }

        protected override void BeforeRemove(IEasyDAClient service)
        {
            Contract.Requires<ArgumentNullException>(service != null, "service");
            base.BeforeRemove(service);

            // Detaching the handler stops a removed member's events from surfacing through the
            // composite.
            service.ItemChanged -= ClientOnItemChanged;
        }

        #endregion

        #region "Protected" methods

        /// <summary>
        /// Picks the first member with a range containing the handle. It returns false with client
        /// set to null when none matches. Being virtual, a derived class can replace this lookup.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
        protected virtual bool FindClient(int handle, [CanBeNull] out IEasyDAClient client)
        {
            client = Interfaces.FirstOrDefault(c => c.HandleRanges.Any((range => range.Contains(handle))));
            return client != null;
        }

        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected virtual bool FindClient([NotNull] ServerDescriptor serverDescriptor, [CanBeNull] out IEasyDAClient client)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null);

            OpcTechnologies serverTechnology = serverDescriptor.Technology;
            client = Interfaces.FirstOrDefault(c => (c.SupportedTechnologies & serverTechnology) != OpcTechnologies.None);
            return client != null;
        }

        [NotNull]
        protected IEasyDAClient SelectClient(int handle)
        {
            IEasyDAClient client;
            if (!FindClient(handle, out client))
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    "The handle value {0} does not fall into a handle range "
                    + "of any OPC Data Access client in the composite.", handle));
            return client;
        }

        [NotNull]
        protected IEasyDAClient SelectClient([NotNull] ServerDescriptor serverDescriptor)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null);

            IEasyDAClient client;
            if (!FindClient(serverDescriptor, out client))
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    "No OPC Data Access client found in a composite "
                    + "for server descriptor \"{0}\".", serverDescriptor), "serverDescriptor");
            return client;
        }

        [CanBeNull]
        protected IEasyDAClient SingleClient([NotNull] IEnumerable<int> handles)
        {
            Contract.Requires<ArgumentNullException>(handles != null, "handles");

            // Enumerate to an array so that we enumerate only once
            int[] handlesArray = handles as int[] ?? handles.ToArray();
            int length = handlesArray.Length;

            // Shortcut for zero and one element
            switch (length)
            {
                case 0:
                    return null;
                case 1:
                    return SelectClient(handlesArray[0]);
            }

            // Create a set with all the clients that are involved.
            HashSet<IEasyDAClient> set =
                new HashSet<IEasyDAClient>(ReferenceEqualityComparer<IEasyDAClient>.Instance);
            foreach (int handle in handlesArray)
            {
                set.Add(SelectClient(handle));
            }

            // If the set has contains more than one element, return null. Else return the single element.
            int setCount = set.Count;
            // With two or more handles the set cannot be empty, because each SelectClient call
            // either adds a member or throws; so null here means several members are involved.
            if (setCount != 1)
                return null;
            
            return set.First();
        }

        #endregion

        #region "Private" methods

        private void ClientOnItemChanged([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs easyDAItemChangedEventArgs)
        {
            // Reading the event once into a local means a handler removed between the null check
            // and the call cannot cause a NullReferenceException. The arguments are forwarded
            // unchanged, with this composite as sender.
            EasyDAItemChangedEventHandler eventHandler = ItemChanged;
            if (eventHandler != null)
                eventHandler(this, easyDAItemChangedEventArgs);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Guards IsKnownItemSubscriptionHandle, SubscribeMultipleItems,
        /// ChangeMultipleItemSubscriptions and UnsubscribeMultipleItems. Reads, writes, browsing
        /// and UnsubscribeAllItems do not take it.
        /// </summary>
        [NotNull]
        readonly private object _synchronizeItemSubscriptions = new object();

        #endregion
    }
}
