using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;


namespace BriviNex.BaseLib.Connectivity.Point
{
/// <summary>
/// An abstract base class for cumulative point subscribers.
/// </summary>
/// <remarks>
/// This class is suitable as a base for cumulative implementations of
/// <see cref="IPointSubscriber"/>.
/// <para>
/// The performance benefits of this class may be best
/// appreciated with OPC DA point subscibers. Actions against a particular access path correspond
/// to OPC DA server's groups. It is much better to perform several actions against point subscribers
/// that correspond to the same group, e.g. perform three subscription to
/// an OPC DA 2 server point subscriber (corresponding to one group) rather than
/// three subscriptions to three different OPC DA 2 server point subscribers (corresponding to
/// three different groups).
/// </para>
/// <para>
/// Descendant classes that perform actions on protocol or networking level may receive
/// a number of actions stored as an array or list, rather than go to protocol or networking
/// level separately for each action.
/// </para>
/// </remarks>
[CLSCompliant(true)]
[ComVisible(false)]
[SuppressMessage("Microsoft.Design", "CA1005:AvoidExcessiveParametersOnGenericTypes")]
public abstract class CumulativePointSubscriber : PointActor, IPointSubscriber
{
    #region Public Methods
        
    /// <summary>
    /// Adds a subscription to the point.
    /// </summary>
    /// <param name="state">Application-specific state that is passed back in the
    /// notification, via second argument "StateFromSubscribe" of PointChanged event.
    /// The don't-care value is null.</param>
    /// <param name="point">Point object.</param>
    /// <param name="parameters">Entity that determines the object related to the point.</param>
    /// <param name="arguments">Operation arguments.</param>
    /// <returns>Reference to the subscription object.</returns>
    public virtual int Subscribe
    (
        object state,
        object point,
        object parameters,
        object arguments
    )
    {
        Contract.Requires<ArgumentNullException>(point != null, "point");
        Contract.Requires<ArgumentNullException>(parameters != null, "parameters");
        Contract.Requires<ArgumentNullException>(arguments != null, "arguments");

        // Create a subscriber record
        var subscribeRecord = new SubscribeRecord(state, point, parameters, arguments);

        int handle;

        // Serialize guards the handle manager and the pending collections, so a freeze or thaw
        // cannot interleave with allocating a handle.
        lock (Serialize)
        {
            if (IsFrozen)
            {
                // While frozen, no real handle exists yet, so the wrapper holds null until OnThaw
                // fills it in. The caller gets a handle straight away.
                handle = _handleManager.AllocateHandle(new Wrapper<int?>(null));
                _subscribeDictionary.AddNew(handle, subscribeRecord);
            }
            else
            {
                IEnumerable<int> realHandleEnumerable = PerformSubscribes(EnumerableUtilities.One(subscribeRecord));
                // Single() throws unless PerformSubscribes returns exactly one handle for the one
                // record, so implementations must keep a one-to-one result.
                int realHandle = realHandleEnumerable.Single();
                handle = _handleManager.AllocateHandle(new Wrapper<int?>(realHandle));
            }
        }

        return handle;
    }

    /// <summary>
    /// Removes a subscription.
    /// </summary>
    /// <param name="handle">Reference to the subscription object.</param>
    public void Unsubscribe(int handle)
    {
        Wrapper<int?> wrapped;
        int realHandle;

        lock (Serialize)
        {
            wrapped = _handleManager.GetObject(handle);
            // A subscription made while frozen has no real handle before thaw, nor one that got
            // no handle at thaw; it is dropped from the pending subscribe records, if any, instead.
            if (!wrapped.Wrapped.HasValue)
            {
                _subscribeDictionary?.Remove(handle);
                _handleManager.FreeExistingHandle(handle);
                return;
            }
            realHandle = wrapped.Wrapped.Value;

            if (IsFrozen)
            {
                // While frozen, the real handle is queued and sent together with the others in the
                // batch at thaw.
                _unsubscribeList.Add(realHandle);
            }
            else
            {
                PerformUnsubscribes(EnumerableUtilities.One(realHandle));
            }

            // The caller's handle is freed in both branches. Reusing it afterwards is not valid.
            _handleManager.FreeExistingHandle(handle);
        }
    }

