using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.BaseLib.Threading
{

/// <summary>
/// Represents a wrapper around the <see cref="Monitor"/> class; this class is a bit easier to use than <see cref="Monitor"/> itself.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public class MonitorLock : IDisposable
{

    [NotNull]
    private readonly object _obj;

    /// <summary>
    /// Makes Dispose idempotent so the monitor is exited at most once.
    /// </summary>
    private bool _disposed;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly bool _taken;

    /// <summary>
    /// Initializes a new instance of the <see cref="MonitorLock"/> class.
    /// </summary>
    /// <param name="obj">Object to enter the monitor lock on.</param>
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
    public MonitorLock([NotNull] object obj)
        : this(obj, -1)
    {
        Contract.Requires<ArgumentNullException>(obj != null, "obj");
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MonitorLock"/> class.
    /// </summary>
    /// <param name="obj">Object to enter the monitor lock on.</param>
    /// <param name="millisecondsTimeout">Number of milliseconds to wait while trying to enter the lock.</param>
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
    public MonitorLock([NotNull] object obj, int millisecondsTimeout)
    {
        Contract.Requires<ArgumentNullException>(obj != null, "obj");
        Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));

        _obj = obj;
        // A timeout of -1 waits without limit; otherwise _taken stays false when the wait runs
        // out, and the caller must check Taken.
        Monitor.TryEnter(_obj, millisecondsTimeout, ref _taken);
    }

    /// <summary>
    /// Finalizes the object, releasing the monitor lock if needed.
    /// </summary>
    ~MonitorLock()
    {
        // From IDisposable interface.
        Dispose(false);
    }

    /// <summary>
    /// Gets a value indicating whether the monitor lock has been taken.
    /// </summary>
    [PublicAPI]
    public bool Taken
    {
        get { return _taken; }
    }

    #region IDisposable Members

    /// <summary>
    /// Releases the monitor lock.
    /// </summary>
    public void Dispose()
    {
        // From IDisposable interface.
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Called when the object is being disposed.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            // Exits only if this instance entered; Monitor.Exit must run on the thread that
            // entered, so dispose on the constructing thread.
            if (disposing && _taken)
                Monitor.Exit(_obj);
            _disposed = true;
        }
    }

    #endregion IDisposable Members

} // class MonitorLock

} // namespace BriviNex.BaseLib.Threading
