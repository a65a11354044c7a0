/*
 * Holds four engine-wide settings with their defaults, checks each new value in its setter, and
 * raises PropertyChanged only when a value actually changes. The three millisecond settings share
 * SetTimeout, which validates, compares, stores and notifies under the calling property's name;
 * DefaultEventQueueSize does the same inline with a lower bound of 1. Copies are made either by
 * the copy constructor, which writes the fields silently, or by CopyTo, which goes through the
 * target's setters. Equals, MembersEqual and GetHashCode all rest on the same four members.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.EasyOpc.Engine
{
    /// <summary>
    /// Contains parameters that are perpetually shared among all instances of engine objects.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [MembersFrom(typeof(_Parameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains parameters that are perpetually shared among all instances of engine objects.")]
    public class EasyEngineParameters : Parameters, _EasyEngineParameters, INotifyPropertyChanged
    {
        /// <exclude />
        public const int DefaultAutoAdjustmentPeriod = 10000;
        /// <exclude />
        public const int DefaultDefaultEventQueueSize = 10000;
        /// <exclude />
        public const int DefaultGarbageCollectionPeriod = 3000;
        /// <exclude />
        public const int DefaultWorkerSleepDelay = 100;

        /// <summary>
        /// Each field starts at its Default constant, matching the DefaultValue attribute on its
        /// property.
        /// </summary>
        private int _autoAdjustmentPeriod = DefaultAutoAdjustmentPeriod;
        private int _defaultEventQueueSize = DefaultDefaultEventQueueSize;
        private int _garbageCollectionPeriod = DefaultGarbageCollectionPeriod;
        private int _workerSleepDelay = DefaultWorkerSleepDelay;

        /// <summary>
        /// Creates an instance and initializes it with default values.
        /// </summary>
        public EasyEngineParameters()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="engineParameters">Instance to create a copy of.</param>
        public EasyEngineParameters([NotNull] EasyEngineParameters engineParameters)
        {
            Contract.Requires<ArgumentNullException>(engineParameters != null, nameof(engineParameters));

            // Fields are assigned directly, which skips the setters' checks and raises no
            // PropertyChanged; the source's values have already passed its own setters or are the
            // defaults.
            _autoAdjustmentPeriod = engineParameters.AutoAdjustmentPeriod;
            _defaultEventQueueSize = engineParameters.DefaultEventQueueSize;
            _garbageCollectionPeriod = engineParameters.GarbageCollectionPeriod;
            _workerSleepDelay = engineParameters.WorkerSleepDelay;
        }

        /// <summary>
        /// Auto adjustment period. Number of milliseconds; -1 turns the auto adjustment off.
        /// </summary>
        [Description("Auto adjustment period. Number of milliseconds.")]
        [DefaultValue(DefaultAutoAdjustmentPeriod)]
        public int AutoAdjustmentPeriod
        {
            get { return _autoAdjustmentPeriod; }
            set { SetTimeout(ref _autoAdjustmentPeriod, value); }
        }

        /// <summary>
        /// Default event queue size. A count of queued events.
        /// </summary>
        [Description("Default event queue size.")]
        [DefaultValue(DefaultDefaultEventQueueSize)]
        public int DefaultEventQueueSize
        {
            get { return _defaultEventQueueSize; }
            set
            {
                // Only a lower bound is enforced: 0 and negative sizes are rejected, while any
                // positive int is accepted.
                Contract.Requires<ArgumentOutOfRangeException>(value >= 1);
                // Assigning the current value returns here, so a no-op raises no PropertyChanged.
                if (value == _defaultEventQueueSize)
                    return;
                _defaultEventQueueSize = value;
                // CallerMemberName supplies "DefaultEventQueueSize" as the property name in the
                // event.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Garbage collection period. Number of milliseconds.
        /// </summary>
        [Description("Garbage collection period. Number of milliseconds.")]
        [DefaultValue(DefaultGarbageCollectionPeriod)]
        public int GarbageCollectionPeriod
        {
            get { return _garbageCollectionPeriod; }
            set { SetTimeout(ref _garbageCollectionPeriod, value); }
        }

        /// <summary>
        /// Worker sleep delay. Number of milliseconds.
        /// </summary>
        [Description("Worker sleep delay. Number of milliseconds.")]
        [DefaultValue(DefaultWorkerSleepDelay)]
        public int WorkerSleepDelay
        {
            get { return _workerSleepDelay; }
            set { SetTimeout(ref _workerSleepDelay, value); }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [Description("Occurs when a property value changes.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies all members of this instance to another instance.
        /// </summary>
        /// <param name="target">Instance to copy members to.</param>
        public void CopyTo([NotNull] EasyEngineParameters target)
        {
            Contract.Requires<ArgumentNullException>(target != null, nameof(target));

            // Each assignment goes through the target's setter, so the target raises one
            // PropertyChanged for each member whose value differs; copying from an equal instance
            // raises nothing.
            target.AutoAdjustmentPeriod = AutoAdjustmentPeriod;
            target.DefaultEventQueueSize = DefaultEventQueueSize;
            target.GarbageCollectionPeriod = GarbageCollectionPeriod;
            target.WorkerSleepDelay = WorkerSleepDelay;
        }

        /// <inheritdoc />
        public override bool Equals([CanBeNull] object obj)
        {
            // The runtime types must match exactly, so a derived-class instance never equals a
            // base-class one holding the same values, and the cast below cannot fail.
            if (obj == null || GetType() != obj.GetType())
                return false;
            return MembersEqual((EasyEngineParameters)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Int32.GetHashCode returns the value itself, so with the defaults the two 10000
            // values cancel out and the hash is 3000 ^ 100 = 3036. Equal objects still hash alike,
            // because the same four members decide equality.
            return AutoAdjustmentPeriod.GetHashCode() ^ DefaultEventQueueSize.GetHashCode() ^
                GarbageCollectionPeriod.GetHashCode() ^ WorkerSleepDelay.GetHashCode();
        }

        /// <summary>
        /// Indicates whether the members of this object equal those of another object.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected bool MembersEqual([NotNull] EasyEngineParameters engineParameters)
        {
            Contract.Requires<ArgumentNullException>(engineParameters != null, nameof(engineParameters));

            return
                (engineParameters.AutoAdjustmentPeriod == AutoAdjustmentPeriod) &&
                (engineParameters.DefaultEventQueueSize == DefaultEventQueueSize) &&
                (engineParameters.GarbageCollectionPeriod == GarbageCollectionPeriod) &&
                (engineParameters.WorkerSleepDelay == WorkerSleepDelay);
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName][CanBeNull] string propertyName = null)
        {
            // The null-conditional call skips raising the event when nothing has subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Shared by the three millisecond setters. The compiler fills propertyName with the
        /// calling property's name, for example "WorkerSleepDelay", and OnPropertyChanged passes it
        /// on in the event arguments.
        /// </summary>
        private void SetTimeout(ref int field, int value, [CallerMemberName] string propertyName = null)
        {
            // A value that TimeoutUtilities.IsValidTimeout rejects fails the contract with
            // ArgumentOutOfRangeException before the field is touched, so the old value stays in
            // place.
            Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(value));
            if (value == field)
                return;
            field = value;
            OnPropertyChanged(propertyName);
        }

        #region _EasyEngineParameters

        /// <summary>
        /// COM clients that read the default member get the same text as ToString.
        /// </summary>
        string _EasyEngineParameters.DisplayString => ToString();

        string _EasyEngineParameters.StandardName
        {
            // Forwards to this object's _Parameters.StandardName, so both interfaces read and
            // write the same value.
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        /// <summary>
        /// The explicit implementation lets COM callers reach the inherited GetType through this
        /// interface.
        /// </summary>
        Type _EasyEngineParameters.GetType() => GetType();

        #endregion
    }
}
