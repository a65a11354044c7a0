using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;

namespace BriviNex.BaseLib.Connectivity.Point.Composition
{
    /// <summary>
    /// Operation service that can encapsulate and compose more operation services together.
    /// This is an abstract class.
    /// </summary>
    /// <typeparam name="TInterface">Type of the encapsulated interface.</typeparam>
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
#if !WindowsCE
    [ComVisible(false)]
#endif
    [CLSCompliant(true)]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    public abstract class OperatePointServiceCompositor<TInterface> : DisposableInterfaceCompositorBase<TInterface>, IOperatePointService
        where TInterface : IOperatePointService
    {
        #region Implementation of IOperatePointService

        /// <summary>
        /// Determines whether the instance supports the specified point.
        /// </summary>
        /// <param name="point">Point.</param>
        /// <returns>
        /// True if supported, false otherwise.
        /// </returns>
        public bool Supports(object point)
        {
            var contractValueOfPoint = point;
            if (contractValueOfPoint == null) throw new ArgumentNullException("point");

            bool result = FindInterface(point) != null;
            return result;
        }

        #endregion

        /// <summary>
        /// Finds a contained interface for the specified point.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns>
        /// First existing interface that supports the <paramref name="point" />,
        /// or <b>null</b> if no such interface exists.
        /// </returns>
        [CanBeNull]
        public TInterface FindInterface([NotNull] object point)
        {
            var contractValueOfPoint = point;
            if (contractValueOfPoint == null) throw new ArgumentNullException("point");

            TInterface result = Interfaces.FirstOrDefault(@interface => @interface.Supports(point));
            return result;
        }

        /// <summary>
        /// Gets the interface for the specified point.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns>
        /// First existing interface that supports the <paramref name="point" />.
        /// </returns>
        /// <exception cref="System.InvalidOperationException">
        /// The compositor does not have a constituent interface to operate on the <paramref name="point" />.
        /// </exception>
        [NotNull]
        public TInterface GetInterface([NotNull] object point)
        {
            var contractValueOfPoint = point;
            if (contractValueOfPoint == null) throw new ArgumentNullException("point");

            TInterface result = FindInterface(point);

            if (result == null)
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "The compositor does not have a constituent interface to operate on point \"{0}\".", point));
            return result;
        }
    }
}
