using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Threading
{
    /// <summary>
    /// Executes queued work items on the thread pool one at a time, in the order they were queued.
    /// </summary>
    /// <remarks>
    /// Each work item runs in the execution context of the thread that queued it. An exception
    /// thrown by a work item is not caught, as with <see cref="ThreadPool.QueueUserWorkItem(WaitCallback)"/>.
    /// </remarks>
    [ComVisible(false)]
    public class FifoExecution
    {
        [NotNull]
        private readonly Queue<WorkItem> _workItems = new Queue<WorkItem>();

        /// <summary>
        /// Whether a thread pool thread is running the queued work items.
        /// </summary>
        private bool _running;

        /// <summary>
        /// Queues the callback for execution after all callbacks queued before it.
        /// </summary>
        [SecuritySafeCritical]
        public void QueueUserWorkItem([NotNull] WaitCallback callback)
        {
            if (callback == null)
                throw new ArgumentNullException(nameof(callback));
            var workItem = new WorkItem(callback, null, ExecutionContext.Capture());
            lock (_workItems)
            {
                _workItems.Enqueue(workItem);
                if (_running)
                    return;
                _running = true;
            }
            ThreadPool.UnsafeQueueUserWorkItem(ExecuteWorkItems, null);
        }

        [SecurityCritical]
        private void ExecuteWorkItems([CanBeNull] object state)
        {
            while (true)
            {
                WorkItem workItem;
                lock (_workItems)
                {
                    if (_workItems.Count == 0)
                    {
                        _running = false;
                        return;
                    }
                    workItem = _workItems.Dequeue();
                }
                workItem.Execute();
            }
        }
    }
}
