using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// A closed range of values, from a minimum to a maximum, both included.
    /// </summary>
    [ComVisible(false)]
    [Serializable]
    public sealed class Range<T> where T : IComparable<T>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Range{T}"/> class.
        /// </summary>
        /// <exception cref="ArgumentException">The minimum is greater than the maximum.</exception>
        public Range(T minimum, T maximum)
        {
            if (minimum.CompareTo(maximum) > 0)
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    "The range minimum {0} is greater than its maximum {1}.", minimum, maximum), nameof(minimum));
            Minimum = minimum;
            Maximum = maximum;
        }

        /// <summary>
        /// Gets the greatest value in the range.
        /// </summary>
        public T Maximum { get; }

        /// <summary>
        /// Gets the least value in the range.
        /// </summary>
        public T Minimum { get; }

        /// <summary>
        /// Determines whether the value lies in the range.
        /// </summary>
        public bool Contains(T value)
        {
            return (Minimum.CompareTo(value) <= 0) && (value.CompareTo(Maximum) <= 0);
        }

        /// <summary>
        /// Determines whether the two ranges have at least one value in common.
        /// </summary>
        public bool Overlaps([NotNull] Range<T> other)
        {
            if (other == null)
                throw new ArgumentNullException(nameof(other));
            return (Minimum.CompareTo(other.Maximum) <= 0) && (other.Minimum.CompareTo(Maximum) <= 0);
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "[{0}, {1}]", Minimum, Maximum);
        }
    }

    /// <summary>
    /// Creates and compares ranges.
    /// </summary>
    [ComVisible(false)]
    public static class Range
    {
        /// <summary>
        /// Creates a range from the minimum to the maximum, both included.
        /// </summary>
        [NotNull]
        public static Range<T> Create<T>(T minimum, T maximum) where T : IComparable<T>
        {
            return new Range<T>(minimum, maximum);
        }

        /// <summary>
        /// Gives the ranges of the sequence that overlap the given range.
        /// </summary>
        [NotNull]
        public static IEnumerable<Range<T>> Overlapped<T>([NotNull] IEnumerable<Range<T>> ranges, [NotNull] Range<T> range)
            where T : IComparable<T>
        {
            if (ranges == null)
                throw new ArgumentNullException(nameof(ranges));
            if (range == null)
                throw new ArgumentNullException(nameof(range));
            return ranges.Where(item => item.Overlaps(range));
        }
    }
}
