using System;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess
{
    partial class DAVtq
    {
        /// <summary>
        /// Creates a VTQ with the given value and timestamp, and the default quality.
        /// </summary>
        public DAVtq([CanBeNull] object value, DateTime timestamp)
            : this(value, timestamp, DefaultQuality)
        {
        }

        /// <summary>
        /// Creates a VTQ with the given value and quality, and the default timestamp.
        /// </summary>
        public DAVtq([CanBeNull] object value, [NotNull] DAQuality quality)
            : this(value, DefaultTimestamp, quality)
        {
        }

        /// <summary>
        /// Copy constructor: the value, timestamp and quality of another VTQ. The quality is
        /// copied too, so that changing it on one VTQ leaves the other alone.
        /// </summary>
        public DAVtq([NotNull] DAVtq vtq)
            : this(vtq.Value, vtq.Timestamp, new DAQuality(vtq.Quality.NumericalValue))
        {
            Contract.Requires<ArgumentNullException>(vtq != null, nameof(vtq));
        }
    }
}
