namespace BriviNex.BaseLib.Algorithms
{
    #region Using Directives

    using System;
    using System.Diagnostics;
    using System.Diagnostics.Contracts;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.ComponentModel;
    using BriviNex.BaseLib.Testing;
    using System.Runtime.InteropServices;

    #endregion

    /// <summary>
    /// Represents a state of any resource which, at certain times, should be retried to connect to.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class RetriableState
    {
        #region Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private Exception _exception;

        /// <summary>
        /// Before any failure, the delay is -1, and FailureTick is 0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _retrialDelay = -1;

        #endregion

        #region Properties

        /// <summary>
        /// Exception indicating a failed operation.
        /// </summary>
        [CanBeNull]
        public Exception Exception
        {
            get { return _exception; }
            set
            {
                // Failed or Succeeded runs only when the reference actually changes, so assigning
                // the same exception again does not restart the failure tick or the delay.
                Exception oldValue = _exception;
                _exception = value;
                if (value != oldValue)
                    OnExceptionChange(oldValue);
            }
        }

        /// <summary>
        /// The time, in milliseconds using the millisecond clock, when the failure occured.
        /// </summary>        
        protected int FailureTick
        {
            get;
            private set;
        }

        /// <summary>
        /// Duration of the interval the system should wait after the failure before trying to reconnect.
        /// </summary>
        protected int RetrialDelay
        {
            get { return _retrialDelay; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Forces an immediate reconnect.
        /// </summary>
        public void ForceRetrial()
        {
            // Only the delay is cleared; NeedsReconnectNow still returns false unless an exception
            // is currently set.
            _retrialDelay = 0;
        }

        /// <summary>
        /// Specifies whether a reconnect should be done now.
        /// </summary>
        public virtual bool NeedsReconnectNow()
        {
            // A reconnect is due only while an exception is set and RetrialDelay milliseconds have
            // elapsed since FailureTick, as measured by TimePlus.IsIntervalOver.
            bool result = Exception != null && TimePlus.IsIntervalOver(FailureTick, _retrialDelay);
            return result;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Determines the minimum time interval the component should wait before attempting a reconnect after the failure.
        /// </summary>
        protected virtual int DetermineRetrialDelay([NotNull] Exception exception)
        {
            // Contract
            Contract.Requires<ArgumentNullException>(exception != null, nameof(exception));

            // Implementation
            int result = 0;
            // By default there is no wait, so a reconnect is due straight after a failure;
            // subclasses override this to back off.
            return result;
        }

        /// <summary>
        /// Called when an exceptionally failed operation is detected.
        /// </summary>
        protected virtual void Failed([NotNull] Exception exception)
        {
            // Contract
            Contract.Requires<ArgumentNullException>(exception != null, nameof(exception));

            // Implementation
            FailureTick = Environment.TickCount;
            // The tick is captured first, and the delay, which is computed from the exception, is
            // measured from that tick.
            _retrialDelay = DetermineRetrialDelay(exception);
        }

        /// <summary>
        /// Called when the exception changes (to <see langword="null" />, or a different value).
        /// </summary>
        protected virtual void OnExceptionChange([CanBeNull] Exception oldValue)
        {
            // This reads the new value, which is already stored in the backing field by the
            // setter, so the handlers see the current state, not oldValue.
            if (Exception == null)
                Succeeded();
            else
                Failed(Exception);
        }

        /// <summary>
        /// Called when an operation succeeds.
        /// </summary>
        protected virtual void Succeeded()
        {
            // -1 marks "no failure recorded"; the zero delay means a later failure starts from no
            // wait unless DetermineRetrialDelay returns more.
            FailureTick = -1;
            _retrialDelay = 0;
        }

        #endregion
    }
}
