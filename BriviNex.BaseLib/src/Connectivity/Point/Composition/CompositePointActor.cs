using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Connectivity.Point.Composition
{
    /// <summary>
    /// Composes several point actors to form a composite point actor.
    /// </summary>
    /// <typeparam name="TOperatePointService">The type of the operate point service.</typeparam>
    /// <typeparam name="TPointActor">The type of the point actor.</typeparam>
    [InheritTesters(false)]
    [ComVisible(false)]
    [CLSCompliant(true)]
    public abstract class CompositePointActor<TOperatePointService, TPointActor> :
        PointActor
        where TOperatePointService : IOperatePointService
        where TPointActor : IPointActor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CompositePointActor&lt;TOperatePointService, TPointActor&gt;"/>
        /// class.
        /// </summary>
        /// <param name="serviceCompositor">The service compositor.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected CompositePointActor([NotNull] OperatePointServiceCompositor<TOperatePointService> serviceCompositor)
        {
            // Every service the compositor exposes gets exactly one actor, and it is created here,
            // at construction time. Services added to the compositor later get no actor, and
            // GetPointActor then throws KeyNotFoundException.
            ContractUtils.RequiresNotNull(serviceCompositor, "serviceCompositor");

            _pointActorDictionary = new Dictionary<TOperatePointService, TPointActor>();
            ServiceCompositor = serviceCompositor;
            foreach (TOperatePointService operatePointService in ServiceCompositor.Interfaces)
            {
                // CreateActor is abstract and is called from this base constructor. An override
                // runs before the derived constructor body, so it must not use derived fields.
                _pointActorDictionary.AddNew(operatePointService, CreateActor(operatePointService));
            }
        }

        [NotNull]
        protected abstract TPointActor CreateActor([NotNull] TOperatePointService operatePointService);

        [NotNull]
        protected IEnumerable<TPointActor> PointActors
        {
            get { return _pointActorDictionary.Values; }
        }

        [NotNull]
        protected OperatePointServiceCompositor<TOperatePointService> ServiceCompositor { get; private set; }

        [NotNull]
        protected TPointActor GetPointActor([NotNull] object point)
        {
            ContractUtils.RequiresNotNull(point, "point");

            TOperatePointService operatePointService = ServiceCompositor.GetInterface(point);
            // The lookup throws if the compositor routes the point to a service that had no actor
            // when this instance was built.
            TPointActor pointActor = _pointActorDictionary[operatePointService];
            return pointActor;
        }

        /// <summary>
        /// Freezes the actor:
        /// When a derived class overrides this methods, it must call the base implementation.
        /// </summary>
        protected override void OnFreeze()
        {
            // The base runs first so that IsFrozen is already true while the child actors are
            // being frozen.
            base.OnFreeze();

            // Freeze propagates to every constituent actor, so the whole composite pauses as one.
            PointActors.ForEach(delegate(TPointActor reader) { reader.Freeze(); });
        }

        /// <summary>
        /// Thaws (un-freezes) the actor:
        /// When a derived class overrides this methods, it must call the base implementation.
        /// </summary>
        protected override void OnThaw()
        {
            base.OnThaw();

            PointActors.ForEach(delegate(TPointActor reader) { reader.Thaw(); });
        }

        [NotNull]
        private readonly Dictionary<TOperatePointService, TPointActor> _pointActorDictionary;
    }
}
