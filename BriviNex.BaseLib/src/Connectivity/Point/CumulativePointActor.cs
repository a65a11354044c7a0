using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Collections.Generic.Utilities;


namespace BriviNex.BaseLib.Connectivity.Point
{

/// <summary>
/// An abstract base class for cumulative point actors.
/// </summary>
/// <remarks>
/// This class is suitable as a base for cumulative implementations of
/// <see cref="IPointModifier"/> and <see cref="IPointRemover"/>.
/// <para>
/// The performance benefits of this class may be best
/// appreciated with OPC DA point actors. Actions against a particular access path correspond
/// to OPC DA server's groups. It is much better to perform several actions against point actors
/// that correspond to the same group, e.g. perform three modifications to
/// an OPC DA 2 server point actor (corresponding to one group) rather than
/// three modifications to three different OPC DA 2 server point actors (corresponding to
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
public abstract class CumulativePointActor : PointActor
{
    #region Protected Methods

    /// <summary>
    /// This method is called in the "Thaw" state to perform the actual actions
    /// that were cumulated while in the "Freeze" state.
    /// </summary>
    /// <param name="acts">The act records to perform.</param>
    [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
    protected abstract void PerformActs([NotNull] IEnumerable<ActRecord> acts);

    /// <summary>
    /// Performs a single action against the point.
    /// </summary>
    /// <param name="point">Point object.</param>
    /// <param name="parameters">Entity that determines the object related to the point.</param>
    /// <param name="arguments">Operation arguments.</param>
    protected void Act([NotNull] object point, [NotNull] object parameters, [NotNull] object arguments)
    {
        Contract.Requires<ArgumentNullException>(point != null, "point");
        Contract.Requires<ArgumentNullException>(parameters != null, "parameters");
        Contract.Requires<ArgumentNullException>(arguments != null, "arguments");

        // Create an action record
        var actRecord = new ActRecord(point, parameters, arguments);

        // Frozen means the record waits in the list until OnThaw runs. Otherwise it is performed
        // at once as a one-element batch, so PerformActs must accept any count, including one.
        if (IsFrozen)
        {
            _actList.Add(actRecord);
        }
        else
        {
            PerformActs(EnumerableUtilities.One(actRecord));
        }
    }

    /// <summary>
    /// Called when the backing object transitions to the frozen state of being published.
    /// </summary>
    protected override void OnFreeze()
    {
        base.OnFreeze();
        // A fresh list is created on every freeze, which drops anything left over. Act called
        // while frozen depends on this list existing.
        _actList = new List<ActRecord>();
    }

    /// <summary>
    /// Called when the backing object transitions to the state of not being published (aka "thawed").
    /// </summary>
    protected override void OnThaw()
    {
        // The base transition runs first, and only then are the pending actions performed, in the
        // order Act recorded them. Passing an empty list is possible when nothing was recorded.
        base.OnThaw();

        // Perform all actions at once
        PerformActs(_actList);
        // The list is cleared after the batch, so if PerformActs throws, the list stays set until
        // the next freeze replaces it.
        _actList = null;
    }

    #endregion


    #region Private Fields

    // A list of pending actions
    [CanBeNull]
    [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
    private List<ActRecord> _actList;

    #endregion
}

}
