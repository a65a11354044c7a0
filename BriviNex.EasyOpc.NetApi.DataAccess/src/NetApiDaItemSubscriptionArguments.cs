namespace BriviNex.EasyOpc.NetApi.DataAccess
{
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using JetBrains.Annotations;
using Opc.Da;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.OperationModel;

/// <summary>
/// Represents the state of an item subscription.
/// </summary>
[SecuritySafeCritical, SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[Designable(false)]
internal class NetApiDaItemSubscriptionArguments : EasyDAItemSubscriptionArguments
{
    /// <summary>
    /// Volatile because the state and handle are read and written from different threads without
    /// the lock.
    /// </summary>
    private volatile NetApiItemSubscriptionState _subscriptionState;
    private volatile int _handle;

    [CanBeNull]
    private DAGroupParameters _originalGroupParameters;

    [CanBeNull]
    private DAGroupParameters _groupParametersToModified;

    /// <summary>
    /// Guards only the pending-parameter fields; GroupParameters itself is swapped under this lock
    /// but read outside it by SetItemParameters.
    /// </summary>
    [NotNull]
    private readonly object _groupParameterstoModifiedLock = new object();

    /// <summary>
    /// Initializes a new instance of the <see cref="NetApiDaItemSubscriptionArguments"/> class.
    /// </summary>
    /// <param name="itemSubscriptionArguments">The <see cref="EasyDAItemSubscriptionArguments"/> instance to initialize the new instance from.</param>
    /// <param name="handle">An initial value of the client handle used to distinguish the event that belongs to the
    /// instance. </param>
    /// 
    public NetApiDaItemSubscriptionArguments([NotNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments, int handle)
        : base(
            new ServerDescriptor(itemSubscriptionArguments.ServerDescriptor),
            new DAItemDescriptor(itemSubscriptionArguments.ItemDescriptor),
            new DAGroupParameters(itemSubscriptionArguments.GroupParameters),
            itemSubscriptionArguments.Callback, itemSubscriptionArguments.State)
    {
        // The item is built from the caller's descriptor and parameters, while the base holds
        // copies of them.
        Item = NetApiEasyToOpcNetApi.ToItem(
            itemSubscriptionArguments.ItemDescriptor, itemSubscriptionArguments.GroupParameters);
        // The item's client handle is this object, so server callbacks lead straight back to it.
        Item.ClientHandle = this;
        _handle = handle;
    }

    /// <summary>
    /// Gets the <see cref="Item"/> instance representing the subscribed item.
    /// </summary>
    /// <value>
    /// The <see cref="Item"/> instance representing the subscribed item.
    /// </value>
    [NotNull]
    [SuppressMessage("BriviNex.Contracts", "CX5102:AutoImplementedPropertyNotNullInvariant")]
    public Item Item { get; private set; }

    /// <summary>
    /// Gets the value of the client handle used to distinguish that the event belongs to the instance.
    /// </summary>
    /// <remarks>
    /// Even if the client handle is not much different from a unique serial number, it is arranged so that it can also serve as
    /// the key in hash-table-like collections.
    /// </remarks>
    /// <value>
    /// The value of the client handle used to distinguish that the event belongs to the instance.
    /// </value>
    public int Handle
    {
        get { return _handle; }
    }

    /// <summary>
    /// Gets or sets the state of subscription of the instance.
    /// </summary>
    /// <value>
    /// The state of subscription of the instance.
    /// </value>
    [PropertyBehavior(true)]
    public NetApiItemSubscriptionState SubscriptionState
    {
        get { return _subscriptionState; }
        set { _subscriptionState = value; }
    }

    /// <summary>
    /// Gets or sets the underlying <see cref="NetApiOpcDaSubscription"/> instance that handles the corresponding OPC
    /// subscription.
    /// </summary>
    /// <remarks>
    /// The underlying <see cref="NetApiOpcDaSubscription"/> instance changes for each successful subscription.
    /// However, instances of the parent <see cref="NetApiDaItemSubscriptionArguments"/> class remain constant over the whole lifetime
    /// of a group.
    /// The value is a null reference if it is not subscribed or when it was not successful.
    /// </remarks>
    /// <value>
    /// The underlying <see cref="NetApiOpcDaSubscription"/> instance that handles the corresponding OPC subscription.
    /// </value>
    [CanBeNull, PropertyBehavior(true)]
    public NetApiOpcDaSubscription Subscription { get; set; }

    /// <summary>
    /// Gets or sets the subscription exception.
    /// </summary>
    /// <remarks>
    /// The value is a null reference if it is not subscribed or when it was successful.
    /// </remarks>
    [CanBeNull, PropertyBehavior(true)]
    public System.Exception Exception { get; set; }

    /// <summary>
    /// Gets the value of <see cref="BriviNex.EasyOpc.NetApi.DataAccess.NetApiOpcDaItemMask"/> specifying which properties are to be modified.
    /// </summary>
    /// <value>
    /// The value of <see cref="BriviNex.EasyOpc.NetApi.DataAccess.NetApiOpcDaItemMask"/> specifying which properties are to be modified.
    /// </value>
    public int MaskToModify { get; private set; }

    /// <summary>
    /// Gets or sets the parameters of the OPC groups to be modified.
    /// </summary>
    /// <value>
    /// The parameters of the <see cref="NetApiOpcDaItemGroup"/> instance to be modified.
    /// </value>
    [CanBeNull, PropertyBehavior(true)]
    public DAGroupParameters GroupParametersToModified
    {
        get
        {
            DAGroupParameters result;
            lock (_groupParameterstoModifiedLock)
            {
                result = _groupParametersToModified;
            }
            return result;
        }
        set
        {
            lock (_groupParameterstoModifiedLock)
            {
                _groupParametersToModified = value;
            }
        }
    }

    /// <summary>
    /// Returns whether the instance of the class raises event
    /// corresponding to its __#SubscriptionState__ property.
    /// </summary>
    /// <returns>
    /// true, if it raises corresponding event
    ///  false, otherwise.
    /// </returns>
    public bool CanRaiseEvent()
    {
        switch (SubscriptionState)
        {
            case NetApiItemSubscriptionState.Active:
            case NetApiItemSubscriptionState.None:
            case NetApiItemSubscriptionState.WaitForRemove:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Determines whether the instance of the class contains permanent exception.
    /// </summary>
    /// <returns>
    /// true, if it contains exception in OPC item level,
    ///  false, otherwise.
    /// </returns>
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public bool ContainsPermanentException()
    {
        switch (SubscriptionState)
        {
            case NetApiItemSubscriptionState.PermanentError:
            case NetApiItemSubscriptionState.PermanentErrorToEvent:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Returns whether the item is subscribed.
    /// </summary>
    /// <returns>
    /// true, if the item is subscribed or waiting for unsubscription or unsubscription has been error,
    ///  false, otherwise.
    /// </returns>
    public bool IsSubscribed()
    {
        switch (SubscriptionState)
        {
            case NetApiItemSubscriptionState.Active:
            case NetApiItemSubscriptionState.WaitForRemove:
            case NetApiItemSubscriptionState.RemoveError:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Determines whether the instance can be modified.
    /// </summary>
    /// <remarks>
    /// In other words, this function indicates whether the item is subscribed and its group parameters
    /// can be altered. So far, it does not consider calling Terminate method so that it returns true.
    /// </remarks>
    /// <returns>
    /// true, if the instance can be modified.
    ///  false, otherwise.
    /// </returns>
    public bool CanBeModified()
    {
        switch (SubscriptionState)
        {
            case NetApiItemSubscriptionState.Active:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Determines whether the instance is waiting to be added to the group.
    /// </summary>
    /// <returns>
    /// true, if the instance is waiting to be added to the group,
    ///  false, otherwise.
    /// </returns>
    public bool IsWaitingToAdd()
    {
        switch (SubscriptionState)
        {
            case NetApiItemSubscriptionState.None:
            case NetApiItemSubscriptionState.AddingError:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Determines whether the instance is waiting to be added to the group
    /// or has already been added.
    /// </summary>
    /// <returns>
    /// true, if the instance is waiting to be added to the group
    /// or already added,
    ///  false, otherwise.
    /// </returns>
    public bool IsWaitingToAddOrActive()
    {
        switch (SubscriptionState)
        {
            case NetApiItemSubscriptionState.None:
            case NetApiItemSubscriptionState.AddingError:
            case NetApiItemSubscriptionState.Active:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Determines whether the instance has invalid handle or in permanent error state.
    /// </summary>
    /// <returns>
    /// true, if the instance has invalid handle or in permanent error state,
    ///  false, otherwise.
    /// </returns>
    public bool IsInvalidOrPermanentError()
    {
        switch (SubscriptionState)
        {
            case NetApiItemSubscriptionState.PermanentErrorToEvent:
            case NetApiItemSubscriptionState.PermanentError:
                return true;
            default:
                // Outside the permanent error states, a zeroed handle alone makes the instance
                // count as invalid.
                return !IsHandleValid();
        }
    }

    /// <summary>
    /// Determines whether the handle of the instance is valid
    /// </summary>
    /// <returns>
    /// true, if the handle is valid,
    ///  false, otherwise.
    /// </returns>
    public bool IsHandleValid()
    {
        // Zero is reserved as the invalid handle, so real handles must never be zero.
        return Handle != 0;
    }

    /// <summary>
    /// Sets the handle of the instance to be invalid and returns the preceding handle.
    /// </summary>
    public int InvalidateHandle()
    {
        int result = _handle;
        // After this the hash code changes to 0, so the instance must be taken out of any
        // hash-based collection before calling this.
        _handle = 0;
        return result;
    }

    /// <summary>
    /// Saves a copy of the item specified with the parameter.
    /// Invoked after the original item is returned by __NetApiDaSubscriptionOperation__.
    /// </summary>
    /// <param name="item">
    /// The original item to save.
    /// </param>
    public void SaveItem([CanBeNull] Item item)
    {
        if (item == null)
            return;

        // A copy is kept so later changes to the returned item do not reach this instance.
        Item = new Item(item);
        // Group parameters are taken from the original item, not the copy.
        NetApiEasyToOpcNetApi.SetGroupParameters(GroupParameters, item);
    }

    /// <summary>
    /// Prepares the parameters of the instance to modify the contained OPC item.
    /// </summary>
    /// <remarks>
    /// Before invoking this method, specify the desired parameters for the item in the __GroupParametersToModified__ property.
    /// </remarks>
    /// <returns>
    /// true, if modifying is needed,
    ///  false, otherwise.
    /// </returns>
    public bool PrepareToModifyItem()
    {
        lock (_groupParameterstoModifiedLock)
        {
            if (_groupParametersToModified == null)
                return false;

            // The current parameters are kept so RevertModifyItem can restore them if the change
            // fails.
            _originalGroupParameters = GroupParameters;
            GroupParameters = _groupParametersToModified;
            // Clearing the pending value marks the request as taken, so a new request set from now
            // on is a separate pending change.
            _groupParametersToModified = null;
        }
        MaskToModify = NetApiEasyToOpcNetApi.SetItemParameters(Item, GroupParameters);
        // A mask of zero means no item property differs, so no modify call is needed.
        return MaskToModify != 0;
    }

    /// <summary>
    /// Prepares the parameters of the instance to add an associated item
    /// to the OPC group, according to the specified parameters.
    /// </summary>
    public void PreparedToAdd()
    {
        lock (_groupParameterstoModifiedLock)
        {
            // The state is reset even when nothing is pending, so the instance always counts as
            // waiting to add.
            SubscriptionState = NetApiItemSubscriptionState.None;
            if (_groupParametersToModified == null)
                return;
            GroupParameters = _groupParametersToModified;
            _groupParametersToModified = null;
        }
        NetApiEasyToOpcNetApi.SetItemParameters(Item, GroupParameters);
    }

    /// <summary>
    /// Reverses the parameters of the instance to eliminate changes made.
    /// Invoked when modifying the item was not successful.
    /// </summary>
    public void RevertModifyItem()
    {
        lock (_groupParameterstoModifiedLock)
        {
            // A pending request that arrived meanwhile wins; otherwise the failed parameters are
            // queued again to be retried.
            if (_groupParametersToModified == null)
                _groupParametersToModified = GroupParameters;
            // Null when no modify was prepared, in which case current parameters stay.
            if (_originalGroupParameters != null)
            {
                GroupParameters = _originalGroupParameters;
                _originalGroupParameters = null;
            }
        }
        // Brings the item back in line with the restored parameters.
        NetApiEasyToOpcNetApi.SetItemParameters(Item, GroupParameters);
        MaskToModify = 0;
    }

    public override bool Equals(object obj)
    {
        // Identity equality pairs with a hash code that stays valid only while Handle is
        // unchanged.
        return ReferenceEquals(this, obj);
    }

    public override int GetHashCode()
    {
        // The handle doubles as the hash so instances can key hash tables, as the Handle remarks
        // say.
        return Handle;
    }
}
}
