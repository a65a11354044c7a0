namespace BriviNex.EasyOpc.DataAccess
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.OperationModel;
    using BriviNex.BaseLib.Testing;

    using BriviNex.EasyOpc.DataAccess.AddressSpace;
    using BriviNex.EasyOpc.DataAccess.Internal;
    using BriviNex.EasyOpc.DataAccess.OperationModel;
    using BriviNex.EasyOpc.OperationModel;

    #endregion


    /// <summary>
    /// Implements <see cref="IEasyDAClient"/> for unsupported OPC Data Access technologies.
    /// </summary>
    /// <remarks>
    /// <para>
    /// All operations fail. As a consequence, the value of <see cref="SupportedTechnologies"/> property determines
    /// which technologies are failing in the same way, although the technologies themselves are not used explicitly.
    /// By default, it is <see cref="OpcTechnologies.All"/>, the same as for <see cref="UnsupportedEasyDAClient()"/>
    /// constructor.
    /// </para>
    /// </remarks>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    public class UnsupportedEasyDAClient : IEasyDAClient
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="UnsupportedEasyDAClient"/> class.
        /// </summary>
        public UnsupportedEasyDAClient()
            : this(supportedTechnologies: OpcTechnologies.All)
        {
            // This holds because the chained constructor stores OpcTechnologies.All unchanged. The
            // property is never written again, since its setter is private and only the
            // constructor assigns it.
            Contract.Ensures(this.SupportedTechnologies == OpcTechnologies.All);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnsupportedEasyDAClient"/> class.
        /// </summary>
        /// <param name="supportedTechnologies">The supported technologies.</param>
        public UnsupportedEasyDAClient(OpcTechnologies supportedTechnologies)
        {
            // Operations never consult this value. It only reports which technologies this client
            // claims to handle, and all of them fail the same way.
            this.SupportedTechnologies = supportedTechnologies;
        }

        #endregion

        #region Constants

        /// <summary>
        /// Every failure result and OpcException produced here carries this single code, whatever
        /// the operation or technology.
        /// </summary>
        private const int ErrorCode = -1;

        #endregion

        #region Private Fields

        [NotNull]
        private readonly HandleManager<object> _handleManager = new HandleManager<object>(HandleOffset);

        /// <summary>
        /// This guards every _handleManager access. Allocation, lookup and freeing must not
        /// interleave with each other across threads.
        /// </summary>
        [NotNull]
        private readonly object _serialize = new object();

        /// <summary>
        /// Subscription handles start at this offset, so they fall in a block of their own and are
        /// not confused with handles of other clients. HandleRanges reports the range that begins
        /// here.
        /// </summary>
        private const int HandleOffset = unchecked((int) 0xE0C00C00);

        #endregion

        #region IEasyDAClient Members

        /// <summary>
        /// Returns a read-only sequence of handle ranges for
        /// item subscriptions carried out by this client.
        /// </summary>
        public IEnumerable<Range<int>> HandleRanges
        {
            get
            {
                Contract.Ensures(Contract.Result<IEnumerable<Range<int>>>() != null);

                // The range runs from HandleOffset to HandleOffset + 0x0FFFFFFF, which covers 2^28
                // handle values. Both bounds are computed unchecked, so they wrap as 32-bit signed
                // ints. The sum stays negative because HandleOffset is negative and the span is
                // smaller than its distance to zero.
                return new Range<int>[] {
                    Range.Create(unchecked((int) HandleOffset),
                    unchecked(HandleOffset + 0x0FFFFFFF)) };
            }
        }

        /// <summary>
        /// Gets the supported OPC Data Access technologies.
        /// </summary>
        public OpcTechnologies SupportedTechnologies { get; private set; }

        /// <summary>
        /// Returns a value that tells whether a handle belong to a known subscription.
        /// </summary>
        /// <param name="handle">Subscription handle to be examined.</param>
        /// <returns><see langword="true" /> if the <paramref name="handle"/> belongs to a known item subscription, <see langword="false" /> otherwise.</returns>
        public bool IsKnownItemSubscriptionHandle(int handle)
        {
            lock (_serialize)
            {
                return _handleManager.IsKnownHandle(handle);
            }
        }

        /// <summary>
        /// Performs a single read operation on a group of items
        /// as specified by a sequence of items' arguments.
        /// </summary>
        /// <param name="argumentsArray">The items' arguments.</param>
        /// <returns>Array of <see cref="DAVtqResult"/>, in the same order as the array of item arguments.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="argumentsArray"/> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentException">Null element in <paramref name="argumentsArray"/>. </exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAVtqResult[] ReadMultipleItems([NotNull] DAReadItemArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null, "argumentsArray");
            // The null test keeps this second precondition from dereferencing a null array when
            // the first one is not enforced. It rejects null elements before the loop reads .State
            // and .ServerDescriptor from each one.
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");

            // Each input slot gets exactly one failure result, in the same order. An empty array
            // produces an empty result and makes no calls.
            int n = argumentsArray.Length;
            DAVtqResult[] result = new DAVtqResult[n];

            for (int i = 0; i < n; i++)
            {
                DAReadItemArguments arguments = argumentsArray[i];
                // The per-item State is copied into the result so that callers can correlate each
                // failure with the request it came from.
                result[i] = new DAVtqResult(arguments.State, CreateInnerException(arguments.ServerDescriptor), ErrorCode);
            }

            return result;
        }

        /// <summary>
        /// Performs a single item value read operation on a group of items
        /// as specified by a sequence of items' arguments.
        /// </summary>
        /// <param name="argumentsArray">The items' arguments.</param>
        /// <returns>Array of <see cref="ValueResult"/>, in the same order as the array of item arguments.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="argumentsArray"/> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentException">Null element in <paramref name="argumentsArray"/>. </exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public ValueResult[] ReadMultipleItemValues([NotNull] DAReadItemArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null, "argumentsArray");
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");

            int n = argumentsArray.Length;
            ValueResult[] result = new ValueResult[n];

            for (int i = 0; i < n; i++)
            {
                DAReadItemArguments arguments = argumentsArray[i];
                result[i] = new ValueResult(arguments.State, CreateInnerException(arguments.ServerDescriptor), ErrorCode);
            }

            return result;
        }

        /// <summary>
        /// Performs a single property read operation on a group of items
        /// as specified by a list of item properties argument records.
        /// </summary>
        /// <param name="argumentsArray">The item properties array.</param>
        /// <returns>Array of <see cref="BriviNex.BaseLib.OperationModel.ValueResult" />, in the same order as
        /// the array of item properties arguments.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="argumentsArray"/> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentException">Null element in <paramref name="argumentsArray"/>. </exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public ValueResult[] GetMultiplePropertyValues([NotNull] DAPropertyArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null, "argumentsArray");
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");

            int n = argumentsArray.Length;
            ValueResult[] result = new ValueResult[n];

            for (int i = 0; i < n; i++)
            {
                DAPropertyArguments arguments = argumentsArray[i];
                result[i] = new ValueResult(arguments.State, CreateInnerException(arguments.ServerDescriptor), ErrorCode);
            }

            return result;
        }

        /// <summary>
        /// Performs a single write operation on a group of items
        /// as identified by a sequence of items' write arguments.
        /// </summary>
        /// <param name="argumentsArray">The items' arguments.</param>
        /// <returns>Array of <see cref="BriviNex.BaseLib.OperationModel.OperationResult" />, in the same order as the array of item arguments.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="argumentsArray"/> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentException">Null element in <paramref name="argumentsArray"/>. </exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public OperationResult[] WriteMultipleItems([NotNull] DAItemVtqArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null, "argumentsArray");
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");

            int n = argumentsArray.Length;
            OperationResult[] result = new OperationResult[n];

            for (int i = 0; i < n; i++)
            {
                DAItemVtqArguments arguments = argumentsArray[i];
                result[i] = new OperationResult(arguments.State, CreateInnerException(arguments.ServerDescriptor), ErrorCode);
            }

            return result;
        }

        /// <summary>
        /// Performs a single item value write operation on a group of items
        /// as identified by a sequence of items' write arguments.
        /// </summary>
        /// <param name="argumentsArray">The items' arguments.</param>
        /// <returns>Array of <see cref="BriviNex.BaseLib.OperationModel.OperationResult" />, in the same order as the array of item arguments.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="argumentsArray"/> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentException">Null element in <paramref name="argumentsArray"/>. </exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public OperationResult[] WriteMultipleItemValues([NotNull] DAItemValueArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null, "argumentsArray");
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");

            int n = argumentsArray.Length;
            OperationResult[] result = new OperationResult[n];

            for (int i = 0; i < n; i++)
            {
                DAItemValueArguments arguments = argumentsArray[i];
                result[i] = new OperationResult(arguments.State, CreateInnerException(arguments.ServerDescriptor), ErrorCode);
            }

            return result;
        }

        /// <summary>
        /// Returns a collection of <see cref="ServerElement"/> - OPC Data Access servers
        /// located at the specified location.
        /// </summary>
        /// <param name="location">Location to browse for servers. Pass either a host name or <see cref="Environment.MachineName"/>
        /// for the local machine.</param>
        /// <param name="technologies">The OPC Data Access technologies that the server should support.</param>
        /// <returns>A collection of <see cref="ServerElement"/> - OPC Data Access servers
        /// located at the specified location.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="location"/> is <see langword="null" />.</exception>
        public ServerElementCollection BrowseServers([NotNull] string location, OpcTechnologies technologies)
        {
            Contract.Requires<ArgumentNullException>(location != null, "location");

            // With no technologies requested, browsing has nothing to find and returns an empty
            // collection rather than failing. Any other value, including a partial set, throws.
            if (technologies == OpcTechnologies.None)
            {
                // No technologies were requested, so there are no servers to return.
                return ServerElementCollection.Empty;
            }

            // Other technologies were requested
            throw CreateOpcException(location, technologies);
        }

        /// <summary>
        /// Browses OPC Data Access server's hierarchical address space nodes.
        /// </summary>
        /// <param name="serverDescriptor">The OPC Data Access server.</param>
        /// <param name="parentNodeDescriptor">The parent node descriptor.</param>
        /// <param name="browseParameters">The <see cref="DABrowseParameters"/> instance with browse properties.</param>
        /// <returns>Collection of <see cref="DANodeElement"/>.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="serverDescriptor"/> or <paramref name="parentNodeDescriptor"/> or <paramref name="browseParameters"/> is <see langword="null" />.</exception>
        public DANodeElementCollection BrowseNodes([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor parentNodeDescriptor,
            [NotNull] DABrowseParameters browseParameters)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(parentNodeDescriptor != null, "parentNodeDescriptor");
            Contract.Requires<ArgumentNullException>(browseParameters != null, "browseParameters");

            // Node browsing has no failure-result form, so it always throws once the preconditions
            // pass. The same applies to access path and property browsing below.
            throw CreateOpcException(serverDescriptor);
        }

        /// <summary>
        /// Browses the OPC Data Access access paths for a particular item, as identified by its OPC path and ID.
        /// </summary>
        /// <param name="serverDescriptor">The OPC Data Access server.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <returns>An array containing the matching access path element values (strings).</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="serverDescriptor"/> or <paramref name="nodeDescriptor"/> is <see langword="null" />.</exception>
        public string[] BrowseAccessPaths([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");

            throw CreateOpcException(serverDescriptor);
        }

        /// <summary>
        /// Browses OPC Data Access server's item properties available in a particular node.
        /// </summary>
        /// <param name="serverDescriptor">The OPC Data Access server.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <returns>Collection of <see cref="DAPropertyElement"/>.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="serverDescriptor"/> or <paramref name="nodeDescriptor"/> is <see langword="null" />.</exception>
        public DAPropertyElementCollection BrowseProperties([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");

            throw CreateOpcException(serverDescriptor);
        }

        /// <summary>
        /// Performs a bulk subscribe operation, given the arguments.
        /// </summary>
        /// <param name="itemSubscriptionArgumentsArray">Item subscription arguments array.</param>
        /// <returns>An array of unique item subscription handles that are part of item subscriptions.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="itemSubscriptionArgumentsArray"/> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentException">Null element in <paramref name="itemSubscriptionArgumentsArray"/>. </exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public int[] SubscribeMultipleItems([NotNull] EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            Contract.Requires<ArgumentNullException>(itemSubscriptionArgumentsArray != null, "itemSubscriptionArgumentsArray");
            Contract.Requires<ArgumentException>((itemSubscriptionArgumentsArray == null)
                || Contract.ForAll(itemSubscriptionArgumentsArray, elem => elem != null),
                "Null element in itemSubscriptionArgumentsArray.");

            // Handles are allocated even though every subscription fails at once. Callers
            // therefore get valid handles they can later change or unsubscribe.
            int n = itemSubscriptionArgumentsArray.Length;

            int[] result = new int[n];
            EasyDAItemChangedEventArgs[] eventArgsArray = new EasyDAItemChangedEventArgs[n];

            // Lock so that the subscribe operation can not be disrupted.
            lock (_serialize)
            {
                // Create a subscription items
                int j = 0;
                foreach (EasyDAItemSubscriptionArguments arguments in itemSubscriptionArgumentsArray)
                {
                    // The arguments are stored with the handle. A handle stays known until it is
                    // freed by UnsubscribeMultipleItems or UnsubscribeAllItems.
                    int handle = _handleManager.AllocateHandle(arguments);
                    result[j] = handle;

                    var exception = CreateInnerException(arguments.ServerDescriptor);
                    EasyDAItemChangedEventArgs eventArgs =
                        new EasyDAItemChangedEventArgs(arguments, handle)
                        {
                            Exception = exception,
                            ErrorCode = unchecked((int)ErrorCode)
                        };
                    // Event arguments are built inside the lock but raised after it is released.
                    // Handlers can then call back into this client, for example to unsubscribe,
                    // without running under _serialize.
                    eventArgsArray[j] = eventArgs;

                    j++;
                }
            }

            // Notify that values have arrived

            // Notify global "item changed" event handlers (in a particular order)
            EasyDAItemChangedEventHandler itemChangedEvent = ItemChanged;
            // ItemChanged is read once into a local, so a concurrent unsubscribe from the event
            // between the null test and the invocation cannot cause a null call.
            if (itemChangedEvent != null)
            {
                // All global notifications come first, in input order. Only after them do the
                // per-item callbacks run, again in input order.
                foreach (EasyDAItemChangedEventArgs eventArgs in eventArgsArray)
                {
                    itemChangedEvent(this, eventArgs);
                }
            }

            // Notify item callback handlers (in a particular order)
            foreach (EasyDAItemChangedEventArgs eventArgs in eventArgsArray)
            {
                // A subscription without a callback gets only the global ItemChanged notification.
                EasyDAItemChangedEventHandler itemCallback = eventArgs.Arguments.Callback;
                if (itemCallback != null)
                {
                    itemCallback(this, eventArgs);
                }
            }

            return result;
        }

        /// <summary>
        /// Performs a bulk change operation on a set of item subscriptions.
        /// </summary>
        /// <param name="argumentsArray">Item subscription change arguments array.</param>
        /// <exception cref="System.ArgumentException"><list type="table">
        /// <item><term>Null element in <paramref name="argumentsArray"/>. </term></item>
        /// <item><term>Unknown handle in <paramref name="argumentsArray"/>. </term></item>
        /// </list></exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="argumentsArray" /> is <see langword="null" />.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void ChangeMultipleItemSubscriptions([NotNull] DAHandleGroupArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null, "argumentsArray");
            Contract.Requires<ArgumentException>((argumentsArray == null)
                || Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");

            // Lock so that no other changes or other operations can occur at this moment
            lock (_serialize)
            {
                // This only validates. With no stored state to update, a change amounts to
                // confirming that every handle is known. The first unknown handle throws and
                // reports its index.
                for (int j = 0; j < argumentsArray.Length; j++)
                {
                    int handle = argumentsArray[j].Handle;
                    if (!_handleManager.IsKnownHandle(handle))
                    {
                        throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "Attempt to change an item subscription using an unknown handle {0} at index {1} in OPC Data Access client for unsupported technologies.", handle, j));
                    }
                }
            }
        }

        /// <summary>
        /// Performs unsubscribe operation for one or more item subscriptions, given their handles.
        /// </summary>
        /// <param name="handlesToUnsubscribe">The handles identifying the item subscriptions to unsubscribe.</param>
        /// <exception cref="System.ArgumentException">Unknown handle in <paramref name="handlesToUnsubscribe" />. </exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="handlesToUnsubscribe" /> is <see langword="null" />.</exception>
        public void UnsubscribeMultipleItems([NotNull] IEnumerable<int> handlesToUnsubscribe)
        {
            Contract.Requires<ArgumentNullException>(handlesToUnsubscribe != null, "handlesToUnsubscribe");

            // In cases of handling a multiple item, protect agains modification by an enumerable.
            // This also protects against parallel unsubscription of a single item (not allowed).
            lock (_serialize)
            {
                // The sequence is materialised once under the lock. Validation and freeing then
                // see the same handles, and a lazy enumerable is not evaluated twice.
                int[] handlesArray = handlesToUnsubscribe.ToArray();

                // Do basic verification before making any changes
                for (int j = 0; j < handlesArray.Length; j++)
                {
                    int handle = handlesArray[j];
                    if (!_handleManager.IsKnownHandle(handle))
                    {
                        throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "Attempt to unsubscribe an item subscription using an unknown handle {0} at index {1} in OPC Data Access client for unsupported technologies.", handle, j));
                    }
                }

                // Every handle has already been checked as known, so freeing should succeed.
                // However, a handle repeated in the input would be freed twice, and its second
                // FreeHandle result is only checked by Debug.Assert.
                foreach (int handle in handlesArray)
                {
                    bool success = _handleManager.FreeHandle(handle);
                    Debug.Assert(success);
                }
            }
        }

        /// <summary>
        /// Performs unsubscribe operation for all item subscriptions.
        /// </summary>
        public void UnsubscribeAllItems()
        {
            lock (_serialize)
            {
                // This releases every handle at once. Existing handles then stop being known, and
                // IsKnownItemSubscriptionHandle returns false for them.
                _handleManager.FreeAllHandles();
            }
        }

        /// <summary>
        /// Occurs when data for any active item subscription are received from the OPC Data Access server.
        /// </summary>
        [field: NonSerialized]
        public event EasyDAItemChangedEventHandler ItemChanged;
        #endregion

        #region Private Methods

        [NotNull]
        private static Exception CreateInnerException([NotNull] ServerDescriptor serverDescriptor)
        {
            // The message names the technology, the scheme and the URL string, so the caller can
            // see which part of the server URL selected the unsupported technology.
            return new NotSupportedException(string.Format(CultureInfo.CurrentCulture,
                "The requested OPC Data Access technology '{0}' is not supported. Check the scheme \"{1}\" in server URL string \"{2}\".",
                serverDescriptor.Technology, serverDescriptor.Scheme, serverDescriptor.UrlString));
        }

        [NotNull]
        private static Exception CreateInnerException([NotNull] string location, OpcTechnologies technologies)
        {
            return new NotSupportedException(string.Format(CultureInfo.CurrentCulture,
                "The location \"{0}\" does not support the requested OPC Data Access technologies '{1}'.", location, technologies));
        }

        [NotNull]
        private static OpcException CreateOpcException([NotNull] ServerDescriptor serverDescriptor)
        {
            // OpcException wraps the NotSupportedException, which keeps the detailed message as
            // the inner exception beside ErrorCode.
            return OpcException.Create(ErrorCode, CreateInnerException(serverDescriptor));
        }

        [NotNull]
        private static OpcException CreateOpcException([NotNull] string location, OpcTechnologies technologies)
        {
            return OpcException.Create(ErrorCode, CreateInnerException(location, technologies));
        }

        #endregion
    }
}
