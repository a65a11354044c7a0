using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Connectivity.Point.Composition;

namespace BriviNex.BaseLib.Connectivity.Point
{
    /// <summary>
    /// Interface of a service that supports reading points, i.e. "data items" or "variables".
    /// </summary>
    [InterfaceCompositor(typeof(ReadPointServiceCompositor))]
    [CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IReadPointService : IOperatePointService
    {
        /// <summary>
        /// Gets the type of the arguments (object) for the specified point.
        /// </summary>
        [NotNull]
        Type GetArgumentsType([NotNull] object point);

        /// <summary>
        /// Gets the type of the parameters (object) for the specified point.
        /// </summary>
        [NotNull]
        Type GetParametersType([NotNull] object point);

        /// <summary>
        /// Creates a point reader.
        /// </summary>
        [NotNull]
        IPointReader CreateReader();

        /// <summary>
        /// Determines whether the result of a read operation on the point with specified arguments represents a success.
        /// </summary>
        bool Succeeded([NotNull] object point, [NotNull] object arguments);
    }
}
