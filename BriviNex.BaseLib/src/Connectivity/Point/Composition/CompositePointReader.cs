using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Connectivity.Point.Composition
{
    /// <summary>
    /// Implements a service to read values from points - composite type.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public class CompositePointReader :
        CompositePointActor<IReadPointService, IPointReader>,
        IPointReader
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CompositePointReader"/> class.
        /// </summary>
        /// <param name="serviceCompositor">The service compositor.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public CompositePointReader([NotNull] ReadPointServiceCompositor serviceCompositor)
            : base(serviceCompositor)
        {
            // The base constructor has already used serviceCompositor, so this check only
            // documents the precondition.
            ContractUtils.RequiresNotNull(serviceCompositor, "serviceCompositor");
        }

        /// <summary>Reads the specified data from a point identified by the specified object descriptor,
        /// using the specified method and parameters.</summary>
        /// <param name="point">The point to read.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="arguments">The arguments.</param>
        public void Read(object point, object parameters, object arguments)
        {
            ContractUtils.RequiresNotNull(point, "point");
            ContractUtils.RequiresNotNull(parameters, "parameters");
            ContractUtils.RequiresNotNull(arguments, "arguments");

            // Each read goes to the single constituent reader that the compositor selects for the
            // point.
            GetPointActor(point).Read(point, parameters, arguments);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override IPointReader CreateActor(IReadPointService operatePointService)
        {
            ContractUtils.RequiresNotNull(operatePointService, "operatePointService");

            // One reader is created for each service, at composite construction time.
            IPointReader result = operatePointService.CreateReader();
            return result;
        }
    }
}
