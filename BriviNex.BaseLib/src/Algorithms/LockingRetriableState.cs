namespace BriviNex.BaseLib.Algorithms
{
    #region Using Directives

    using System;
    using System.Diagnostics.CodeAnalysis;
    using JetBrains.Annotations;
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.ComponentModel;
    using BriviNex.BaseLib.Testing;
    using System.Runtime.InteropServices;

    #endregion

    /// <summary>
    /// Represents a state of any resource which, at certain times, should be retried to connect to.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class LockingRetriableState : RetriableState
    {
        #region Fields

        /// <summary>
        /// Set only through Serialize, which rejects null, so every constructor leaves it non-null.
        /// </summary>
        private object _serialize;

        #endregion

        #region Properties

        /// <summary>
        /// The object used for thread synchronization when the <see cref="NeedsReconnectNow"/> method is called.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public object Serialize
        {
            // A caller may share one lock object across several states, or with other code, so
            // that their checks are serialized together.
            get { return _serialize; }
            set
            {
                Contract.Requires(value != null);
                _serialize = value;
            }
        }

        #endregion

        // =========================================================================

        #region Construction

        /// <summary>
        /// The default constructor.
        /// </summary>
        public LockingRetriableState() :
            this(new Object())
        {
        }

        /// <summary>
        /// Constructor overload.
        /// </summary>
        /// <param name="serialize">The object used for thread synchronization 
        /// when the <see cref="NeedsReconnectNow"/> method is called.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", 
            Justification = AnnotationConstants.TypicalUseScenarioConstraint)]
        public LockingRetriableState([NotNull] object serialize)
        {
            // Contract
            Contract.Requires<ArgumentNullException>(serialize != null, nameof(serialize));

            // Implementation
            Serialize = serialize;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Specifies whether a reconnect should be done now.
        /// </summary>
        public override bool NeedsReconnectNow()
        {
            bool lockTaken = false;
            // The lock object is read once into a local, so Exit releases the same object that was
            // entered, even if Serialize is reassigned in between.
            object serialize = Serialize;
            try
            {
                // The ref-based overload sets lockTaken only when the lock was acquired, so the
                // finally block never exits a monitor that this thread does not hold.
                System.Threading.Monitor.Enter(serialize, ref lockTaken);

                // Only this check runs under the lock; the Exception setter and ForceRetrial in
                // the base class take no lock.
                bool result = base.NeedsReconnectNow();
                return result;
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(serialize);
            }
        }

        #endregion
    }
}
