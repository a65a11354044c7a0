using System;
using System.Runtime.InteropServices;
using System.Text;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Text.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="StringBuilder"/>.
    /// </summary>
    [ComVisible(false)]
    public static class StringBuilderExtension
    {
        /// <summary>
        /// Appends the character, as <see cref="StringBuilder.Append(char)"/> does.
        /// </summary>
        public static void AppendWithContract([NotNull] this StringBuilder stringBuilder, char value)
        {
            if (stringBuilder == null)
                throw new ArgumentNullException(nameof(stringBuilder));
            stringBuilder.Append(value);
        }

        /// <summary>
        /// Appends the string, as <see cref="StringBuilder.Append(string)"/> does.
        /// </summary>
        public static void AppendWithContract([NotNull] this StringBuilder stringBuilder, [CanBeNull] string value)
        {
            if (stringBuilder == null)
                throw new ArgumentNullException(nameof(stringBuilder));
            stringBuilder.Append(value);
        }

        /// <summary>
        /// Determines whether the builder holds no characters.
        /// </summary>
        public static bool IsEmpty([NotNull] this StringBuilder stringBuilder)
        {
            if (stringBuilder == null)
                throw new ArgumentNullException(nameof(stringBuilder));
            return stringBuilder.Length == 0;
        }

        /// <summary>
        /// Removes all characters from the builder.
        /// </summary>
        public static void Remove([NotNull] this StringBuilder stringBuilder)
        {
            if (stringBuilder == null)
                throw new ArgumentNullException(nameof(stringBuilder));
            stringBuilder.Length = 0;
        }

        /// <summary>
        /// Gives the built string, as <see cref="StringBuilder.ToString()"/> does.
        /// </summary>
        [NotNull]
        public static string ToStringWithContract([NotNull] this StringBuilder stringBuilder)
        {
            if (stringBuilder == null)
                throw new ArgumentNullException(nameof(stringBuilder));
            return stringBuilder.ToString();
        }
    }
}
