using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Connectivity.Point.Composition
{
    /// <summary>
    /// Implements a service to write point values - composite type.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public class CompositePointWriter :
        CompositePointActor<IWritePointService, IPointWriter>,
        IPointWriter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CompositePointWriter"/> class.
        /// </summary>
        /// <param name="serviceCompositor">The service compositor.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public CompositePointWriter([NotNull] WritePointServiceCompositor serviceCompositor)
            : base(serviceCompositor)
        {
            // The base constructor has already used serviceCompositor, so this check only
            // documents the precondition.
            ContractUtils.RequiresNotNull(serviceCompositor, "serviceCompositor");
        }

        /// <summary>Writes the specified data to the point identified by the specified point descriptor,
        /// and using the specified parameters.</summary>
        /// <param name="point">The point to write to.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="arguments">The arguments.</param>
        public void Write(object point, object parameters, object arguments)
        {
            ContractUtils.RequiresNotNull(point, "point");
            ContractUtils.RequiresNotNull(parameters, "parameters");
            ContractUtils.RequiresNotNull(arguments, "arguments");

            // Each write goes to the single constituent writer that the compositor selects for the
            // point. Nothing is broadcast to the others.
            GetPointActor(point).Write(point, parameters, arguments);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override IPointWriter CreateActor(IWritePointService operatePointService)
        {
            ContractUtils.RequiresNotNull(operatePointService, "operatePointService");

            // One writer is created for each service, at composite construction time.
            IPointWriter result = operatePointService.CreateWriter();
            return result;
        }
    }
}
