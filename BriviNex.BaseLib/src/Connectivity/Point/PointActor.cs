using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Connectivity.Point
{
    /// <summary>
    /// Provides common implementation of <see cref="IPointActor"/>.
    /// </summary>
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    [CLSCompliant(true)]
    public class PointActor : IPointActor
    {
        /// <summary>
        /// Gets a value indicating whether this instance is frozen.
        /// </summary>
        public bool IsFrozen
        {
            get { return _frozen; }

            private set
            {
                // The early return makes repeated Freeze or Thaw calls no-ops, so OnFreeze and
                // OnThaw run only on a real change of state.
                if (value == _frozen)
                    return;

                // The field is set before the callback, so IsFrozen already shows the new state
                // inside OnFreeze and OnThaw.
                _frozen = value;
                if (_frozen)
                    OnFreeze();
                else
                    OnThaw();
            }
        }

        /// <summary>
        /// Freezes the actor:
        /// When a derived class overrides this methods, it must call the base implementation.
        /// </summary>
        public void Freeze()
        {
            // Freeze and Thaw share one lock, so a state change and its callback are never
            // interleaved with the opposite change.
            lock (_serialize)
            {
                IsFrozen = true;
            }
        }

        /// <summary>
        /// Thaws (un-freezes) the actor:
        /// When a derived class overrides this methods, it must call the base implementation.
        /// </summary>
        public void Thaw()
        {
            lock (_serialize)
            {
                IsFrozen = false;
            }
        }

        /// <summary>
        /// Gets the object to lock on to achieve thread-safe serialization of tasks.
        /// </summary>
        [NotNull]
        protected object Serialize
        {
            get { return _serialize; }
        }

        /// <summary>
        /// Called when the <see cref="IsFrozen"/> property changes to true.
        /// When a derived class overrides this methods, it must call the base implementation.
        /// </summary>
        protected virtual void OnFreeze()
        {
        }

        /// <summary>
        /// Called when the <see cref="IsFrozen"/> property changes to false.
        /// When a derived class overrides this methods, it must call the base implementation.
        /// </summary>
        protected virtual void OnThaw()
        {
        }

        /// <summary>
        /// Serialize exposes this same object, so derived tasks that lock on it are serialized with
        /// Freeze and Thaw.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _serialize = new object();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _frozen;
    }
}
