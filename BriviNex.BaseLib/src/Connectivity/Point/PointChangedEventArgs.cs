using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Connectivity.Point
{
    /// <summary>
    /// Base class for point-change-related event arguments.
    /// </summary>
    /// <typeparam name="TPoint">Type of the point structure.</typeparam>
    /// <typeparam name="TParameters">Type of the parameters structure.</typeparam>
    /// <typeparam name="TArguments">Type of the arguments structure.</typeparam>
    [SuppressMessage("Microsoft.Design", "CA1005:AvoidExcessiveParametersOnGenericTypes")]
    [CLSCompliant(true)]
#if !WindowsCE
    [ComVisible(false)]
#endif
    public class PointChangedEventArgs<TPoint, TParameters, TArguments> : EventArgs
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the PointChangedEventArgs class.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <param name="point">The point.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="arguments">The arguments.</param>
        public PointChangedEventArgs([CanBeNull] object state, [NotNull] TPoint point, [NotNull] TParameters parameters, [NotNull] TArguments arguments)
        {
            var contractValueOfPoint = point;
            if (contractValueOfPoint == null) throw new ArgumentNullException("point");
            var contractValueOfParameters = parameters;
            if (contractValueOfParameters == null) throw new ArgumentNullException("parameters");
            var contractValueOfArguments = arguments;
            if (contractValueOfArguments == null) throw new ArgumentNullException("arguments");

            Arguments = arguments;
            Parameters = parameters;
            Point = point;
            State = state;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the point.
        /// </summary>
        /// <value>
        /// The point.
        /// </value>
        [NotNull]
        public TPoint Point { get; private set; }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        [NotNull]
        public TParameters Parameters { get; private set; }

        /// <summary>
        /// Gets the arguments.
        /// </summary>
        /// <value>
        /// The arguments.
        /// </value>
        [NotNull]
        public TArguments Arguments { get; private set; }

        /// <summary>
        /// Gets the state.
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        [CanBeNull]
        public object State { get; private set; }

        #endregion
    }
}
