#define CODE_ANALYSIS
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Formatting
{
    /// <summary>
    /// Common formatter, provides common support such as custom formats and standard formats.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + ThisAssembly.PublicKeyToken)]
#pragma warning disable 0618
    public class CommonFormatter<TArg> : ICustomFormatter
#pragma warning restore 0618
    {
        /// <summary>
        /// Keys are specifier names the parser recognizes; each function gets the argument, the
        /// element's parameter and the provider.
        /// </summary>
        [NotNull]
        private readonly Dictionary<string, Func<TArg, string, IFormatProvider, string>> _customSpecifierDictionary =
            new Dictionary<string, Func<TArg, string, IFormatProvider, string>>();

        /// <summary>
        /// This is null whenever a specifier has been added since the last parse, and is rebuilt
        /// lazily by the FormatParser property.
        /// </summary>
        [CanBeNull]
        private FormatParser _formatParser;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _defaultFormat = "";

        /// <summary>
        /// Parsed sections are kept by the final format string after any standard-format
        /// substitution, and are cleared when specifiers change because parsing depends on them.
        /// </summary>
        [NotNull]
        private readonly Dictionary<string, IEnumerable<IEnumerable<FormatElement>>> _parseFormatCache =
            new Dictionary<string, IEnumerable<IEnumerable<FormatElement>>>();

        /// <summary>
        /// A standard format maps one whole format string to a replacement that is computed for
        /// each provider.
        /// </summary>
        [NotNull]
        private readonly Dictionary<string, Func<IFormatProvider, string>> _standardFormatDictionary =
            new Dictionary<string, Func<IFormatProvider, string>>();

        /// <summary>
        /// Gets or sets the default format string, used when <see cref="Format" /> is called with an empty format.
        /// </summary>
        /// <value>The default format string.</value>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string DefaultFormat
        {
            get { return _defaultFormat; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, nameof(value));

                _defaultFormat = value;
            }
        }

        /// <summary>
        /// Defines a custom format specifier.
        /// </summary>
        /// <param name="formatSpecifier">The format specifier (without the leading '%'; of arbitrary length).</param>
        /// <param name="formattingFunction">The function that returns the string resulting from the formatter.</param>
        public void DefineCustomSpecifier([NotNull] string formatSpecifier,
            [NotNull] Func<TArg, IFormatProvider, string> formattingFunction)
        {
            Contract.Requires<ArgumentNullException>(formatSpecifier != null, nameof(formatSpecifier));
            Contract.Requires<ArgumentNullException>(formattingFunction != null, nameof(formattingFunction));

            DefineCustomSpecifier<TArg>(formatSpecifier, formattingFunction);
        }

        /// <summary>
        /// Defines a custom format specifier.
        /// </summary>
        /// <param name="formatSpecifier">The format specifier (without the leading '%'; of arbitrary length).</param>
        /// <param name="formattingFunction">The function that returns the string resulting from the formatter.</param>
        public void DefineCustomSpecifier<TDerived>([NotNull] string formatSpecifier,
            [NotNull] Func<TDerived, IFormatProvider, string> formattingFunction)
            where TDerived : TArg
        {
            Contract.Requires<ArgumentNullException>(formatSpecifier != null, nameof(formatSpecifier));
            Contract.Requires<ArgumentNullException>(formattingFunction != null, nameof(formattingFunction));

            _customSpecifierDictionary.AddNew(formatSpecifier,
                (arg, parameter, formatProvider) => formattingFunction((TDerived)(object)arg, formatProvider));
            // The parser and cache are dropped because existing parses were made without the new
            // specifier.
            _formatParser = null;
            _parseFormatCache.Clear();
        }

        /// <summary>
        /// Defines a custom format specifier with parameter.
        /// </summary>
        /// <param name="formatSpecifier">The format specifier (without the leading '%'; of arbitrary length).</param>
        /// <param name="formattingFunction">The function that returns the string resulting from the formatter.</param>
        public void DefineCustomSpecifier([NotNull] string formatSpecifier,
            [NotNull] Func<TArg, string, IFormatProvider, string> formattingFunction)
        {
            Contract.Requires<ArgumentNullException>(formatSpecifier != null, nameof(formatSpecifier));
            Contract.Requires<ArgumentNullException>(formattingFunction != null, nameof(formattingFunction));

            DefineCustomSpecifier<TArg>(formatSpecifier, formattingFunction);
        }

        /// <summary>
        /// Defines a custom format specifier.
        /// </summary>
        /// <param name="formatSpecifier">The format specifier (without the leading '%'; of arbitrary length).</param>
        /// <param name="formattingFunction">The function that returns the string resulting from the formatter.</param>
        public void DefineCustomSpecifier<TDerived>([NotNull] string formatSpecifier,
            [NotNull] Func<TDerived, string, IFormatProvider, string> formattingFunction)
// ReSharper disable once RedundantNameQualifier
            where TDerived : TArg
        {
            Contract.Requires<ArgumentNullException>(formatSpecifier != null, nameof(formatSpecifier));
            Contract.Requires<ArgumentNullException>(formattingFunction != null, nameof(formattingFunction));

            _customSpecifierDictionary.AddNew(formatSpecifier,
                (arg, parameter, formatProvider) => formattingFunction((TDerived)(object)arg, parameter, formatProvider));
            _formatParser = null;
            _parseFormatCache.Clear();
        }

        /// <summary>
        /// Defines a standard specifier.
        /// </summary>
        /// <param name="formatString">The format string that will be replaced with the custom format.</param>
        /// <param name="customFormatFunction">
        /// The custom format function; may depend on <paramref name="formatProvider"/>, so that it may be
        /// regenerated on each <see cref="Format" /> call.
        /// </param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public void DefineStandardFormat([NotNull] string formatString, [NotNull] Func<IFormatProvider, string> customFormatFunction)
        {
            Contract.Requires<ArgumentNullException>(formatString != null, nameof(formatString));
            Contract.Requires<ArgumentNullException>(customFormatFunction != null, nameof(customFormatFunction));

            DefineStandardFormat(formatString, customFormatFunction, false);
        }

        /// <summary>
        /// Defines a standard specifier.
        /// </summary>
        /// <param name="formatString">The format string that will be replaced with the custom format.</param>
        /// <param name="customFormatFunction">
        /// The custom format function; may depend on <paramref name="formatProvider"/>, so that it may be
        /// regenerated on each <see cref="Format" /> call.
        /// </param>
        /// <param name="override">
        /// If <b>true</b>, <paramref name="formatString"/> in the dictionary is overridden,
        /// if <b>false</b>, an exception is thrown if <paramref name="formatString"/> already exists in the dictionary.
        /// </param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public void DefineStandardFormat([NotNull] string formatString,
            [NotNull] Func<IFormatProvider, string> customFormatFunction, bool @override)
        {
            Contract.Requires<ArgumentNullException>(formatString != null, nameof(formatString));
            Contract.Requires<ArgumentNullException>(customFormatFunction != null, nameof(customFormatFunction));

            // Standard formats do not touch the parse cache, since the cache is keyed by the
            // substituted string.
            if (@override)
                _standardFormatDictionary.ReplaceExisting(formatString, customFormatFunction);
            else
                _standardFormatDictionary.AddNew(formatString, customFormatFunction);
        }

        /// <summary>
        /// Defines a standard specifier simply giving a constant format string.
        /// </summary>
        /// <param name="formatString">The format string that will be replaced with the custom format.</param>
        /// <param name="customFormat">The custom format.</param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public void DefineStandardFormat([NotNull] string formatString, [NotNull] string customFormat)
        {
            Contract.Requires<ArgumentNullException>(formatString != null, nameof(formatString));
            Contract.Requires<ArgumentNullException>(customFormat != null, nameof(customFormat));

            DefineStandardFormat(formatString, customFormat, false);
        }

        /// <summary>
        /// Defines a standard specifier simply giving a constant format string.
        /// </summary>
        /// <param name="formatString">The format string that will be replaced with the custom format.</param>
        /// <param name="customFormat">The custom format.</param>
        /// <param name="override">
        /// If <b>true</b>, <paramref name="formatString"/> in the dictionary is overridden,
        /// if <b>false</b>, an exception is thrown if <paramref name="formatString"/> already exists in the dictionary.
        /// </param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public void DefineStandardFormat([NotNull] string formatString, [NotNull] string customFormat, bool @override)
        {
            Contract.Requires<ArgumentNullException>(formatString != null, nameof(formatString));
            Contract.Requires<ArgumentNullException>(customFormat != null, nameof(customFormat));

            // The constant is captured in a closure, so it ignores the provider.
            DefineStandardFormat(formatString, formatProvider => customFormat, @override);
        }

        /// <summary>
        /// Returns a formatted string according to the format string and the format provider given.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="arg">The object to format.</param>
        /// <param name="formatProvider">The format provider.</param>
        /// <returns>The formatted string.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1719:ParameterNamesShouldNotMatchMemberNames", MessageId = "0#")]
        public virtual string Format([CanBeNull] string format, [NotNull] TArg arg, [CanBeNull] IFormatProvider formatProvider)
        {
            Contract.Requires<ArgumentNullException>(arg != null, nameof(arg));

            // Null or empty falls back to DefaultFormat, and only an empty default makes this
            // throw.
            if (String.IsNullOrEmpty(format))
                format = DefaultFormat;
            if (String.IsNullOrEmpty(format))
                throw new ArgumentException(Resource1.CommonFormatter_Format_No_Format_No_Default, nameof(format));

            var formatsEnumeration = ParseFormat(format, formatProvider);
            var formatsArray = formatsEnumeration.ToArray();
            var count = formatsArray.Length;
            // A single section skips SelectSection; for example, three sections let a subclass
            // return 0, 1 or 2, while the base class always picks 0.
            var arrayIndex = count == 1 ? 0 : SelectSection(count, arg);
            var elements = formatsArray[arrayIndex];

            var result = Format(elements, arg, formatProvider);
            return result;
        }

