using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Algorithms
{
    /// <summary>
    /// A helper class that counts nested locks, and notifies on the first lock and on the last unlock.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [ComVisible(false)]
    public class Locker
    {
        /// <summary>
        /// An atomic counter of the number of locks.
        /// </summary>
        private int _lockCount;

        /// <summary>
        /// Determines whether the locker is currently locked.
        /// </summary>
        /// <value>
        /// <b>true</b> if the locker is currently locked; <b>false</b> otherwise.
        /// </value>
        protected bool IsLocked
        {
            get
            {
                // Reads the count once with no barrier, so the answer can already be stale when it
                // is returned.
                var result = (_lockCount != 0);
                return result;
            }
        }

        /// <summary>
        /// Locks the locker; if this is the first lock, then causes <see cref="OnFirstLock"/> method call.
        /// </summary>
        /// <remarks>
        /// Thread-safe.
        /// </remarks>
        public void Lock()
        {
            // Only the thread whose increment makes the count 1 runs OnFirstLock, so concurrent
            // Lock calls fire it once per transition from unlocked.
            var newLockCount = Interlocked.Increment(ref _lockCount);
            if (newLockCount == 1)
            {
                OnFirstLock();
            }
        }

        /// <summary>
        /// Unlocks the locker; if this is the last unlock, then causes
        /// <see cref="OnLastUnlock"/> method call.
        /// </summary>
        /// <remarks>
        /// Thread-safe.
        /// </remarks>
        public void Unlock()
        {
            // Every Unlock must pair with an earlier Lock; an extra Unlock drives the count below
            // zero, and the next Lock then never reaches 1.
            var newLockCount = Interlocked.Decrement(ref _lockCount);
            if (newLockCount == 0)
            {
                // Runs on the unlocking thread; a Lock from another thread may already have raised
                // the count again before this hook runs.
                OnLastUnlock();
            }
        }

        /// <summary>
        /// Method to be called when the locker was locked for the first time.
        /// </summary>
        protected virtual void OnFirstLock()
        {
        }

        /// <summary>
        /// Method to be called when the locker was unlocked the last time.
        /// </summary>
        protected virtual void OnLastUnlock()
        {
        }
    }
}
