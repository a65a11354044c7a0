using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Utilities
{
    /// <summary>
    /// Utilities for making strings and formatting objects.
    /// </summary>
    [ComVisible(false)]
    public static class StringUtilities
    {
        /// <summary>
        /// Gives a string of the one character.
        /// </summary>
        [NotNull]
        public static string FromChar(char value)
        {
            return new string(value, 1);
        }

        /// <summary>
        /// Formats the object with the format string (when it is <see cref="IFormattable"/>) and
        /// the format provider; null gives an empty string.
        /// </summary>
        [NotNull]
        public static string FormatObject([CanBeNull] IFormatProvider formatProvider, [CanBeNull] string format, [CanBeNull] object value)
        {
            if (value == null)
                return "";
            var formattable = value as IFormattable;
            return ((formattable != null) ? formattable.ToString(format, formatProvider) : value.ToString()) ?? "";
        }

        /// <summary>
        /// Formats a data value for display in the current culture, as <see cref="FormatValue(IFormatProvider, string, object)"/>.
        /// </summary>
        [NotNull]
        public static string FormatValue([CanBeNull] object value)
        {
            return FormatValue(CultureInfo.CurrentCulture, null, value);
        }

        /// <summary>
        /// Formats a data value for display: as <see cref="FormatObject"/>, except that an array
        /// (other than a string) gives its elements, each formatted in the same way, in braces and
        /// separated by commas, for example "{1, 2, 3}".
        /// </summary>
        [NotNull]
        public static string FormatValue([CanBeNull] IFormatProvider formatProvider, [CanBeNull] string format, [CanBeNull] object value)
        {
            var array = value as Array;
            if (array == null)
                return FormatObject(formatProvider, format, value);
            return "{" + string.Join(", ", array.Cast<object>().Select(element => FormatValue(formatProvider, format, element))) + "}";
        }
    }
}
