using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Formatting
{
    /// <summary>
    /// Parses a format string into sections of format elements.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Sections are separated by ';'. Within a section, the longest custom specifier that starts at the current
    /// position is taken; a specifier whose name ends with "()" takes a parameter when '(' follows it at once,
    /// up to the next ')'. A character after '\' and a text in single or double quotes are literals. All other
    /// characters are literals.
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    public class FormatParser
    {
        private const string ParameterSuffix = "()";

        /// <summary>
        /// Specifiers, longest name first, so that "Mb" wins over "M".
        /// </summary>
        [NotNull]
        private readonly string[] _customSpecifiers;

        /// <summary>
        /// Initializes a new instance of the <see cref="FormatParser"/> class.
        /// </summary>
        /// <param name="customSpecifiers">The custom specifiers that the parser recognizes.</param>
        public FormatParser([NotNull] IEnumerable<string> customSpecifiers)
        {
            Contract.Requires<ArgumentNullException>(customSpecifiers != null, nameof(customSpecifiers));

            _customSpecifiers = customSpecifiers.OrderByDescending(specifier => Name(specifier).Length).ToArray();
        }

        /// <summary>
        /// Parses a format string.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <returns>The sections of the format, each a sequence of format elements.</returns>
        /// <exception cref="FormatException">The format string is empty or not well formed.</exception>
        [NotNull]
        public IEnumerable<IEnumerable<FormatElement>> Parse([NotNull] string format)
        {
            Contract.Requires<ArgumentNullException>(format != null, nameof(format));

            if (format.Length == 0)
                throw MakeException(FormatFormatErrorCode.EmptyFormat, format);

            var sections = new List<IEnumerable<FormatElement>>();
            var elements = new List<FormatElement>();
            var literal = new StringBuilder();
            int i = 0;
            while (i < format.Length)
            {
                char c = format[i];
                if (c == ';')
                {
                    FlushLiteral(literal, elements);
                    sections.Add(elements);
                    elements = new List<FormatElement>();
                    i++;
                }
                else if (c == '\\')
                {
                    if (i + 1 >= format.Length)
                        throw MakeException(FormatFormatErrorCode.IncompleteCharacterEscape, format);
                    literal.Append(format[i + 1]);
                    i += 2;
                }
                else if (c == '\'' || c == '"')
                {
                    int end = format.IndexOf(c, i + 1);
                    if (end < 0)
                        throw MakeException(FormatFormatErrorCode.IncompleteLiteralString, format);
                    literal.Append(format, i + 1, end - i - 1);
                    i = end + 1;
                }
                else
                {
                    string specifier = _customSpecifiers.FirstOrDefault(s => string.CompareOrdinal(format, i, Name(s), 0, Name(s).Length) == 0);
                    if (specifier == null)
                    {
                        literal.Append(c);
                        i++;
                        continue;
                    }

                    FlushLiteral(literal, elements);
                    var element = new FormatElement(FormatElementType.CustomFormat) { CustomSpecifier = specifier };
                    i += Name(specifier).Length;
                    if (specifier.EndsWith(ParameterSuffix, StringComparison.Ordinal) && i < format.Length && format[i] == '(')
                    {
                        int end = format.IndexOf(')', i + 1);
                        if (end < 0)
                            throw MakeException(FormatFormatErrorCode.ParameterNotClosed, format);
                        element.Parameter = format.Substring(i + 1, end - i - 1);
                        i = end + 1;
                    }
                    elements.Add(element);
                }
            }

            FlushLiteral(literal, elements);
            sections.Add(elements);
            return sections;
        }

        [NotNull]
        private static string Name([NotNull] string specifier)
        {
            return specifier.EndsWith(ParameterSuffix, StringComparison.Ordinal)
                ? specifier.Substring(0, specifier.Length - ParameterSuffix.Length)
                : specifier;
        }

        private static void FlushLiteral([NotNull] StringBuilder literal, [NotNull] List<FormatElement> elements)
        {
            if (literal.Length == 0)
                return;
            elements.Add(new FormatElement(FormatElementType.Literal) { Literal = literal.ToString() });
            literal.Clear();
        }

        [NotNull]
        private static FormatException MakeException(FormatFormatErrorCode code, [NotNull] string format)
        {
            return new FormatException(string.Format(CultureInfo.CurrentCulture,
                "Format string error {0} in \"{1}\".", code, format));
        }
    }
}
