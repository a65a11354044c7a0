using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess
{
    #region Interface description

    /// <summary>
    /// Allows simple access to OPC Data Access servers.
    /// </summary>
    [ComVisible(false)]
    [Description("Allows simple access to OPC Data Access servers.")]
    public partial interface IEasyDAClient
    {
        #region Infrastructure methods

        /// <exclude/>
        /// <summary>
        /// Infrastructure. Gets the handle ranges allocated by this client.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [Description("Infrastructure. Gets the handle ranges allocated by this client.")]
        [NotNull]
        IEnumerable<Range<int>> HandleRanges
        {
            // Handle ranges are the integer spans this client has handed out as subscription
            // handles; a handle outside every range cannot belong to this client. The result is
            // never null, though it may be empty before any subscription exists.
            get;
        }

        #endregion // Infrastructure methods

        /// <summary>
        /// Gets the OPC technologies supported.
        /// </summary>
        [Description("Gets the OPC technologies supported.")]
        OpcTechnologies SupportedTechnologies
        {
            // This is a flags value that callers may test before calling a browse or read method.
            // BrowseServers takes the same enumeration, so the technologies asked for there should
            // be a subset of what is reported here.
            get;
        }

        #region Item subscription management

        /// <summary>
        /// Determines whether the given item subscription handle is known to this client.
        /// </summary>
        /// <remarks>
        /// This function is local, i.e. does not access any OPC server.
        /// </remarks>
        /// <returns>
        /// <b>true</b> if successful, or <b>false</b> otherwise.
        /// </returns>
        [Description("Determines whether the given item subscription handle is known to this client.")]
        bool IsKnownItemSubscriptionHandle(int handle);

        #endregion // Item subscription management

    }

    #endregion

    #region IEasyDAClient methods

    partial interface IEasyDAClient
    {
        #region Public methods

        /// <overloads>
        /// <summary>
        /// Reads a list of OPC items, returning a list of results.
        /// </summary>
        /// </overloads>
        /// <summary>
        /// Reads multiple named items, using array of argument objects as an input.
        /// </summary>
        /// <remarks>
        /// This method can be used to read items from multiple
        /// OPC DA servers, obtaining back a result for each item requested.
        /// </remarks>
        /// <exception cref="DAItemException">
        /// Reading multiple items failed on the level of the entire operation.
        /// Not thrown if the server can provide OPC_ATTR_ERROR attribute for each failed item and does.
        /// </exception>
        /// <returns>
        /// An array of <see cref="DAVtqResult"/> objects
        /// that give result information for each item read.
        /// </returns>
        [Description("Reads multiple named items, using array of argument objects as an input.")]
        [NotNull]
        DAVtqResult[] ReadMultipleItems([NotNull] DAReadItemArguments[] argumentsArray);

        /// <summary>
        /// Reads multiple named item values from a single OPC server, using array of argument objects as an input.
        /// </summary>
        /// <remarks>
        /// This method can be used to read item values from a single OPC DA server,
        /// obtaining back a result for each item requested.
        /// <para>
        /// The method does property look-up in a way described in the description of
        /// the ReadItemValue method.
        /// </para>
        /// </remarks>
        /// <exception cref="DAItemException">
        /// Reading multiple items failed on the level of the entire operation.
        /// Not thrown if the server can provide OPC_ATTR_ERROR attribute for each failed item and does.
        /// </exception>
        /// <returns>
        /// An array of <see cref="ValueResult"/> objects
        /// that give result information for each item read.
        /// </returns>
        /// <seealso cref="M:BriviNex.EasyOpc.DataAccess.AdvancedClient.ReadMultipleItems(BriviNex.EasyOpc.DataAccess.DAReadItemArguments[])">IEasyDAClient.ReadMultipleItems Method (array) (local version)</seealso>
        [Description("Reads multiple named item values from a single OPC server, using array of argument objects as an input.")]
        [NotNull]
        ValueResult[] ReadMultipleItemValues([NotNull] DAReadItemArguments[] argumentsArray);

        /// <summary>
        /// Gets values of multiple OPC properties, specifying an array of property arguments objects.
        /// </summary>
        /// <exception cref="DAItemException">
        /// Reading multiple items failed on the level of the entire operation.
        /// Not thrown if the server can provide OPC_ATTR_ERROR attribute for each failed item and does.
        /// </exception>
        /// <returns>
        /// An array of <see cref="ValueResult"/> objects
        /// that give result information for each item requested.
        /// </returns>
        /// <seealso cref="M:BriviNex.EasyOpc.DataAccess.AdvancedClient.ReadMultipleProperties(BriviNex.EasyOpc.DataAccess.DAPropertyArguments[],BriviNex.EasyOpc.DataAccess.OperationModel.DAReadPropertiesParameters)">IEasyDAClient.GetMultiplePropertyValues Method (local version)</seealso>
        [NotNull]
        [Description("Gets values of multiple OPC properties, specifying an array of property arguments objects.")]
        ValueResult[] GetMultiplePropertyValues([NotNull] DAPropertyArguments[] argumentsArray);

        /// <summary>
        /// Writes named items into an OPC server or OPC servers. Values, qualities and timestamps are written.
        /// </summary>
        /// <exception cref="DAItemException">
        /// Writing multiple items failed on the level of the entire operation.
        /// Not thrown if the server can provide OPC_ATTR_ERROR attribute for each failed item and does.
        /// </exception>
        /// <returns>
        /// An array of <see cref="OperationResult"/> objects
        /// giving the error codes for all items requested.
        /// </returns>
        [Description("Writes named items into an OPC server or OPC servers. Values, qualities and timestamps are written.")]
        [NotNull]
        OperationResult[] WriteMultipleItems([NotNull] DAItemVtqArguments[] argumentsArray);

        /// <summary>
        /// Writes values into named items in an OPC server or OPC servers. Only the item values are written (qualities and timestamp are not written).
        /// </summary>
        /// <exception cref="DAItemException">
        /// Writing multiple items failed on the level of the entire operation.
        /// Not thrown if the server can provide OPC_ATTR_ERROR attribute for each failed item and does.
        /// </exception>
        /// <returns>
        /// An array of <see cref="OperationResult"/> objects
        /// giving the error codes for all items requested.
        /// </returns>
        /// <seealso cref="M:BriviNex.EasyOpc.DataAccess.AdvancedClient.WriteMultipleItems(BriviNex.EasyOpc.DataAccess.DAItemValueArguments[])">IEasyDAClient.WriteMultipleItemValues Method (local version)</seealso>
        [NotNull]
        [Description("Writes values into named items in an OPC server or OPC servers. Only the item values are written (qualities and timestamp are not written).")]
        OperationResult[] WriteMultipleItemValues([NotNull] DAItemValueArguments[] argumentsArray);

        #endregion // Public methods

        #region Browsing methods

        /// <summary>
        /// Browses the specified computer and returns information about OPC (Data Access) servers found.
        /// </summary>
        /// <param name="location">
        /// Identifies where the method should look for OPC servers.
        /// Use utility class <see cref="DALocation"/> to create the value of this argument in an easy way.
        /// </param>
        /// <param name="technologies">An enumerated value specifying the OPC technologies to browse for.</param>
        /// <remarks>
        /// If  the information about only some servers is desired, it is more
        /// efficient to use a specific <see cref="DAServerDescriptor"/> rather than browse
        /// using this method.
        /// </remarks>
        /// <threadsafety>Static, see the library thread safety guidelines.</threadsafety>
        /// <returns>An object of a <see cref="ServerElementCollection"/> class.</returns>
        [Description("Browses the specified computer and returns information about OPC (Data Access) servers found.")]
        [NotNull]
        ServerElementCollection BrowseServers([NotNull] string location, OpcTechnologies technologies);

        #region Node browsing

        /// <summary>
        /// Browse for child nodes. Specify server descriptor, parent item ID, and node filter.
        /// </summary>
        /// <threadsafety>Static, see the library thread safety guidelines.</threadsafety>
        /// <returns>An object of a <see cref="DANodeElementCollection"/> class.</returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [Description("Browse for child nodes. Specify server descriptor, parent item ID, and node filter.")]
        [NotNull]
        DANodeElementCollection BrowseNodes([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor parentNodeDescriptor, [NotNull] DABrowseParameters browseParameters);

        /// <summary>
        /// Browse for access paths. Specify server descriptor, and node descriptor.
        /// </summary>
        /// <threadsafety>Static, see the library thread safety guidelines.</threadsafety>
        /// <returns>An array of path strings.</returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [Description("Browse for access paths. Specify server descriptor, and node descriptor.")]
        [NotNull]
        string[] BrowseAccessPaths([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor);

        /// <summary>
        /// Browse for available item properties. Specify server descriptor, and node descriptor.
        /// </summary>
        /// <threadsafety>Static, see the library thread safety guidelines.</threadsafety>
        /// <returns>An object of class DAPropertyElementCollection.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [Description("Browse for available item properties. Specify server descriptor, and node descriptor.")]
        DAPropertyElementCollection BrowseProperties([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor);

        #endregion // Node browsing

        #endregion // Browsing methods
    }

    #endregion // IEasyDAClient methods

    #region IEasyDAClient methods for item subscriptions

    partial interface IEasyDAClient
    {
        #region Subscribing

        /// <summary>
        /// Subscribe to changes of multiple OPC items. The <see cref="ItemChanged"/> event will be
        /// generated for each significant item change. Callback methods will be invoked if they are
        /// specified in the argument objects.
        /// </summary>
        /// <exception cref="DAItemException">
        /// At least one operation failed on the level of the entire operation.
        /// </exception>
        /// <returns>
        /// An array of <see cref="int"/>s containing handles of each item subscription requested.
        /// </returns>
        [NotNull]
        [Description("Subscribe to changes of multiple OPC items. The ItemChanged event will be generated for each significant item change. Callback methods will be invoked if they are specified in the argument objects.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ItemChanged")]
        int[] SubscribeMultipleItems([NotNull] EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray);

        #endregion // Subscribing

        #region Other item subscription methods

        /// <summary>
        /// Changes parameters of subscriptions to multiple OPC items.
        /// </summary>
        /// <exception cref="DAItemException">
        /// Changes of subscription parameters failed on the level of the entire operation.
        /// </exception>
        [Description("Changes parameters of subscriptions to multiple OPC items.")]
        void ChangeMultipleItemSubscriptions([NotNull] DAHandleGroupArguments[] argumentsArray);

        #endregion // Other item subscription methods

        #region Unsubscribing

        /// <summary>
        /// Unsubscribe from changes of multiple OPC items, specifying an enumerable of integer handles.
        /// </summary>
        /// <exception cref="DAItemException">
        /// Unsubscribing from multiple items failed on the level of the entire operation.
        /// </exception>
        [Description("Unsubscribe from changes of multiple OPC items, specifying an enumerable of integer handles.")]
        void UnsubscribeMultipleItems([NotNull] IEnumerable<int> handlesToUnsubscribe);

        /// <summary>
        /// Unsubscribe from changes to all OPC items.
        /// </summary>
        [Description("Unsubscribe from changes to all OPC items.")]
        void UnsubscribeAllItems();

        #endregion // Unsubscribing

        #region Events

        /// <summary>
        /// Raised for every significant change in an OPC item subscribed to by the <see cref="IAdvancedClient.SubscribeItem"/> method.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeItem")]
        [Description("Raised for every significant change in an OPC item subscribed to by the SubscribeItem method.")]
        event EasyDAItemChangedEventHandler ItemChanged;

        #endregion // Events
    }

    #endregion // IEasyDAClient methods for item subscriptions
}
