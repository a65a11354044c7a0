using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Threading
{
    #region Comments for inclusion with the class

    /// <summary>
    /// Connection utility for resources with some known timeout/time-lapse capabilities.
    /// </summary>
    /// <remarks>
    /// The class allows two or more threads to "rendez-vous" in a thread-safe way even in cases when the operation being waited
    /// for may take a long time (or even indefinitely long). The technique is safe in the sense that both threads can detect
    /// whether the operation has, or has not, been finished.
    /// The main reason of using the class is to support components that principally do not support unlimited wait, i.e.
    /// components that mandate <b>both</b> connect and disconnect to be completed typically within reasonable time - however,
    /// because of various errors (possibly external), the requested operation could have still failed.
    /// </remarks>
    #endregion
    [ComVisible(false)]
    public class SessionConnector
    {
        #region Construction and destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="SessionConnector"/> class.
        /// </summary>
        /// <param name="connectFunc">Specifies the function called when connection is requested.</param>
        /// <param name="disconnectAction">Specifies the action called when disconnection is requested.</param>
        public SessionConnector([NotNull] Func<Exception> connectFunc, [NotNull] Action disconnectAction)
            : this(connectFunc, disconnectAction, null)
        {
            // These checks run after the chained constructor has already validated the same
            // arguments.
            Requires.ArgumentNotNull(connectFunc, "connectFunc");
            Requires.ArgumentNotNull(disconnectAction, "disconnectAction");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SessionConnector"/> class.
        /// </summary>
        /// <param name="connectFunc">Specifies the function called when connection is requested.</param>
        /// <param name="disconnectAction">Specifies the action called when disconnection is requested.</param>
        /// <param name="connectCallbackAction">Specifies the callback action called when the connection is established.</param>
        public SessionConnector(
            [NotNull] Func<Exception> connectFunc, [NotNull] Action disconnectAction, [CanBeNull] Action<Exception> connectCallbackAction)
        {
            Requires.ArgumentNotNull(connectFunc, "connectFunc");
            Requires.ArgumentNotNull(disconnectAction, "disconnectAction");

            // All state changes go through this lock, including the completion callback that runs
            // on a thread-pool thread.
            _serialize = new object();

            _connectFunc = connectFunc;
            _disconnectAction = disconnectAction;
            _connectCallbackAction = connectCallbackAction;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Waits while the connection is Established.
        /// </summary>
        /// <param name="millisecondsTimeout">The number of milliseconds to wait, or <see cref="Timeout.Infinite"/> (-1) to wait indefinitely.</param>
        /// <param name="exception">When this method returns, contains any exception that happened during connecting.</param>
        /// <returns>
        /// -1 if connecting has finished; otherwise, the number of milliseconds that have been waited without connecting being finished.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
        public int ConnectWait(int millisecondsTimeout, [CanBeNull] out Exception exception)
        {
            lock (_serialize)
            {
                // A failed attempt stays failed: the stored exception is returned until
                // ReconnectRequest or DisconnectWait clears it, and no new connect is started
                // here.
                if (GetIsFailure())
                {
                    exception = _lastEndConnectException;
                    return -1;
                }

                if (GetIsDisconnected())
                    RequestConnect();

                var asyncResult = _connectAsyncResult;
                // The timeout is measured from when the connect began, not from this call, so
                // repeated waits share one budget.
                int remainingMilliseconds = TimePlus.TimeoutSince(_beginConnectTick, millisecondsTimeout, Environment.TickCount);
                var waitHandle = asyncResult.AsyncWaitHandle;
                // Waits while holding the lock, so a completion callback that needs the lock
                // blocks until this wait ends.
                bool isWaitOne = waitHandle.WaitOne(remainingMilliseconds, true);
                if (!isWaitOne)
                {
                    exception = null;
                    // A positive return means "not finished yet"; the attempt keeps running and a
                    // later call waits on the same result.
                    return remainingMilliseconds;
                }

                // On completion this collects the delegate's result once; later calls return the
                // cached exception.
                exception = RetrieveResult();
                return -1;
            }
        }

        /// <summary>
        /// Waits while the disconnection succeeds.
        /// </summary>
        /// <param name="millisecondsTimeout">The number of milliseconds to wait, or <see cref="Timeout.Infinite"/> (-1) to wait indefinitely.</param>
        /// <returns>
        /// <c>True</c> if the disconnection was successful.
        /// <c>False</c> if the timeout has elapsed before the disconnection was finished.
        /// </returns>
        public bool DisconnectWait(int millisecondsTimeout)
        {
            bool success = false;
            try
            {
                // TryEnter with ref success is needed so the finally block releases the lock only
                // if it was actually taken, even if an exception occurs.
                Monitor.TryEnter(_serialize, millisecondsTimeout, ref success);
                if (!success)
                    return false;

                // Disconnect runs without waiting for any pending connect, which may still finish
                // afterwards; its callback is then ignored because the stored result was cleared.
                PerformOperation("SessionConnector.DisconnectAction", _disconnectAction);

                // Reset
                _connectAsyncResult = null;
                // Clearing all three fields returns the state to initial, so the next ConnectWait
                // starts a new attempt.
                _lastEndConnectException = null;
                _lastEndConnectCalledOn = null;
            }
            finally
            {
                if (success)
                    Monitor.Exit(_serialize);
            }
            return true;
        }

        /// <summary>
        /// Request reconnect
        /// </summary>
        /// <param name="millisecondsTimeout">The number of milliseconds to wait, or <see cref="Timeout.Infinite"/> (-1) to wait indefinitely.</param>
        /// <returns>
        /// <c>True</c> if the lock was granted.
        /// <c>False</c> if the timeout has elapsed.
        /// </returns>
        public bool ReconnectRequest(int millisecondsTimeout)
        {
            bool success = false;
            try
            {
                Monitor.TryEnter(_serialize, millisecondsTimeout, ref success);
                if (!success)
                    return false;

                // A connect that is still pending is not restarted; only the disconnected and
                // failed states trigger a new attempt.
                if (GetIsDisconnected() || GetIsFailure())
                    RequestConnect();
            }
            finally
            {
                if (success)
                    Monitor.Exit(_serialize);
            }
            return true;
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Performs an operation, making sure that the operation name occurs in any occurred exception.
        /// </summary>
        /// <param name="name">Name of the operation.</param>
        /// <param name="action">Delegate for the operation to perform.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected virtual void PerformOperation([NotNull] string name, [NotNull] Action action)
        {
            Requires.ArgumentNotNull(name, "name");
            Requires.ArgumentNotNull(action, "action");

            action();
        }


        #endregion

        #region Private methods breaking down the "ConnectFunc"

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [NotNull]
        private IAsyncResult BeginConnect([CanBeNull] AsyncCallback userCallback, [CanBeNull] object stateObject)
        {
            return _connectFunc.BeginInvoke(userCallback, stateObject);
        }

        /// <summary>
        /// Called when the asynchronous connect operation has completed.
        /// </summary>
        private void ConnectCallback([NotNull] Action<Exception> callbackAction, [NotNull] IAsyncResult asyncResult)
        {
            lock (_serialize)
            {
                // Ignores completions of attempts replaced by a reconnect or cleared by a
                // disconnect, so only the current attempt reaches the callback.
                if (!ReferenceEquals(asyncResult, _connectAsyncResult))
                    return;

                Exception connectFuncException = RetrieveResult();

                // Make the intentional operation
                callbackAction(connectFuncException);
            }
        }


        [CanBeNull]
        private Exception EndConnect([NotNull] IAsyncResult asyncResult)
        {
            // EndInvoke returns the exception the connect function returned; an exception thrown
            // inside the function is rethrown here instead.
            return _connectFunc.EndInvoke(asyncResult);
        }

        #endregion

        #region Private methods

        private bool GetIsDisconnected()
        {
            return _connectAsyncResult == null; // Never occurred or was reset due to disconnect
        }

        private bool GetIsFailure()
        {
            return _lastEndConnectException != null;
        }

        private void RequestConnect()
        {
            // Make the actual request

            AsyncCallback asyncCallback = null;
            if (_connectCallbackAction != null)
            {
                // ReSharper disable ImplicitlyCapturedClosure (asyncResult has an intentionaly different meaning)
                asyncCallback = delegate(IAsyncResult asyncResult) { ConnectCallback(_connectCallbackAction, asyncResult); };
                // ReSharper restore ImplicitlyCapturedClosure
            }

            // Environment.TickCount wraps about every 49.7 days; the elapsed calculation relies on
            // unchecked subtraction across the wrap.
            _beginConnectTick = Environment.TickCount;
            _connectAsyncResult = BeginConnect(asyncCallback, null);
            // Clearing this marks the new attempt as not yet collected, so RetrieveResult calls
            // EndInvoke for it.
            _lastEndConnectCalledOn = null;
            _lastEndConnectException = null;
        }

        [CanBeNull]
        private Exception RetrieveResult()
        {
            Exception exception = null;
            // EndInvoke may be called only once per async result, so this guard stops both the
            // waiting thread and the callback from calling it.
            if (_lastEndConnectCalledOn == null)
            {
                // Set before EndInvoke runs, so if EndInvoke throws, the attempt is still marked
                // as collected and the thrown exception is stored as its result.
                _lastEndConnectCalledOn = _connectAsyncResult;
                try
                {
                    PerformOperation("SessionConnector.ConnectFunc", delegate { exception = EndConnect(_connectAsyncResult); });
                }
                catch (Exception e)
                {
                    exception = e;
                }
                _lastEndConnectException = exception;
            }
            return _lastEndConnectException;
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        private bool StateValid()
        {
            // Lists the legal combinations of the three state fields: none set, only the pending
            // result, result plus collected marker, or all three after a failure.
            int count =
                (_connectAsyncResult == null ? 0 : 1)
                + (_lastEndConnectException == null ? 0 : 1)
                + (_lastEndConnectCalledOn == null ? 0 : 1);

            return
                (count == 0) // Initial state
                || (count == 1 && _connectAsyncResult != null && _lastEndConnectException == null && _lastEndConnectCalledOn == null) // Called
                || (count == 2 && _connectAsyncResult != null && _lastEndConnectException == null && _lastEndConnectCalledOn != null) // Completed
                || (count == 3 && _connectAsyncResult != null && _lastEndConnectException != null && _lastEndConnectCalledOn != null) // Failed and delegates to be called.
                ;
        }

        #endregion

        #region Private fields

        private int _beginConnectTick;

        [CanBeNull]
        private IAsyncResult _connectAsyncResult;

        [CanBeNull]
        private readonly Action<Exception> _connectCallbackAction;

        [NotNull]
        private readonly Func<Exception> _connectFunc;

        [NotNull]
        private readonly Action _disconnectAction;

        [CanBeNull]
        private IAsyncResult _lastEndConnectCalledOn;

        [CanBeNull]
        private Exception _lastEndConnectException;

        [NotNull]
        private readonly object _serialize;

        #endregion
    }
}
