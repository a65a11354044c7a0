using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text.Extensions;
using Contract = System.Diagnostics.Contracts.Contract;

namespace BriviNex.BaseLib.Parsing
{
    /// <summary>
    /// A parser for browse paths
    /// (the result is always an absolute path).
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Guid("3CD098C6-EB98-42B0-ABCD-E35335A740CD")]
    [Instances("BriviNex.BaseLibFactory.Parsing.BrowsePathParserInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_BrowsePathParser))]
    [ComVisible(true)]
    [Description("A parser for browse paths (the result is always an absolute path).")]
    [BriviNex.BaseLib.Annotations.Designable]
    [Instances(typeof(BrowsePathParser))]
    public class BrowsePathParser : _BrowsePathParser
    {
        #region Constants

        /// <summary>
        /// Default value of the <see cref="BasePath"/> property.
        /// </summary>
        public const BrowsePath DefaultBasePath = null;

        /// <summary>
        /// Default value of the <see cref="MaximumParentDepth"/> property.
        /// </summary>
        public const int DefaultMaximumParentDepth = Int32.MaxValue;

        /// <summary>
        /// Escape character.
        /// </summary>
        public const char EscapeCharacter = '&';

        /// <summary>
        /// Reference character.
        /// </summary>
        public const char ReferenceCharacter = '.';

        /// <summary>
        /// Separator character.
        /// </summary>
        public const char SeparatorCharacter = '/';

        #endregion

        #region Fields

        /// <summary>
        /// Field backing the <see cref="BasePath"/> property.
        /// </summary>
        [CanBeNull]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BrowsePath _basePath;

        /// <summary>
        /// Field backing the <see cref="MaximumParentDepth"/> property.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _maximumParentDepth;

        #endregion

        #region Creation and Destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowsePathParser"/> class.
        /// </summary>
        public BrowsePathParser()
            : this(DefaultBasePath, DefaultMaximumParentDepth)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowsePathParser"/> class.
        /// </summary>
        /// <param name="basePath">The base path for relative input paths. <c>null</c> if none given.</param>
        public BrowsePathParser([CanBeNull] BrowsePath basePath)
            : this(basePath, DefaultMaximumParentDepth)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowsePathParser"/> class.
        /// </summary>
        /// <param name="basePath">The base path for relative input paths. <c>null</c> if none given.</param>
        /// <param name="maximumParentDepth">How many levels above the base path can be referenced.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public BrowsePathParser([CanBeNull] BrowsePath basePath, int maximumParentDepth)
        {
            // A negative depth would push the floor above the list length and make every ".."
            // fail; the property setter applies the same check.
            Contract.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0, "maximumParentDepth");
            this.BasePath = basePath;
            this.MaximumParentDepth = maximumParentDepth;
        }

        #endregion

        #region Static Properties

        /// <summary>
        /// Gets an instance for standard parsing (no base path, no limitation on depth).
        /// </summary>
        [NotNull]
        public static BrowsePathParser Standard
        {
            // A new instance is built on every read, so changing its settings never affects other
            // users of Standard.
            get { return new BrowsePathParser(); }
        }

        #endregion

        #region Operators

        /// <summary>
        /// Compares two browse path parser objects for equality.
        /// </summary>
        /// <param name="left">The first object, or <c>null</c>.</param>
        /// <param name="right">The second object, or <c>null</c>.</param>
        /// <returns>
        /// Returns true if the objects are equal.
        /// </returns>
        [Pure]
        [System.Diagnostics.Contracts.Pure]
        public static bool operator ==([CanBeNull] BrowsePathParser left, [CanBeNull] BrowsePathParser right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Compares two browse path parser objects for inequality.
        /// </summary>
        /// <param name="left">The first object, or <c>null</c>.</param>
        /// <param name="right">The second object, or <c>null</c>.</param>
        /// <returns>
        /// Returns true if the objects are not equal.
        /// </returns>
        [Pure]
        [System.Diagnostics.Contracts.Pure]
        public static bool operator !=([CanBeNull] BrowsePathParser left, [CanBeNull] BrowsePathParser right)
        {
            return !Equals(left, right);
        }

        #endregion

        /// <summary>
        /// Throws a <see cref="FormatException"/> if the <c>formatError</c> argument is not <c>null</c>.
        /// </summary>
        /// <param name="formatError">The formatError.</param>
        /// <param name="s">The string to be parsed.</param>
        [Pure]
        [System.Diagnostics.Contracts.Pure]
        internal static void CheckFormatError([CanBeNull] IStringParsingError formatError, [NotNull] string s)
        {
            if (formatError != null)
                throw MakeFormatException(formatError, s);
        }

        /// <summary>
        /// Formats error message.
        /// </summary>
        /// <returns>The formatted error message.</returns>
        [Pure]
        [System.Diagnostics.Contracts.Pure]
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [NotNull]
        protected internal static string FormatErrorMessage([NotNull] IStringParsingError parsingError, [NotNull] string s)
        {
            Contract.Requires<ArgumentNullException>(parsingError != null, "parsingError");
            Contract.Requires<ArgumentNullException>(s != null, "s");

            // The message uses the current culture and includes the whole input string and the
            // symbolic code, so the input shows up anywhere the message is logged.
            return String.Format(CultureInfo.CurrentCulture,
                "Browse path format error: {0}\nThe string to be parsed: \"{1}\".\nSymbolic code: {2}.",
                parsingError.Message,
                s,
                parsingError.Code);
        }

        /// <summary>
        /// Turns the specified format error to a format exception.
        /// </summary>
        /// <param name="formatError">The format error.</param>
        /// <param name="s">The string to be parsed.</param>
        /// <returns>The format exception.</returns>
        [Pure]
        [System.Diagnostics.Contracts.Pure]
        [NotNull]
        internal static FormatException MakeFormatException([NotNull] IStringParsingError formatError, [NotNull] string s)
        {
            return new BrowsePathFormatException(FormatErrorMessage(formatError, s), formatError);
        }

        /// <summary>
        /// Distills the information in the currently accumulated browse name or reference character
        /// into a browse name.
        /// </summary>
        /// <param name="browseNameBuilder">The string builder containing the browse name, if any.</param>
        /// <param name="referenceBuilder">The string builder containing the reference character, if any.</param>
        /// <param name="minimumLength">The under-limit of the browse name list. Going lower raises error on parent reference.</param>
        /// <param name="browseNames">The output list of browse names.</param>
        /// <returns><c>null</c> if successful, format error if not.</returns>
        [Pure]
        [System.Diagnostics.Contracts.Pure]
        [CanBeNull]
        private static IStringParsingError ProcessElement([NotNull] StringBuilder browseNameBuilder,
            [NotNull] StringBuilder referenceBuilder, int minimumLength, [NotNull] IList<string> browseNames)
        {
            // A pending name is stored whole, even if it contains '.' or '/' brought in by
            // escapes, because the loop refuses to mix a name and reference characters in one
            // element.
            if (browseNameBuilder.Length != 0)
            {
                string browseName = browseNameBuilder.ToString();
                browseNames.Add(browseName);
                browseNameBuilder.Remove();
                return null;
            }

            var reference = referenceBuilder.ToString();

            // A lone "." is dropped and leaves the list as it was, so "a/./b" gives the same names
            // as "a/b".
            if (reference == ".")
            {
                // Just a reference to itself: do nothing.
                referenceBuilder.Remove();
                return null;
            }
            
            // ".." drops the last name, but only while the list is longer than the floor; at the
            // floor it yields ReferenceTooDeep and leaves the list unchanged.
            if (reference == "..")
            {
                // One level up. Check the minimum length first.
                if (browseNames.Count <= minimumLength)
                    return BrowsePathParserUtilities.CreateError(BrowsePathFormatErrorCode.ReferenceTooDeep);

                // Remove the last browse name element.
                browseNames.RemoveAt(browseNames.Count - 1);
                // Remove the reference character.
                referenceBuilder.Remove();
                return null;
            }

            // Three or more dots, such as "...", reach this point and are rejected as an unknown
            // reference rather than read as a name.
            return BrowsePathParserUtilities.CreateError(BrowsePathFormatErrorCode.UnknownReference);
        }

        /// <summary>
        /// The base path for relative input paths.
        /// <c>null</c> if none given.
        /// </summary>
        [DefaultValue((object)DefaultBasePath)]
        [ValidValues(typeof(BrowsePath))]
        [ValidValues("BriviNex.BaseLibFactory.Browsing.BrowsePathInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [PropertyBehavior(settable: true)]
        [Description("The base path for relative input paths. null if none given.")]
        [CanBeNull]
        public BrowsePath BasePath
        {
            get { return _basePath; }
            set { _basePath = value; }
        }

        /// <summary>
        /// How many levels above the base path can be referenced.
        /// </summary>
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(1000)]
        [ValidValue(Int32.MaxValue)]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [DefaultValue(DefaultMaximumParentDepth)]
        [PropertyBehavior(settable: true)]
        [Description("How many levels above the base path can be referenced.")]
        public int MaximumParentDepth
        {
            get { return _maximumParentDepth; }
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0, "value");
                _maximumParentDepth = value;
            }
        }

        #region Object Overrides

        /// <summary>
        /// Compares the instance against <paramref name="obj"/> for equality.
        /// </summary>
        /// <param name="obj">The object to compare with.</param>
        /// <returns>
        /// <c>true</c> if the instance and <paramref name="obj"/> are of the same type and represent the same value;
        /// otherwise, <c>false</c>.
        /// </returns>
        [Pure]
        [System.Diagnostics.Contracts.Pure]
        public override bool Equals(object obj)
        {
            if (Object.ReferenceEquals(null, obj)) return false;
            if (Object.ReferenceEquals(this, obj)) return true;
            // An exact type match is required, so a derived parser never equals a base-class one
            // even with the same settings.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((BrowsePathParser) obj);
        }
        
        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        [Pure]
        [System.Diagnostics.Contracts.Pure]
        public override int GetHashCode()
        {
            // When BasePath is null the depth is left out and the hash is 0. Equal parsers still
            // get equal hashes because equality compares both fields.
            int result = (BasePath == null) ? 0 : BasePath.GetHashCode() ^ MaximumParentDepth.GetHashCode();
            return result;
        }

        #endregion

        /// <summary>
        /// Parses the relative-absolute information in the browse path string provided by the value parameter.
        /// </summary>
        /// <param name="value">The string representing a browse path.</param>
        /// <returns>
        /// <c>true</c> if the path in <paramref name="value"/> starts at the root (absolute paths);
        /// <c>false</c> if it is a relative path that must be subsequently relativized against a base path.
        /// </returns>
        [Pure]
        [System.Diagnostics.Contracts.Pure]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool IsAbsolute([NotNull] string value)
        {
            Contract.Requires<ArgumentNullException>(value != null, "value");

            // Only '/' marks an absolute path; a leading escape or reference character does not.
            return !String.IsNullOrEmpty(value) && value[0] == '/';
        }

        /// <summary>
        /// Parses the <c>value</c> and returns the corresponding <see cref="BrowsePath"/> instance.
        /// </summary>
        /// <param name="value">The string to be parsed.</param>
        /// <returns>The instance.</returns>
        [NotNull]
        [Pure]
        [System.Diagnostics.Contracts.Pure]
        public BrowsePath Parse([NotNull] string value)
        {
            Contract.Requires<ArgumentNullException>(value != null, "value");

            BrowsePath result;
            CheckFormatError(TryParse(value, out result), value);
            return result;
        }

        /// <summary>
        /// Parses the string in <paramref name="value"/> as a relative path.
        /// </summary>
        /// <param name="value">The string to be parsed.</param>
        /// <returns>Parsed browse path, as a list of browse names.</returns>
        [NotNull]
        public StringCollection ParseRelative([NotNull] string value)
        {
            Contract.Requires<ArgumentNullException>(value != null, "value");

            var browseNames = new StringCollection();
            CheckFormatError(TryParseRelative(value, browseNames), value);
            return browseNames;
        }

        /// <summary>
        /// Tries to parse the <c>value</c>.
        /// </summary>
        /// <param name="value">The string to be parsed.</param>
        /// <param name="browsePath">When the method returns, contains the resulting browse path or <c>null</c>.</param>
        /// <returns>
        /// <c>null</c> if successful, format error if unsuccessful.
        /// </returns>
        [CanBeNull]
        [Pure]
        [System.Diagnostics.Contracts.Pure]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public IStringParsingError TryParse([NotNull] string value, [CanBeNull] out BrowsePath browsePath)
        {
            Contract.Requires<ArgumentNullException>(value != null, "value");

            // Set before any early return so callers always see null on failure.
            browsePath = null;

            // Determine if it is an absolute path.
            bool isAbsolute = this.IsAbsolute(value);

            // Check for the base path error.
            if (this.BasePath == null && !isAbsolute)
                return BrowsePathParserUtilities.CreateError(BrowsePathFormatErrorCode.RelativeWithNoBase);

            // If it is an absolute path, skip the first character.
            if (isAbsolute)
                value = value.Substring(1);

            // Build the browse names.
            StringCollection browseNames =
                (this.BasePath == null || isAbsolute)
                    ? new StringCollection()
                    : new StringCollection(this.BasePath.BrowseNames);

            IStringParsingError result = TryParseRelative(value, browseNames);
            if (result != null)
                return result;

            // Everything looks fine.
            browsePath = new BrowsePath(browseNames);
            return null;
        }

        /// <summary>
        /// Parses the string in <paramref name="value"/> as a relative path.
        /// </summary>
        /// <param name="value">The string to be parsed.</param>
        /// <param name="browseNames">Collection to which the list of browse names is written.</param>
        /// <returns><c>null</c> if successful, format error if not.</returns>
        [Pure]
        [System.Diagnostics.Contracts.Pure]
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public IStringParsingError TryParseRelative([NotNull] string value, [NotNull] StringCollection browseNames)
        {
            Contract.Requires<ArgumentNullException>(value != null, "value");
            Contract.Requires<ArgumentNullException>(browseNames != null, "browseNames");

            // Calculate the lower boundary for the browse name list.
            int minimumLength = Math.Max(browseNames.Count - this.MaximumParentDepth, 0);

            var browseNameBuilder = new StringBuilder();
            var referenceBuilder = new StringBuilder();

            for (int i = 0; i < value.Length; i++)
            {
                // The escape character makes the next character, including '&', '.' or '/', part
                // of the browse name, so "a&/b" is the single name "a/b" and "&.." is the name
                // "..".
                if (value[i] == EscapeCharacter)
                {
                    // If there was a reference character before the escape character, it is an error.
                    if (referenceBuilder.Length != 0)
                        return BrowsePathParserUtilities.CreateError(BrowsePathFormatErrorCode.InvalidReference);

                    // Skip it.
                    i++;
                    // A trailing escape with nothing after it is an error rather than being
                    // dropped without notice.
                    if (i >= value.Length)
                        return BrowsePathParserUtilities.CreateError(BrowsePathFormatErrorCode.BadlyFormedEscape);
                    
                    // Copy the next character regardless of what it might be.
                    browseNameBuilder.Append(value[i]);
                }
                else if (value[i] == ReferenceCharacter)
                {
                    // There was a normal character before the reference character: it is an error.
                    if (browseNameBuilder.Length != 0)
                        return BrowsePathParserUtilities.CreateError(BrowsePathFormatErrorCode.InvalidBrowseName);
                    referenceBuilder.Append(value[i]);
                }
                else if (value[i] == SeparatorCharacter)
                {
                    // There should be something in the accumulator.
                    if (browseNameBuilder.Length == 0 && referenceBuilder.Length == 0)
                        return BrowsePathParserUtilities.CreateError(BrowsePathFormatErrorCode.EmptyElement);

                    // On error the list may already hold names added earlier in this call, so
                    // callers should not reuse it after a failure.
                    IStringParsingError formatError = ProcessElement(browseNameBuilder, referenceBuilder, minimumLength, browseNames);
                    if (formatError != null)
                        return formatError;
                }
                else
                {
                    // Any other character.
                    if (referenceBuilder.Length != 0)
                        return BrowsePathParserUtilities.CreateError(BrowsePathFormatErrorCode.InvalidReference);
                    browseNameBuilder.Append(value[i]);
                }
            }

            // If there is anything in the accumulator, process it.
            if (browseNameBuilder.Length != 0 || referenceBuilder.Length != 0)
            {
                IStringParsingError formatError = ProcessElement(browseNameBuilder, referenceBuilder, minimumLength, browseNames);
                if (formatError != null)
                    return formatError;
            }

            return null;
        }

        #region Implementation of _BrowsePathParser

        string _BrowsePathParser.DisplayString
        {
            get { return this.ToString(); }
        }

        bool _BrowsePathParser.IsAbsolute(string value)
        {
            // COM callers may pass null, which these members treat as an empty string so the
            // non-null contracts hold.
            return IsAbsolute(value ?? "");
        }

        BrowsePath _BrowsePathParser.Parse(string value)
        {
            return Parse(value ?? "");
        }

        StringCollection _BrowsePathParser.ParseRelative(string value)
        {
            return ParseRelative(value ?? "");
        }

        StringParsingError _BrowsePathParser.TryParse(string value, out object browsePath)
        {
            browsePath = null;
            BrowsePath typedResult;
            var result = TryParse(value ?? "", out typedResult);
            if (result != null)
                return (StringParsingError) result;
            browsePath = typedResult;
            return null;
        }

        StringParsingError _BrowsePathParser.TryParseRelative(string value, object stringCollection)
        {
            // The COM caller's object must be a StringCollection or the cast below throws; names
            // are appended to it in place.
            Contract.Requires<ArgumentNullException>(stringCollection != null, "stringCollection");
            return (StringParsingError)TryParseRelative(value ?? "", (StringCollection) stringCollection);
        }

        Type _BrowsePathParser.GetType()
        {
            return GetType();
        }

        #endregion
        
        /// <summary>
        /// Compares the instance against <paramref name="other"/> for equality.
        /// </summary>
        /// <param name="other">The object to compare with.</param>
        /// <returns>
        /// <c>true</c> if the instance value represents the same value as <paramref name="other"/>;
        /// otherwise, <c>false</c>.
        /// </returns>
        [Pure]
        [System.Diagnostics.Contracts.Pure]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] BrowsePathParser other)
        {
            Contract.Requires<ArgumentNullException>(other != null, "other");
            // BasePath is compared with ==, so whether two distinct but equal-valued base paths
            // match depends on the operator BrowsePath defines.
            return ReferenceEquals(this, other) ||
                this.BasePath == other.BasePath && this.MaximumParentDepth == other.MaximumParentDepth;
        }
    }
}
