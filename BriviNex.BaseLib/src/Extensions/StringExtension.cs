using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Extensions
{
    /// <summary>
    /// Extension methods for strings.
    /// </summary>
    [ComVisible(false)]
    public static class StringExtension
    {
        /// <summary>
        /// Gives the text up to the first line break, or the whole text when it has none.
        /// </summary>
        [NotNull]
        public static string FirstLine([NotNull] this string value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            int index = value.IndexOfAny(new[] { '\r', '\n' });
            return (index < 0) ? value : value.Substring(0, index);
        }

        /// <summary>
        /// Determines whether the string is null or empty.
        /// </summary>
        [ContractAnnotation("null => true")]
        public static bool IsEmpty([CanBeNull] this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Gives the first <paramref name="length"/> characters, or the whole string when it is shorter.
        /// </summary>
        [NotNull]
        public static string Left([NotNull] this string value, int length)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            return (length >= value.Length) ? value : value.Substring(0, length);
        }

        /// <summary>
        /// Replaces each line break (CR LF, CR or LF) with a space, so that the text fits on one line.
        /// </summary>
        [NotNull]
        public static string MakeSingleLine([NotNull] this string value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            return value.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ');
        }

        /// <summary>
        /// Gives the characters from the zero-based <paramref name="startIndex"/> to the end; an
        /// empty string when the index is at or past the end.
        /// </summary>
        [NotNull]
        public static string Mid([NotNull] this string value, int startIndex)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            return (startIndex >= value.Length) ? "" : value.Substring(startIndex);
        }
    }
}