#pragma warning disable 0618
        [NotNull]
        string ICustomFormatter.Format([CanBeNull] string format, [NotNull] object arg, [CanBeNull] IFormatProvider formatProvider)
        {
            // The cast throws InvalidCastException for an argument of another type, and a null
            // argument then fails the contract check in Format.
            return Format(format, (TArg)arg, formatProvider);
        }
#pragma warning restore 0618

        [NotNull]
        protected FormatParser FormatParser
        {
            get
            {
                if (_formatParser == null)
                    _formatParser = new FormatParser(_customSpecifierDictionary.Keys);

                return _formatParser;
            }
        }

        protected virtual int SelectSection(int count, [NotNull] TArg arg)
        {
            // Overrides must return an index in the range 0 to count-1, or the array access in
            // Format throws.
            Contract.Requires<ArgumentOutOfRangeException>(count >= 1);
            Contract.Requires<ArgumentNullException>(arg != null, nameof(arg));

            const int defaultSectionIndex = 0;
            return defaultSectionIndex;
        }

        [NotNull]
        private string Format([NotNull] IEnumerable<FormatElement> elements, [CanBeNull] TArg arg, [CanBeNull] IFormatProvider formatProvider)
        {
            var sb = new StringBuilder();
            foreach (var element in elements)
            {
                switch (element.ElementType)
                {
                    case FormatElementType.Literal:
                        sb.Append(element.Literal);
                        break;
                    case FormatElementType.CustomFormat:
                        var customSpecifier = element.CustomSpecifier;
                        // The indexer throws KeyNotFoundException if a parsed specifier is not
                        // registered, which the cache clearing on every definition is meant to
                        // prevent.
                        var customSpecifierFunction = _customSpecifierDictionary[customSpecifier];
                        var text = customSpecifierFunction(arg, element.Parameter, formatProvider);
                        // A null result from a formatting function adds nothing to the output.
                        if (text != null)
                            sb.Append(text);
                        break;
                }
            }

            return sb.ToString();
        }

        [NotNull]
        private IEnumerable<IEnumerable<FormatElement>> ParseFormat([NotNull] string format, [CanBeNull] IFormatProvider formatProvider)
        {
            Func<IFormatProvider, string> customFormatFunction;
            // The substitution is looked up by exact string match and is done once, so a
            // substituted string is not looked up again as a standard name.
            if (_standardFormatDictionary.TryGetValue(format, out customFormatFunction))
                format = customFormatFunction(formatProvider);

            IEnumerable<IEnumerable<FormatElement>> formatSections;
            // The cache is neither locked nor bounded, so it grows with each distinct format
            // string.
            if (!_parseFormatCache.TryGetValue(format, out formatSections))
            {
                formatSections = FormatParser.Parse(format);
                _parseFormatCache.AddNew(format, formatSections);
            }
            return formatSections;
        }
    }
}
