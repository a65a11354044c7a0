/*
 * Binds point bindings to the read, subscribe and write services of a connectivity and runs those
 * operations in batches. The public Read, Subscribe and Write overloads narrow down to a set of
 * PointBinding objects. ExecuteOperation then runs the work inline or on a first-in, first-out
 * queue. Operate filters the bindings and groups them by point and parameters, so that each group
 * shares one arguments object. It copies inputs from linking targets into those arguments, calls
 * the lazily created reader, subscriber or writer, and copies results and outputs back. Services
 * and actors are cached per connectivity and reset when it changes, and subscription handles are
 * kept by key until unsubscribed.
 */
namespace BriviNex.BaseLib.LiveBinding
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Globalization;
    using System.Linq;
    using System.Security;
    using System.Xml.Serialization;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Collections.Generic.Extensions;
    using BriviNex.BaseLib.ComponentModel;
    using BriviNex.BaseLib.Connectivity;
    using BriviNex.BaseLib.Connectivity.Point;
    using BriviNex.BaseLib.ComponentModel.Linking;
    using BriviNex.BaseLib.Extensions;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Threading;
    using BriviNex.BaseLib.Utilities;
    using BriviNex.BaseLib.Annotations;

    // Holds one connectivity at a time. The three services, their cached actors and the
    // subscription handles all derive from it, so changing it is blocked while any subscription is
    // open.
    [Serializable]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Description("Provides binding to connectivity points.")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.Runtime.InteropServices.ComVisible(false)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [DesignerCategory("Component")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Designer("BriviNex.BaseLib.Design.PointBinderDesigner, BriviNex.BaseLibDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.Drawing.ToolboxBitmap(typeof(PointBinder))]
    [ToolboxItem("BriviNex.BaseLib.Toolbox.BinderBaseToolboxItem, BriviNex.BaseLibToolbox, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.CLSCompliant(true)]
    [Designable]
    public class PointBinder : BinderBase
    {
        #region Constants

        // Minimum interval, in Environment.TickCount milliseconds, between subscription updates
        // applied while online in design mode; Construct assigns it to DesignFastestUpdateRate.
        [EditorBrowsable(EditorBrowsableState.Never)]
        public const int DefaultDesignFastestUpdateRate = 500;

        #endregion

        #region Construction

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public PointBinder()
        {
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public PointBinder([NotNull] IContainer container)
            : base(container)
        {
            // The base constructor has already received the container before this check runs,
            // because base construction precedes the constructor body.
            Contract.Requires<ArgumentNullException>(container != null, "container");
        }

        #endregion

        #region Properties

        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [PropertyBehavior(true)]
        [Description("The connectivity to use with this binder.")]
        [TypeConverter(typeof(ReferenceConverter))]
        [DefaultValue(null)]
        [CanBeNull]
        public IConnectivity Connectivity
        {
            get { return _connectivity; }
            set
            {
                // Subscription handles belong to the current subscriber. The connectivity may
                // therefore change only when SubscriptionCount is zero, that is, after every
                // subscribed key has been unsubscribed.
                Contract.Requires<InvalidOperationException>(SubscriptionCount == 0,
                    "The point binder connectivity cannot be changed while there are active subscriptions on the binder.");

                // Assigning the same instance again skips OnConnectivityChange, so the services
                // and cached actors survive.
                if (value == _connectivity)
                    return;

                IConnectivity oldValue = _connectivity;
                _connectivity = value;
                // Pulls services from the new connectivity and pushes the connectivity to each
                // attached binding.
                OnConnectivityChange(oldValue);
            }
        }

        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("A collection of binding groups that define common properties for similar bindings.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Collection<PointBindingGroup> BindingGroups
        {
            // The same collection instance is returned by CreateBindingGroups, so groups added
            // here are the ones the base works with.
            get { return _bindingGroups; }
        }

        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("The binding group used with bindings that have no binding group specified.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new PointBindingGroup DefaultBindingGroup
        {
            // CreateDefaultBindingGroup below returns a PointBindingGroup, which this cast relies
            // on.
            get { return (PointBindingGroup) base.DefaultBindingGroup; }
        }

        // Throttle interval read by PointSubscriberOnPointChanged only while Online and in design
        // mode; Construct sets it to DefaultDesignFastestUpdateRate.
        [PropertyBehavior(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Design")]
        [DefaultValue(DefaultDesignFastestUpdateRate)]
        [Description("Fastest update rate used when the design is made online.")]
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        public int DesignFastestUpdateRate { get; set; }

        // When true, Read, Subscribe and Write return before the operation runs, and queued
        // operations run one after another in arrival order. The bindings to act on are enumerated
        // only when each queued operation runs.
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        [DefaultValue(false)]
        [Description("Determines whether the operations will be executed outside the calling thread, in the order of arrival.")]
        public bool QueuedExecution { get; set; }

        [PropertyBehavior(true)]
        [Browsable(false)]
        [DefaultValue(null)]
        [CanBeNull]
        public IReadPointService ReadPointService
        {
            get { return _readPointService; }
            private set
            {
                // A different service invalidates the cached reader. The next PointReader access
                // builds a reader from the new service, or caches null if the service is null.
                if (ReferenceEquals(value, _readPointService))
                    return;

                _readPointService = value;
                _pointReader = null;
                _pointReaderValid = false;
            }
        }

        [PropertyBehavior(true)]
        [Browsable(false)]
        [DefaultValue(null)]
        [CanBeNull]
        public ISubscribePointService SubscribePointService
        {
            get { return _subscribePointService; }
            private set
            {
                if (ReferenceEquals(value, _subscribePointService))
                    return;

                _subscribePointService = value;

                // Unhooking the old subscriber stops its PointChanged events from reaching
                // bindings after the service is replaced; the PointSubscriber getter hooks the
                // next subscriber when it is built.
                if (_pointSubscriber != null)
                {
                    // Release the previous service
                    _pointSubscriber.PointChanged -= this.PointSubscriberOnPointChanged;
                }

                _pointSubscriber = null;
                _pointSubscriberValid = false;
            }
        }

        [Browsable(false)]
        [DefaultValue(0)]
        public int SubscriptionCount
        {
            // Counts distinct point-and-parameters keys, not bindings: two bindings that share a
            // key hold a single handle.
            get { return _subscriptionHandleDictionary.Count; }
        }

        [PropertyBehavior(true)]
        [Browsable(false)]
        [DefaultValue(null)]
        [CanBeNull]
        public IWritePointService WritePointService
        {
            get { return _writePointService; }
            private set
            {
                // Same reset rule as ReadPointService: the writer is rebuilt lazily from the new
                // service.
                if (ReferenceEquals(value, _writePointService))
                    return;

                _writePointService = value;
                _pointWriter = null;
                _pointWriterValid = false;
            }
        }

        #endregion

        #region Methods

        public void Read()
        {
            // All attached bindings are passed on; InternalRead decides which of them actually
            // read, by each binding's operations and its point.
            Contract.Requires<InvalidOperationException>(Online, Resource1.PointBinder_Read_NotOnline);

            this.Read(AttachedBindings);
        }

        public void Read([CanBeNull] PointBindingGroup bindingGroup)
        {
            Contract.Requires<InvalidOperationException>(Online, Resource1.PointBinder_Read_NotOnline);

            // Wraps the single group in an array so that the group overload resolves its bindings,
            // which are then filtered exactly as for a full read.
            this.Read(new [] { bindingGroup });
        }

        public void Read([NotNull] IEnumerable<PointBindingGroup> bindingGroups)
        {
            Contract.Requires<ArgumentNullException>(bindingGroups != null, "bindingGroups");
            Contract.Requires<InvalidOperationException>(Online, Resource1.PointBinder_Read_NotOnline);

            this.Read(GetBindingsForGroups(bindingGroups));
        }

        public void Subscribe(bool active)
        {
            Contract.Requires<InvalidOperationException>(Online, Resource1.PointBinder_Subscribe_NotOnline);

            // With active true, only bindings not yet subscribed are subscribed; with false, only
            // subscribed ones are released. Repeating a call with the same flag therefore leaves
            // already-handled bindings alone.
            this.Subscribe(active, AttachedBindings);
        }

        public void Subscribe(bool active, [CanBeNull] PointBindingGroup bindingGroup)
        {
            Contract.Requires<InvalidOperationException>(Online, Resource1.PointBinder_Subscribe_NotOnline);

            this.Subscribe(active, new [] { bindingGroup });
        }

        public void Subscribe(bool active, [NotNull] IEnumerable<PointBindingGroup> bindingGroups)
        {
            Contract.Requires<ArgumentNullException>(bindingGroups != null, "bindingGroups");
            Contract.Requires<InvalidOperationException>(Online, Resource1.PointBinder_Subscribe_NotOnline);

            this.Subscribe(active, GetBindingsForGroups(bindingGroups));
        }

        public void Write()
        {
            Contract.Requires<InvalidOperationException>(Online, Resource1.PointBinder_Write_NotOnline);

            this.Write(AttachedBindings);
        }

        public void Write([CanBeNull] PointBindingGroup bindingGroup)
        {
            Contract.Requires<InvalidOperationException>(Online, Resource1.PointBinder_Write_NotOnline);

            this.Write(new [] { bindingGroup });
        }

        public void Write([NotNull] IEnumerable<PointBindingGroup> bindingGroups)
        {
            Contract.Requires<InvalidOperationException>(Online, Resource1.PointBinder_Write_NotOnline);
            Contract.Requires<ArgumentNullException>(bindingGroups != null, "bindingGroups");

            this.Write(GetBindingsForGroups(bindingGroups));
        }

        // Raised on the thread running the operation, once per binding whose point the service
        // rejects; that binding is left out of the batch.
        [Description("Raised when a service does not support the given point.")]
        [field: NonSerialized]
        public event EventHandler<PointNotSupportedEventArgs> NotSupported;

        // Raised when a binding's target path cannot be built, its input cannot be read or its
        // output cannot be written. A failure while preparing inputs also drops that binding's
        // whole key from the batch.
        [Description("Raised whenever a linking target cannot be updated with a new value.")]
        [field: NonSerialized]
        public event EventHandler<PointUpdateFailureEventArgs> UpdateFailure;

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public override void Bind([NotNull] IAbstractBinding binding)
        {
            Contract.Requires<ArgumentNullException>(binding != null, "binding");

            // The as cast accepts subclasses of PointBinding here, whereas CreateBinding accepts
            // only the exact type.
            PointBinding pointBinding = binding as PointBinding;
            if (pointBinding != null)
            {
                this.AttachBinding(pointBinding);
                return;
            }

            throw new ArgumentException(
                string.Format(CultureInfo.CurrentCulture, Resource1.PointBinder_Bind_InvalidBindingType, binding.GetType()),
                "binding"
                );
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public override IAbstractBinding CreateBinding(Type bindingType)
        {
            Contract.Requires<ArgumentNullException>(bindingType != null, "bindingType");

            // Exact type match only: a subclass of PointBinding is rejected with
            // ArgumentException.
            if (bindingType == typeof(PointBinding))
            {
                return this.CreatePointBinding();
            }

            throw new ArgumentException(
                string.Format(CultureInfo.CurrentCulture, Resource1.PointBinder_CreateBinding_InvalidBindingType, bindingType),
                "bindingType"
                );
        }

        [NotNull]
        public override IEnumerable<Type> GetBindingTypes()
        {
            // Kept in line with CreateBinding and Bind, which accept only this type.
            return new [] { typeof(PointBinding) };
        }

        [SecuritySafeCritical]
        protected internal void Read([NotNull] IEnumerable<PointBinding> pointBindings)
        {
            Contract.Requires<ArgumentNullException>(pointBindings != null, "pointBindings");
            // The service is checked when the call is made; the queued delegate reads
            // ReadPointService again when it actually runs.
            Contract.Requires<InvalidOperationException>(ReadPointService != null, Resource1.PointBinder_Read_ReadPointService_Null);

            // The delegate captures the sequence itself, not a copy, and Operate enumerates it
            // when the operation executes.
            this.ExecuteOperation(delegate { this.InternalRead(pointBindings); });
        }

        [SecuritySafeCritical]
        protected internal void Subscribe(bool active, [NotNull] IEnumerable<PointBinding> pointBindings)
        {
            Contract.Requires<ArgumentNullException>(pointBindings != null, "pointBindings");
            Contract.Requires<InvalidOperationException>(SubscribePointService != null, Resource1.PointBinder_Subscribe_SubscribePointService_Null);

            this.ExecuteOperation(delegate { this.InternalSubscribe(active, pointBindings); });
        }

        [SecuritySafeCritical]
        protected internal void Write([NotNull] IEnumerable<PointBinding> pointBindings)
        {
            Contract.Requires<ArgumentNullException>(pointBindings != null, "pointBindings");
            Contract.Requires<InvalidOperationException>(WritePointService != null, Resource1.PointBinder_Write_WritePointService_Null);

            this.ExecuteOperation(delegate { this.InternalWrite(pointBindings); });
        }

        [NotNull]
        protected IEnumerable<PointBinding> AttachedBindings
        {
            // Cast is lazy, so the result reflects the base's bindings each time it is enumerated.
            // An element that is not a PointBinding throws InvalidCastException at that moment.
            get { return base.AttachedBindings.Cast<PointBinding>(); }
        }

        protected override void Construct()
        {
            // Base construction runs first; the throttle default is applied after it.
            base.Construct();

            // Member variable initialization
            this.DesignFastestUpdateRate = DefaultDesignFastestUpdateRate;
        }

        [NotNull]
        protected override IEnumerable<AbstractBindingGroup> CreateBindingGroups()
        {
            // Returns the field itself rather than a copy.
            return _bindingGroups;
        }

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000")]
        protected override AbstractBindingGroup CreateDefaultBindingGroup()
        {
            // Must return a PointBindingGroup, because the DefaultBindingGroup property casts the
            // base value to that type.
            return new PointBindingGroup();
        }

        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected void ExecuteOperation([NotNull] Action operation)
        {
            Contract.Requires<ArgumentNullException>(operation != null, "operation");

            // In queued mode the caller returns before the operation runs, so exceptions thrown by
            // the operation do not reach the caller through this method. The queue is created on
            // first use through the Lazy field.
            if (this.QueuedExecution)
            {
                FifoExecution.QueueUserWorkItem(delegate { operation(); });
                return;
            }

            // In inline mode the operation runs on the calling thread, and any exception from
            // Operate propagates to the caller.
            operation();
        }

        [NotNull]
        protected IEnumerable<PointBinding> GetBindingsForGroups([NotNull] IEnumerable<AbstractBindingGroup> bindingGroups)
        {
            Contract.Requires<ArgumentNullException>(bindingGroups != null, "bindingGroups");

            // Narrows the base result lazily; elements are cast one by one as they are enumerated.
            return base.GetBindingsForGroups(bindingGroups).Cast<PointBinding>();
        }

        protected override void OnOnlineChanging(bool newValue)
        {
            base.OnOnlineChanging(newValue);

            // Reads the current Online value, not newValue. When it is true in design mode, the
            // tick count is stamped as the throttle's last update.
            if (this.DesignMode && this.Online)
            {
                _lastDesignUpdate = Environment.TickCount;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        protected void RaiseNotSupported([NotNull] PointBinding pointBinding)
        {
            Contract.Requires<ArgumentNullException>(pointBinding != null, "pointBinding");

            this.RaiseNotSupported(new PointNotSupportedEventArgs(pointBinding));
        }

        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        protected void RaiseUpdateFailure([NotNull] Exception exception, [NotNull] PointBinding pointBinding)
        {
            Contract.Requires<ArgumentNullException>(exception != null, "exception");
            Contract.Requires<ArgumentNullException>(pointBinding != null, "pointBinding");

            this.RaiseUpdateFailure(new PointUpdateFailureEventArgs(exception, pointBinding));
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        protected bool ShouldSerializeBindingGroups()
        {
            // Designer serialization convention: an empty collection is not written out.
            return (this.BindingGroups.Count != 0);
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        protected bool ShouldSerializeDefaultBindingGroup()
        {
            // Surfaces the base decision under the method name that the designer serializer looks
            // up for DefaultBindingGroup.
            return base.ShouldSerializeDefaultBindingGroup();
        }

        #endregion

        #region Private Properties

        [NotNull]
        private FifoExecution FifoExecution
        {
            // Built on the first queued operation. A Lazy created with the default mode builds its
            // value only once, even under concurrent access.
            get { return _lazyFifoExecution.Value; }
        }

        [CanBeNull]
        private IPointReader PointReader
        {
            get
            {
                // The valid flag separates "not yet built" from "built as null". A missing service
                // is therefore looked up once, and null stays cached until the service changes.
                if (!_pointReaderValid)
                {
                    _pointReader = (this.ReadPointService == null)
                        ? null
                        : this.ReadPointService.CreateReader();
                    _pointReaderValid = true;
                }

                return _pointReader;
            }
        }

        [CanBeNull]
        private IPointSubscriber PointSubscriber
        {
            get
            {
                if (!_pointSubscriberValid)
                {
                    _pointSubscriber = (this.SubscribePointService == null)
                        ? null
                        : this.SubscribePointService.CreateSubscriber();
                    _pointSubscriberValid = true;

                    // The handler is attached only at the moment the subscriber is built, matching
                    // the detach in the SubscribePointService setter.
                    if (_pointSubscriber != null)
                    {
                        _pointSubscriber.PointChanged += this.PointSubscriberOnPointChanged;
                    }
                }

                return _pointSubscriber;
            }
        }

        [CanBeNull]
        private IPointWriter PointWriter
        {
            get
            {
                if (!_pointWriterValid)
                {
                    _pointWriter = (this.WritePointService == null)
                        ? null
                        : this.WritePointService.CreateWriter();
                    _pointWriterValid = true;
                }

                return _pointWriter;
            }
        }

        #endregion

        #region Private Methods

        // Groups bindings so that each distinct point-and-parameters pair is executed once.
        // Example: bindings A and B on point P with equal parameters, and C on point Q, give two
        // keys: (P, params) with list [A, B] sharing one arguments object, and (Q, params) with
        // [C]. A binding whose point is rejected raises NotSupported and joins no key.
        [NotNull]
        private Dictionary<OperationKey, OperationValue> AssembleOperationDictionary(
            [NotNull] Predicate<object> supportsPredicate, [NotNull] Func<PointBinding, object> getParametersFunc,
            [NotNull] Func<object, Type> getArgumentsTypeFunc, [NotNull] IEnumerable<PointBinding> pointBindings)
        {
            var operationDictionary = new Dictionary<OperationKey, OperationValue>();

            foreach (var binding in pointBindings)
            {
                var point = binding.Point;
                if (!supportsPredicate(point))
                {
                    this.RaiseNotSupported(binding);
                    continue;
                }

                var parameters = getParametersFunc(binding);
                var operationKey = new OperationKey(point, parameters);

                OperationValue operationValue;
                if (!operationDictionary.TryGetValue(operationKey, out operationValue))
                {
                    var argumentsType = getArgumentsTypeFunc(point);
                    // The arguments object is created through the parameterless constructor of the
                    // service's arguments type, once per key, and is shared by every binding in
                    // that key.
                    var arguments = Activator.CreateInstance(argumentsType);
                    operationValue = new OperationValue(arguments);
                    // TryGetValue has just shown the key to be absent, so this add cannot collide.
                    operationDictionary.AddNew(operationKey, operationValue);
                }

                operationValue.BindingList.Add(binding);
            }

            return operationDictionary;
        }

        // Copies the value from the binding's own target into its slot in the shared arguments. A
        // missing target means there is nothing to collect and counts as success. A
        // TargetAccessException raises UpdateFailure and returns false, which makes the caller
        // drop the whole key.
        private bool CollectInput(
            [NotNull] PointBinding pointBinding, [NotNull] LinkingTarget argumentLinkingTarget)
        {
            // Retrieve the value
            var linkingTarget = pointBinding.CurrentLinkingTarget;
            if (linkingTarget == null)
                return true;
            try
            {
                object value = linkingTarget.GetValue(typeof(object));

                // Update the binding input
                argumentLinkingTarget.SetValue(typeof(object), value);
            }
            catch (TargetAccessException exc)
            {
                this.RaiseUpdateFailure(exc, pointBinding);
                return false;
            }

            return true;
        }

        // For each key, resolves each binding's slot in the arguments, copies inputs in now, and
        // queues a closure that copies results or outputs back after execution. The out list is
        // null when neither Result nor Output was requested, so Operate skips retrieval
        // altogether.
        private void CollectInputsAndPrepareOutputsRetrieval(
            ArgumentDirections argumentDirections, [CanBeNull] Func<object, object, bool> succeededFunc,
            [NotNull] IDictionary<OperationKey, OperationValue> operationDictionary,
            [CanBeNull] out List<Action> retrieveOutputActionList)
        {
            var retrieveInputsAndOutputs = ((argumentDirections & (ArgumentDirections.Result | ArgumentDirections.Output)) != 0);
            retrieveOutputActionList = retrieveInputsAndOutputs
                ? new List<Action>()
                : null;
            // With no directions, as when unsubscribing, nothing is collected and every key stays
            // in the dictionary.
            if (argumentDirections == ArgumentDirections.None)
                return;

            // Keys are removed from the original dictionary inside the loop. Iterating a copy
            // avoids modifying a Dictionary while it is being enumerated, which throws.
            var operationDictionaryClone = new Dictionary<OperationKey, OperationValue>(operationDictionary);

            foreach (var pair in operationDictionaryClone)
            {
                var operationKey = pair.Key;
                var operationValue = pair.Value;
                var arguments = operationValue.Arguments;

                var bindingList = operationValue.BindingList;
                // This per-key list is null exactly when the outer list is. It is added to only
                // when the effective directions include Result or Output, and those are a subset
                // of the requested directions, so the null case is not dereferenced.
                List<Action> bindingListRetrieveOutputActionList = retrieveInputsAndOutputs
                    ? new List<Action>()
                    : null;

                var arePrepared = true;
                foreach (var binding in bindingList)
                {
                    ArgumentDirections effectiveDirections;
                    LinkingTarget argumentLinkingTarget;
                    // Effective directions are the binding path's directions masked by those
                    // requested. A binding with none in common gets a null target and is skipped
                    // without failing the key.
                    if (!this.DetermineArgumentLinkingTarget(argumentDirections, arguments, binding,
                        out effectiveDirections, out argumentLinkingTarget))
                    {
                        arePrepared = false;
                        break;
                    }

                    if (argumentLinkingTarget != null)
                    {
                        if ((effectiveDirections & ArgumentDirections.Input) != 0)
                        {
                            if (!this.CollectInput(binding, argumentLinkingTarget))
                            {
                                arePrepared = false;
                                break;
                            }
                        }

                        if ((effectiveDirections & (ArgumentDirections.Result | ArgumentDirections.Output)) != 0)
                        {
                            // Copying into a local gives each closure its own binding rather than
                            // the shared loop variable.
                            var binding2 = binding;
                            bindingListRetrieveOutputActionList.Add(
                                () => this.RetrieveResultAndOutput(binding2, argumentLinkingTarget, arguments,
                                    succeededFunc, effectiveDirections));
                        }
                    }
                }

                // The output closures for this key are discarded along with it, so nothing is
                // copied back for an operation that never runs.
                if (!arePrepared)
                {
                    // Prevent execution of the operation because some of the bindings could not have been prepared, even though
                    // others might had been
                    operationDictionary.RemoveExisting(operationKey);
                    continue;
                }

                if (bindingListRetrieveOutputActionList != null)
                {
                    retrieveOutputActionList.AddRange(bindingListRetrieveOutputActionList);
                }
            }
        }

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000")]
        private PointBinding CreatePointBinding()
        {
            // New bindings start on the current connectivity; later changes reach them through
            // OnConnectivityChange once they are attached.
            PointBinding pointBinding = new PointBinding();

            pointBinding.CurrentConnectivity = this.Connectivity;

            return pointBinding;
        }

        // Finds where a binding's value lives inside the arguments object. Returns false only
        // after a MemberLinkingException, having raised UpdateFailure. Example: a path marked
        // Input and Output, asked for Result and Output, gives Output as the effective direction
        // and a target is created.
        private bool DetermineArgumentLinkingTarget(
            ArgumentDirections argumentDirections, [NotNull] object arguments, [NotNull] PointBinding pointBinding,
            out ArgumentDirections effectiveDirections, [CanBeNull] out LinkingTarget argumentLinkingTarget)
        {
            effectiveDirections = ArgumentDirections.None;
            argumentLinkingTarget = null;

            Type argumentsType = arguments.GetType();

            IEnumerable<ElementPathSegment> targetPathSegments;
            try
            {
                targetPathSegments = pointBinding.MakeTargetPathSegments(argumentsType);
            }
            catch (MemberLinkingException exc)
            {
                this.RaiseUpdateFailure(exc, pointBinding);
                return false;
            }

            var directions = PointBinding.GetArgumentDirections(targetPathSegments);
            effectiveDirections = directions & argumentDirections;
            if (effectiveDirections == ArgumentDirections.None)
            {
                return true;
            }

            try
            {
                argumentLinkingTarget = LinkingTarget.Create(arguments, targetPathSegments);
            }
            catch (MemberLinkingException exc)
            {
                this.RaiseUpdateFailure(exc, pointBinding);
                return false;
            }
            return true;
        }

        // Runs the action once per remaining key and collects exceptions instead of stopping, so
        // one failing key does not block the others. Returns null when nothing failed.
        [CanBeNull]
        private static List<Exception> ExecuteOperations<TPointActor>(
            [NotNull] Dictionary<OperationKey, OperationValue> operationDictionary, [NotNull] TPointActor actor,
            [NotNull] Action<TPointActor, OperationKey, OperationValue> action)
            where TPointActor : IPointActor
        {
            var count = operationDictionary.Count;
            // Freeze and Thaw bracket the batch only when more than one key runs; a single
            // operation is called without them.
            if (count > 1)
                actor.Freeze();

            List<Exception> exceptionList = null;
            foreach (var pair in operationDictionary)
            {
                try
                {
                    action(actor, pair.Key, pair.Value);
                }
                catch (Exception exception)
                {
                    if (exceptionList == null)
                        exceptionList = new List<Exception>();
                    exceptionList.Add(exception);
                }
            }

            if (count > 1)
                actor.Thaw();

            return exceptionList;
        }

        private void InternalRead([NotNull] IEnumerable<PointBinding> pointBindings)
        {
            // Read collects inputs before the call and copies results and outputs afterwards. The
            // Succeeded callback lets RetrieveResultAndOutput skip outputs of a failed read when a
            // slot has no Result direction.
            this.Operate(pointBindings, binding => binding.DoesExecuteOperation(PointBindingOperations.Read),
                binding => binding.ReadParameters, point => this.ReadPointService.Supports(point),
                point => this.ReadPointService.GetArgumentsType(point), this.PointReader,
                ArgumentDirections.Input | ArgumentDirections.Result | ArgumentDirections.Output,
                (actor, operationKey, operationValue) => actor.Read(operationKey.Point, operationKey.Parameters, operationValue.Arguments),
                (point, arguments) => this.ReadPointService.Succeeded(point, arguments));
        }

        private void InternalSubscribe(bool active, [NotNull] IEnumerable<PointBinding> pointBindings)
        {
            // Selects bindings not yet subscribed and only collects inputs. Nothing is copied back
            // here; values arrive later through PointChanged.
            if (active)
            {
                this.Operate(pointBindings,
                    binding => binding.DoesExecuteOperation(PointBindingOperations.Subscribe) && (!binding.IsSubscribed),
                    binding => binding.SubscribeParameters,
                    point => this.SubscribePointService.Supports(point),
                    point => this.SubscribePointService.GetArgumentsType(point), this.PointSubscriber,
                    ArgumentDirections.Input, this.SubscribePoint, null);
            }
            else
            {
                // Selects subscribed bindings and requests no directions, so no inputs are
                // gathered. A fresh arguments object is still built per key, but only the key is
                // used, to find the stored handle.
                this.Operate(pointBindings,
                    binding => binding.DoesExecuteOperation(PointBindingOperations.Subscribe) && binding.IsSubscribed,
                    binding => binding.SubscribeParameters,
                    point => this.SubscribePointService.Supports(point),
                    point => this.SubscribePointService.GetArgumentsType(point), this.PointSubscriber,
                    ArgumentDirections.None, this.UnsubscribePoint, null);
            }
        }

        private void InternalWrite([NotNull] IEnumerable<PointBinding> pointBindings)
        {
            // Same direction set as reading: inputs go in before the write, and results and
            // outputs come back after it.
            this.Operate(pointBindings, binding => binding.DoesExecuteOperation(PointBindingOperations.Write),
                binding => binding.WriteParameters, point => this.WritePointService.Supports(point),
                point => this.WritePointService.GetArgumentsType(point), this.PointWriter,
                ArgumentDirections.Input | ArgumentDirections.Result | ArgumentDirections.Output,
                (actor, operationKey, operationValue) => actor.Write(operationKey.Point,  operationKey.Parameters, operationValue.Arguments),
                (point, arguments) => this.WritePointService.Succeeded(point, arguments));
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnConnectivityChange([CanBeNull] IConnectivity oldValue)
        {
            // Services
            if (this.Connectivity != null)
            {
                // Each setter resets its cached actor whenever the service instance it receives
                // differs from the one held.
                this.ReadPointService = this.Connectivity.GetService<IReadPointService>();
                this.SubscribePointService = this.Connectivity.GetService<ISubscribePointService>();
                this.WritePointService = this.Connectivity.GetService<IWritePointService>();
            }
            else
            {
                this.ReadPointService = null;
                this.SubscribePointService = null;
                this.WritePointService = null;
            }

            // Bindings
            this.AttachedBindings.ForEach(
                delegate(PointBinding pointBinding)
                {
                    // Every attached binding follows the binder's connectivity, including a null
                    // one.
                    pointBinding.CurrentConnectivity = this.Connectivity;
                });
        }

        // Shared pipeline for read, subscribe and write: filter, group by key, collect inputs,
        // execute, copy outputs, then report failures. The output copy runs for every prepared
        // key, including one whose action threw, before the collected exceptions are passed on.
        private void Operate<TPointActor>(
            [NotNull] IEnumerable<PointBinding> pointBindings, [NotNull] Predicate<PointBinding> bindingPredicate,
            [NotNull] Func<PointBinding, object> getParametersFunc, [NotNull] Predicate<object> supportsPredicate,
            [NotNull] Func<object, Type> getArgumentsTypeFunc, [NotNull] TPointActor actor,
            ArgumentDirections argumentDirections, [NotNull] Action<TPointActor, OperationKey, OperationValue> action,
            [CanBeNull] Func<object, object, bool> succeededFunc)
            where TPointActor : IPointActor
        {
            // Filter
            var filteredBindingList =
                pointBindings.Where(binding => binding.Point != null).Where(binding => bindingPredicate(binding)).ToList();
            var count = filteredBindingList.Count;
            // Returning here means no actor is touched and no event is raised when nothing
            // qualifies. Bindings with a null Point are dropped silently rather than reported as
            // unsupported.
            if (count == 0)
                return;

            // Assemble operation dictionary
            var operationDictionary = this.AssembleOperationDictionary(supportsPredicate, getParametersFunc,
                getArgumentsTypeFunc, filteredBindingList);

            // Input and (possibly) output arguments prepared by collecting input from linking targets
            List<Action> retrieveOutputActionList;
            // May remove keys whose inputs could not be gathered, so those operations never
            // execute.
            this.CollectInputsAndPrepareOutputsRetrieval(argumentDirections, succeededFunc,
                operationDictionary, out retrieveOutputActionList);

            // Execute the operations on all operation values in the dictionary
            var exceptionList = PointBinder.ExecuteOperations(operationDictionary, actor, action);

            // Retrieve outputs if needed
            if (retrieveOutputActionList != null)
            {
                // Runs only after every operation has been executed, so the actor has already
                // worked on each arguments object before its values are copied out.
                retrieveOutputActionList.ForEach(retrieveOutputAction => retrieveOutputAction());
            }

            // Throw any exceptions caught
            if (exceptionList != null)
            {
                // Reached only after the outputs have been copied; all collected exceptions are
                // handed over together rather than only the first.
                ExceptionUtilities.CheckExceptions(exceptionList);
            }
        }

        // Invoked by the subscriber when a subscribed point changes, on the thread that raises the
        // event; it applies the new values to every binding of the key.
        private void PointSubscriberOnPointChanged([NotNull] object sender, [NotNull] PointChangedEventArgs pointChangedEventArgs)
        {
            // Check against too frequent execution of this event handler. One known case that requires this is when the pointSubscriber allows shorter
            // update rate than the displaying control can handle.
            if (this.Online && this.DesignMode)
            {
                var now = Environment.TickCount;
                // In design mode, a change arriving before the helper reports
                // DesignFastestUpdateRate as elapsed since _lastDesignUpdate is dropped outright.
                if (!TimePlus.IsIntervalOver(_lastDesignUpdate, this.DesignFastestUpdateRate, now))
                {
                    return;
                }

                _lastDesignUpdate = now;
            }

            // State is the boxed OperationValue handed to Subscribe as its first argument, so the
            // arguments object and binding list are the ones built when the key was subscribed.
            var operationValue = (OperationValue) pointChangedEventArgs.State;
            this.SetResultAndOutputArguments(operationValue.Arguments, operationValue.BindingList,
                (point, arguments) => this.SubscribePointService.Succeeded(point, arguments));
        }

        private void RaiseNotSupported([NotNull] PointNotSupportedEventArgs e)
        {
            // Copying the delegate to a local first prevents a NullReferenceException if another
            // thread removes the last handler between the check and the call.
            EventHandler<PointNotSupportedEventArgs> notSupported = this.NotSupported;
            if (notSupported != null)
            {
                notSupported(this, e);
            }
        }

        private void RaiseUpdateFailure([NotNull] PointUpdateFailureEventArgs e)
        {
            EventHandler<PointUpdateFailureEventArgs> updateFailure = this.UpdateFailure;
            if (updateFailure != null)
            {
                updateFailure(this, e);
            }
        }

        // Copies a binding's slot in the arguments back to its own target. When
        // UpdateOutputOnFailure is false and the slot lacks the Result direction, succeededFunc is
        // consulted first; a failed operation leaves the target untouched and still returns true.
        // A TargetAccessException raises UpdateFailure and returns false, though callers in this
        // class ignore the return value.
        private bool RetrieveResultAndOutput(
            [NotNull] PointBinding pointBinding, [NotNull] LinkingTarget argumentLinkingTarget, [NotNull] object arguments,
            [NotNull] Func<object, object, bool> succeededFunc, ArgumentDirections effectiveDirections)
        {
            // Should outputs only be updated if executed successfully?
            if (!pointBinding.UpdateOutputOnFailure)
            {
                // Do not update result nor output if required
                if ((effectiveDirections & ArgumentDirections.Result) == 0)
                {
                    var executedSuccessfully = succeededFunc(pointBinding.Point, arguments);
                    if (!executedSuccessfully)
                        return true;
                }
            }

            // Retrieve the result or output if required
            var linkingTarget = pointBinding.CurrentLinkingTarget;
            if (linkingTarget == null)
                return true;
            try
            {
                object value = argumentLinkingTarget.GetValue(typeof(object));
                linkingTarget.SetValue(typeof(object), value);
            }
            catch (TargetAccessException exc)
            {
                this.RaiseUpdateFailure(exc, pointBinding);
                return false;
            }

            return true;
        }

        // Applies a subscription change to the bindings of one key: each binding's slot is
        // resolved for Result and Output and copied back to its target.
        private void SetResultAndOutputArguments(
            [NotNull] object arguments, [NotNull] IEnumerable<PointBinding> bindings,
            [NotNull] Func<object, object, bool> succeededFunc)
        {
            // Result and output
            foreach (var binding in bindings)
            {
                ArgumentDirections effectiveDirections;
                LinkingTarget linkingTarget;
                if (!this.DetermineArgumentLinkingTarget(ArgumentDirections.Result | ArgumentDirections.Output, arguments, binding, out effectiveDirections, out linkingTarget))
                    return;

                if (linkingTarget != null)
                {
                    this.RetrieveResultAndOutput(binding, linkingTarget, arguments, succeededFunc, ArgumentDirections.Result | ArgumentDirections.Output);
                }
            }
        }

        private void SubscribePoint(
            [NotNull] IPointSubscriber pointSubscriber, OperationKey operationKey, OperationValue operationValue)
        {
            // Bindings are marked subscribed only after the subscriber call succeeds and its
            // handle is stored.
            var subscriptionHandle = pointSubscriber.Subscribe(operationValue,
                operationKey.Point, operationKey.Parameters, operationValue.Arguments);
            // If the subscriber's call throws, no handle is stored and no binding is flagged, so
            // the next active Subscribe picks these bindings up again.
            _subscriptionHandleDictionary.AddNew(operationKey, subscriptionHandle);

            operationValue.BindingList.ForEach(binding => binding.IsSubscribed = true);
        }

        private void UnsubscribePoint(
            [NotNull] IPointSubscriber pointSubscriber, OperationKey operationKey, OperationValue operationValue)
        {
            operationValue.BindingList.ForEach(binding => binding.IsSubscribed = false);

            // The key must equal the one used when subscribing, meaning the same point and equal
            // parameters; otherwise the Dictionary indexer throws KeyNotFoundException.
            int subscriptionHandle = _subscriptionHandleDictionary[operationKey];
            _subscriptionHandleDictionary.RemoveExisting(operationKey);
            // The handle is removed before the subscriber releases it, so SubscriptionCount drops
            // even if Unsubscribe throws.
            pointSubscriber.Unsubscribe(subscriptionHandle);
        }

        #endregion

        #region Local Types

        // Identifies one batched operation by point and parameters, compared with their own
        // Equals, so equal but distinct parameter objects share a key. Both values must be
        // non-null, because Equals and GetHashCode call into them.
        private struct OperationKey
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [NotNull]
            private readonly object _parameters;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [NotNull]
            private readonly object _point;

            public OperationKey(
                [NotNull] object point, [NotNull] object parameters)
            {
                _point = point;
                _parameters = parameters;
            }

            [NotNull]
            public object Parameters
            {
                get { return _parameters; }
            }

            [NotNull]
            public object Point
            {
                get { return _point; }
            }

            public override bool Equals([CanBeNull] object obj)
            {
                if (ReferenceEquals(null, obj))
                    return false;

                // Rejects boxed values of any other type before the unboxing cast below.
                if (obj.GetType() != this.GetType())
                    return false;

                OperationKey operationKey = (OperationKey) obj;
                return Point.Equals(operationKey.Point) && Parameters.Equals(operationKey.Parameters);
            }

            public override string ToString()
            {
                return String.Format(CultureInfo.InvariantCulture, "{0},{1}", Point, Parameters);
            }

            public override int GetHashCode()
            {
                // The point's hash is scaled before the XOR, so swapping point and parameters
                // usually changes the result. Both values compared by Equals feed the hash, which
                // keeps equal keys on equal hashes.
                return Point.GetHashCode() * 397 ^ Parameters.GetHashCode();
            }
        }

        // A struct holding two references, so every copy shares the same arguments object and
        // binding list. AssembleOperationDictionary relies on this: it adds to BindingList on the
        // copy returned by TryGetValue.
        private struct OperationValue
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [NotNull]
            private readonly object _arguments;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [NotNull]
            private readonly List<PointBinding> _bindingList;

            public OperationValue(
                [NotNull] object arguments)
            {
                _arguments = arguments;
                _bindingList = new List<PointBinding>();
            }

            [NotNull]
            public object Arguments
            {
                get { return _arguments; }
            }

            [NotNull]
            public List<PointBinding> BindingList
            {
                get { return _bindingList; }
            }
        }

        #endregion

        #region Private Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Collection<PointBindingGroup> _bindingGroups = new Collection<PointBindingGroup>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private IConnectivity _connectivity;

        // Tick count of the last design-mode update that was applied; the throttle in
        // PointSubscriberOnPointChanged compares against it.
        private int _lastDesignUpdate;

        // Only forced when QueuedExecution is on, so a binder that runs inline never builds the
        // queue.
        [NotNull]
        private readonly Lazy<FifoExecution> _lazyFifoExecution = new Lazy<FifoExecution>();

        [CanBeNull]
        private IPointReader _pointReader;

        // False means _pointReader is rebuilt on next access; the ReadPointService setter clears
        // it whenever the service changes.
        private bool _pointReaderValid;

        [CanBeNull]
        private IPointSubscriber _pointSubscriber;

        // Same role for the subscriber. Rebuilding it also re-attaches the PointChanged handler.
        private bool _pointSubscriberValid;

        [CanBeNull]
        private IPointWriter _pointWriter;

        private bool _pointWriterValid;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private IReadPointService _readPointService;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ISubscribePointService _subscribePointService;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IWritePointService _writePointService;

        // One subscription handle per subscribed key: SubscribePoint adds it, UnsubscribePoint
        // removes it, and its Count is SubscriptionCount.
        [NotNull]
        private readonly Dictionary<OperationKey, int> _subscriptionHandleDictionary =
            new Dictionary<OperationKey, int>();

        #endregion
    }
}
