/*
 * Holds a WaitCallback, its state and an optional captured ExecutionContext. Execute either calls
 * the callback directly or runs it inside that context through one shared static handler that
 * unpacks the item.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Threading
{

internal class WorkItem
{

    /// <summary>
    /// Created once and shared by every item.
    /// </summary>
    [NotNull]
    private static readonly ContextCallback ContextCallback = ContextCallbackHandler;

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public WorkItem([NotNull] WaitCallback callback, [CanBeNull] object state, [CanBeNull] ExecutionContext context)
    {
        Context = context;
        Callback = callback;
        State = state;
    }

    [NotNull, InvalidValue(null, typeof(ArgumentNullException))]
    public WaitCallback Callback { get; set; }

    [CanBeNull]
    public ExecutionContext Context { get; set; }

    [CanBeNull]
    public object State { get; set; }

    [SecurityCritical]
    public void Execute()
    {
        if (Context != null)
        {
            // Passes this item as the state so the static handler can reach Callback and State.
            ExecutionContext.Run(Context, ContextCallback, this);
        }
        else
        {
            Callback(State);
        }
    }

    private static void ContextCallbackHandler([CanBeNull] object state)
    {
        var workItem = (WorkItem)state;
        workItem.Callback(workItem.State);
    }

}

}
