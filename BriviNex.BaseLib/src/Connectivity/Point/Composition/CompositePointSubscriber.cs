using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Connectivity.Point.Composition
{
    /// <summary>
    /// Implements a service to subscribe to points - composite type.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public class CompositePointSubscriber :
        CompositePointActor<ISubscribePointService, IPointSubscriber>,
        IPointSubscriber
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CompositePointSubscriber" /> class.
        /// </summary>
        /// <param name="serviceCompositor">The service compositor.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public CompositePointSubscriber([NotNull] SubscribePointServiceCompositor serviceCompositor)
            : base(serviceCompositor)
        {
            // The base constructor has already dereferenced serviceCompositor, so this check runs
            // after its first use.
            ContractUtils.RequiresNotNull(serviceCompositor, "serviceCompositor");

            // The manager maps each public handle to a pair of actor and local handle. Two
            // constituents may return the same local handle, so those handles cannot be exposed
            // directly.
            _handleManager = new HandleManager<KeyValuePair<IPointSubscriber, int>>();
            // Child events are re-raised with the original sender, so handlers see the constituent
            // subscriber, not this composite.
            PointActors.ForEach(subscriber => subscriber.PointChanged += OnPointChanged);
        }

        ~CompositePointSubscriber()
        {
            // The finalizer only detaches handlers. By then the child actors may already be
            // finalized, and no subscriptions are undone.
            PointActors.ForEach(subscriber => subscriber.PointChanged -= OnPointChanged);
        }

        /// <summary>Subscribes to the point.</summary>
        /// <param name="state">The state that will be returned with event arguments.</param>
        /// <param name="point">The point to subscribe to.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="arguments">The arguments.</param>
        /// <returns>Handle to subscription (The parameter to subsequent calls to <see cref="Unsubscribe">Unsubscribe</see>.)</returns>
        public int Subscribe(
            object state,
            object point,
            object parameters,
            object arguments)
        {
            ContractUtils.RequiresNotNull(point, "point");
            ContractUtils.RequiresNotNull(parameters, "parameters");
            ContractUtils.RequiresNotNull(arguments, "arguments");

            IPointSubscriber pointActor = GetPointActor(point);
            int localHandle = pointActor.Subscribe(state, point, parameters, arguments);
            var cookie = new KeyValuePair<IPointSubscriber, int>(pointActor, localHandle);
            // If AllocateHandle throws, the child subscription stays active, and no handle exists
            // to remove it.
            int cookieHandle = _handleManager.AllocateHandle(cookie);
            return cookieHandle;
        }

        /// <summary>Unsubscribes from the point.</summary>
        /// <param name="handle">Handle returned by the respective call to <see cref="Subscribe">Subscribe</see>.</param>
        public void Unsubscribe(int handle)
        {
            KeyValuePair<IPointSubscriber, int> cookieEntry = _handleManager.GetObject(handle);
            IPointSubscriber pointActor = cookieEntry.Key;
            int localHandle = cookieEntry.Value;
            // The child unsubscribes before the handle is freed. If the child throws, the handle
            // stays valid, so the call can be retried.
            pointActor.Unsubscribe(localHandle);
            _handleManager.FreeExistingHandle(handle);
        }

        /// <summary>
        /// Occurs when the value of point has changed.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<PointChangedEventArgs> PointChanged;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override IPointSubscriber CreateActor(ISubscribePointService operatePointService)
        {
            ContractUtils.RequiresNotNull(operatePointService, "operatePointService");

            IPointSubscriber result = operatePointService.CreateSubscriber();
            return result;
        }

        private void OnPointChanged(object sender, PointChangedEventArgs e)
        {
            // Copying the handler to a local first means a concurrent unsubscribe cannot null it
            // between the check and the call.
            EventHandler<PointChangedEventArgs> handler = PointChanged;
            if (handler != null)
                handler(sender, e);
        }

        [NotNull]
        private readonly HandleManager<KeyValuePair<IPointSubscriber, int>> _handleManager;
    }
}
