/*
 * Runs a batch of actions by the cheapest route for its size: an empty array does nothing, a
 * single action runs inline on the caller's thread, and two or more go to Parallel.Invoke, which
 * returns only after all have finished.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Threading.Tasks
{
    /// <summary>
    /// Useful utility methods pertaining to Task Parallel Library.
    /// </summary>
    [ComVisible(false)]
    public static class ParallelUtilities
    {
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void OptimizedInvoke([NotNull] params Action[] actions)
        {
            if (actions == null)
                throw new ArgumentNullException(nameof(actions));
            // A lone action is called directly below, so a null one is rejected here rather than
            // failing at the call.
            Contract.Requires<ArgumentException>((actions == null) || (actions.Length != 1) || (actions[0] != null),
                "A single action must not be null for parallel optimized invoke.");

            // Dispatch a call
            if (actions.Length < 1)
            {
                // Do nothing
            }
            else if (actions.Length == 1)
            {
                // Do not digress to Task, invoke it directly.
                var action = actions[0];
                // Exceptions from this action reach the caller unwrapped, unlike Parallel.Invoke,
                // which gathers them into an AggregateException.
                action();
            }
            else
            {
                // No order among the actions is guaranteed, and they may run concurrently.
                System.Threading.Tasks.Parallel.Invoke(actions);
            }
        }
    }
}