    /// <summary>
    /// Occurs when the subscribed point changes.
    /// </summary>
    [field: NonSerialized]
    public event EventHandler<PointChangedEventArgs> PointChanged;

    #endregion


    #region Protected Methods

    /// <summary>
    /// This method is called in the "Thaw" state to perform the actual subscribes
    /// that were cumulated while in the "Freeze" state.
    /// </summary>
    /// <param name="subscribes">The subscribe records to perform.</param>
    /// <returns>Collection of point references for successfully subscribed points.</returns>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
    protected abstract IEnumerable<int> PerformSubscribes([NotNull] IEnumerable<SubscribeRecord> subscribes);

    /// <summary>
    /// This method is called in the "Thaw" state to perform the actual unsubscribes
    /// that were cumulated while in the "Freeze" state.
    /// </summary>
    /// <param name="unsubscribes">Point references of the points to unsubscribe.</param>
    [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
    protected abstract void PerformUnsubscribes([NotNull] IEnumerable<int> unsubscribes);

    /// <summary>
    /// Called when the backing object transitions to the frozen state of being published.
    /// </summary>
    protected override void OnFreeze()
    {
        base.OnFreeze();
        _subscribeDictionary = new Dictionary<int, SubscribeRecord>();
        _unsubscribeList = new List<int>();
    }

    /// <summary>
    /// Raises the PointChanged event (see <see cref="PointChanged" />).
    /// </summary>
    /// <remarks>
    /// <para>
    /// When overriding <see cref="OnPointChanged" /> in a derived class, be sure to call the base class's 
    /// <see cref="OnPointChanged" /> method so that registered delegates receive the event.
    /// </para>
    /// </remarks>
    /// <param name="e">Event arguments.</param>
    protected void OnPointChanged([NotNull] PointChangedEventArgs e)
    {
        Contract.Requires<ArgumentNullException>(e != null, "e");

        // Copying the delegate first means a handler removed between the test and the call cannot
        // leave a null to invoke.
        var handler = PointChanged;
        if (handler != null)
            handler(this, e);
    }

    /// <summary>
    /// Called when the backing object transitions to the state of not being published (aka "thawed").
    /// </summary>
    protected override void OnThaw()
    {
        base.OnThaw();

        // Perform all unsubscribes at once
        PerformUnsubscribes(_unsubscribeList);
        _unsubscribeList = null;

        // Perform all subscribes at once
        IEnumerable<int> realHandles = PerformSubscribes(_subscribeDictionary.Values);
        // Results are matched to keys by position. This relies on Values and Keys enumerating the
        // dictionary in the same order, and on PerformSubscribes returning one handle per record
        // in that order.
        var enumerator = realHandles.GetEnumerator();

        // Update the references of all just subscribed points
        foreach (int handle in _subscribeDictionary.Keys)
        {
            Wrapper<int?> wrapper = _handleManager.GetObject(handle);
            // If fewer handles come back than records, the remaining wrappers get no real handle.
            wrapper.Wrapped = enumerator.MoveNext() ? enumerator.Current : (int?)null;
        }

        // The dictionary is dropped only after every wrapper is updated, so Subscribe calls made
        // after thaw go directly to PerformSubscribes.
        _subscribeDictionary = null;
    }

    #endregion


    #region Private Fields

    // Handle manager, to ensure the proper handling of cumulative subscribes
    [NotNull]
    private readonly HandleManager<Wrapper<int?>> _handleManager = new HandleManager<Wrapper<int?>>();

    // Dictionary of subscribe records, to ensure the proper handling of cumulative subscribes
    [CanBeNull]
    [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
    private Dictionary<int, SubscribeRecord> _subscribeDictionary;

    // Storing references of points being unsubscribed while the object is frozen
    [CanBeNull]
    private List<int> _unsubscribeList;

    #endregion
}

}
