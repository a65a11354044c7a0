using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Text
{
    /// <summary>
    /// Expands macro references of the form <c>$(Name)</c> in strings, with the values of the macros defined.
    /// </summary>
    [ComVisible(false)]
    public class MacroExpander
    {
        private const string ReferenceStart = "$(";
        private const char ReferenceEnd = ')';

        [NotNull]
        private readonly Dictionary<string, string> _macros = new Dictionary<string, string>(StringComparer.Ordinal);

        /// <summary>
        /// Defines a macro, or gives an existing one a new value.
        /// </summary>
        /// <param name="name">The name of the macro.</param>
        /// <param name="value">The text that a reference to the macro expands to.</param>
        public void DefineMacro([NotNull] string name, [NotNull] string value)
        {
            TraceContracts.NotNull(name, "name");
            TraceContracts.NotNull(value, "value");

            _macros[name] = value;
        }

        /// <summary>
        /// Replaces each macro reference <c>$(Name)</c> in the input with the value of the macro.
        /// </summary>
        /// <param name="input">The string to expand.</param>
        /// <param name="errors">The errors found: references to macros not defined, and a reference without its closing
        /// parenthesis; empty if there were none. Such references are kept in the result as they are.</param>
        /// <returns>The expanded string.</returns>
        [NotNull]
        public string ExpandString([NotNull] string input, [NotNull] out IEnumerable<string> errors)
        {
            TraceContracts.NotNull(input, "input");

            var errorList = new List<string>();
            var result = new StringBuilder();
            int position = 0;
            while (position < input.Length)
            {
                int start = input.IndexOf(ReferenceStart, position, StringComparison.Ordinal);
                if (start < 0)
                {
                    result.Append(input, position, input.Length - position);
                    break;
                }
                result.Append(input, position, start - position);

                int end = input.IndexOf(ReferenceEnd, start + ReferenceStart.Length);
                if (end < 0)
                {
                    errorList.Add(String.Format(CultureInfo.CurrentCulture,
                        "The macro reference at position {0} has no closing parenthesis.", start));
                    result.Append(input, start, input.Length - start);
                    break;
                }

                string name = input.Substring(start + ReferenceStart.Length, end - start - ReferenceStart.Length);
                string value;
                if (_macros.TryGetValue(name, out value))
                    result.Append(value);
                else
                {
                    errorList.Add(String.Format(CultureInfo.CurrentCulture, "The macro \"{0}\" is not defined.", name));
                    result.Append(input, start, end + 1 - start);
                }
                position = end + 1;
            }

            errors = errorList;
            return result.ToString();
        }
    }
}
