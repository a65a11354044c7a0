#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Parsing;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Text.Extensions;
using BriviNex.BaseLib.Utilities;

using Annotations = BriviNex.BaseLib.Annotations;
using Contract = System.Diagnostics.Contracts.Contract;
using ContractPure = System.Diagnostics.Contracts.PureAttribute;
using ContractRuntimeIgnored = System.Diagnostics.Contracts.ContractRuntimeIgnoredAttribute;

#endregion


namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// A sequence of strings (browse names) that denotes a path in a tree.
    /// </summary>
    /// <remarks>
    /// A browse path is a sequence of browse names that describe a path to a node
    /// in a tree structure, such as an address space of an OPC server.
    /// <para/>
    /// In the string form, browse names are separated by slashes, for example "/temp/motor1/speed". The string form
    /// obtained from <see cref="PathString"/> or <see cref="object.ToString"/> is always absolute.
    /// Double-dots are used in relative paths to refer to parent folders.
    /// <para/>
    /// Browse names cannot be empty strings. When converted to a string, each browse name is
    /// <see cref="EscapeBrowseName">escaped</see>.
    /// </remarks>
    [Serializable]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_BrowsePath))]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [Guid("2CFFB6AC-BA6B-4698-AF2F-42DEE677A233")]
    [TypeConverter(typeof(BrowsePathConverter))]
    [Description("A sequence of strings (browse names) that denotes a path in a tree.")]
    [Instances(typeof(BrowsePath))]
    [Testing.Instances("BriviNex.BaseLibFactory.Browsing.BrowsePathInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Annotations.Designable]
    public partial class BrowsePath : _BrowsePath
    {
        #region Public Constants

        /// <summary>
        /// Default string representation of the path of a root path (no names).
        /// </summary>
        public const string DefaultPathString = "/";

        #endregion
        #region Public Constructors

        /// <summary>
        /// CTOR
        /// </summary>
        public BrowsePath()
            : this(Enumerable.Empty<string>())
        {
        }

        /// <summary>
        ///     <para>CTOR</para>
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public BrowsePath([NotNull] BrowsePath browsePath)
            : this()
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(browsePath != null);

            // Code
            _browseNames.AddRange(browsePath.BrowseNames);
        }

        /// <summary>
        ///     <para>CTOR</para>
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public BrowsePath([NotNull] IEnumerable<string> browseNames)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(browseNames != null);
            // The null test inside this condition lets the contract evaluate without a second
            // exception when the null check above is not enforced. Every name must be non-empty.
            Contract.Requires<ArgumentException>((browseNames == null) || Contract.ForAll(browseNames, IsValidBrowseName), "Invalid browse name.");

            // Code
            _browseNames = new StringCollection();
            // The names are copied into a new collection, so later changes to the source sequence
            // do not affect this path.
            foreach (string browseName in browseNames)
                _browseNames.Add(browseName);
        }

        /// <summary>
        ///     <para>CTOR</para>
        /// </summary>
        /// <param name="basePath">The path to which the browse name is appended.</param>
        /// <param name="browseName">The (unescaped) browse name to append.</param>
        public BrowsePath([NotNull] BrowsePath basePath, [NotNull] string browseName)
            : this(basePath)
        {
            // Contracts
            Contract.Requires<ArgumentException>(IsValidBrowseName(browseName), Resource1.BrowsePath_AppendBrowseName_InvalidBrowseName);

            // Code
            _browseNames.Add(browseName);
        }

        /// <summary>
        ///     <para>CTOR</para>
        /// </summary>
        /// <param name="value">The string form of the path; a relative path is taken relative to the root.</param>
        public BrowsePath([NotNull] string value)
            : this(Parse(Root, value))
        {
        }

        #endregion
        #region Public Static Properties

        /// <summary>
        /// Root path.
        /// </summary>
        [NotNull]
        public static BrowsePath Root
        {
            [Pure]
            [ContractPure]
            get
            {
                // A new empty instance is returned on every access, so changing the result never
                // changes what Root returns later.
                return new BrowsePath();
            }
        }


        #endregion
        #region Public Static Operators

        /// <summary>
        /// Creates a new <see cref="BrowsePath"/> by adding a name to another path.
        /// </summary>
        /// <returns>
        /// A new instance of the <see cref="BrowsePath"/> type, with the specified name appended.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The specified name is not altered and must not be null or empty.
        /// </para>
        /// </remarks>
        /// <example>
        /// <code lang="C#">
        /// BrowsePath path1 = "temp1";
        /// BrowsePath path2 = path1 + "temp2"; // /temp1/temp2
        /// BrowsePath path3 = path2 + "motor1"; // /temp1/temp2/motor1
        /// </code>
        /// </example>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static BrowsePath operator +([NotNull] BrowsePath browsePath, [NotNull] string name)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(browsePath != null);
            Contract.Requires<ArgumentException>(IsValidBrowseName(name), "Attempt to add an invalid browse name.");

            // Code
            BrowsePath result = browsePath.Clone();
            // The name is appended to a clone, so the operator leaves its left operand unchanged.
            result.AppendBrowseName(name);
            return (result);
        }

        /// <summary>
        /// Determines whether the specified browse paths are equal.
        /// </summary>
        /// <returns>
        /// true if <paramref name="left"/> and <paramref name="right"/> represent the same path, or are both null;
        /// otherwise, false.
        /// </returns>
        /// <remarks>
        /// Browse paths are compared element by element.
        /// </remarks>
        [Pure]
        [ContractPure]
        public static bool operator ==([CanBeNull] BrowsePath left, [CanBeNull] BrowsePath right)
        {
            // Code
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified browse paths are not equal.
        /// </summary>
        /// <returns>
        /// false if <paramref name="left"/> and <paramref name="right"/> represent the same path, or are both null;
        /// otherwise, true.
        /// </returns>
        /// <remarks>
        /// Browse paths are compared element by element.
        /// </remarks>
        [Pure]
        [ContractPure]
        public static bool operator !=([CanBeNull] BrowsePath left, [CanBeNull] BrowsePath right)
        {
            // Code
            return !Equals(left, right);
        }

        /// <summary>
        /// Creates a new <see cref="BrowsePath"/> by adding a name to another path.
        /// </summary>
        /// <returns>
        /// A new instance of the <see cref="BrowsePath"/> type, with the specified name appended.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The specified name is not altered and must not be null or empty.
        /// </para>
        /// </remarks>
        /// <example>
        /// <code lang="C#">
        /// BrowsePath path1 = "temp1";
        /// BrowsePath path2 = BrowsePath.Add(path1, "temp2"); // /temp1/temp2
        /// BrowsePath path3 = BrowsePath.Add(path2, "motor1"); // /temp1/temp2/motor1
        /// </code>
        /// </example>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static BrowsePath Add([NotNull] BrowsePath browsePath, [NotNull] string name)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(browsePath != null);
            Contract.Requires<ArgumentException>(IsValidBrowseName(name), "Attempt to add an invalid browse name.");

            // Code
            BrowsePath result = browsePath + name;
            // This delegates to the + operator, so both always behave the same way.
            return (result);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="BrowsePath"/> type and initializes it by parsing
        /// a given string representation of a browse path.
        /// </summary>
        /// <returns>
        /// A new instance of the <see cref="BrowsePath"/> type.
        /// </returns>
        [CanBeNull]
        [Pure]
        [ContractPure]
        public static implicit operator BrowsePath([CanBeNull] string value)
        {
            // Code
            return FromString(value);
        }

        #endregion
        #region Public Static Methods

        /// <summary>
        /// Escapes a specified browse name, so that it can be inserted into an absolute or relative browse path, or form
        /// a valid path by itself.
        /// </summary>
        /// <param name="browseName">
        /// The unescaped string that represents a single browse name.
        /// </param>
        /// <returns>
        /// An escaped string that represents the same browse name in a valid and unambiguous syntax.
        /// </returns>
        /// <remarks>
        /// <para>
        /// Ampersand escaping is applied to the ampersand ('&amp;'), dot ('.') and forward slash ('/') characters.
        /// </para>
        /// <note type="implementnotes">
        /// Uses the <see cref="AmpersandEscaped.ReplaceByEscapeSequence(string, string)"/> method.
        /// </note>
        /// </remarks>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes", Justification="Spec name")]
        [NotNull]
        [Pure]
        [ContractPure]
        public static string EscapeBrowseName([NotNull] string browseName)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(browseName != null);
            Contract.Requires<ArgumentException>(IsValidBrowseName(browseName), Resource1.BrowsePath_EscapeBrowseName_InvalidBrowseName);

            // Code
            string s = StringUtilities.FromChar('&') + StringUtilities.FromChar('.') + StringUtilities.FromChar('/');
            // The set of characters to escape is built from '&', '.' and '/'. '&' itself must be
            // in the set, otherwise an escaped name could not be told apart from one that already
            // holds an escape sequence.
            var result = AmpersandEscaped.ReplaceByEscapeSequence(s, browseName);
            return (result);
        }

        /// <summary>
        /// Creates an instance of the <see cref="BrowsePath"/> type from an enumerable.
        /// </summary>
        /// <param name="enumerable">
        /// Enumeration of browse names; can be null.
        /// </param>
        /// <returns>
        /// Created <see cref="BrowsePath"/> object, or null when <paramref name="enumerable"/> was null.
        /// </returns>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes", Justification="Method for non-COM callers")]
        [CanBeNull]
        [Pure]
        [ContractPure]
        public static BrowsePath FromEnumerable([CanBeNull] IEnumerable<string> enumerable)
        {
            // Code
            return (enumerable == null ? null : new BrowsePath(enumerable));
        }

        /// <summary>
        /// Creates an instance of the <see cref="BrowsePath"/> type from a string.
        /// </summary>
        /// <param name="value">
        /// String to convert; can be null.
        /// </param>
        /// <returns>
        /// Created <see cref="BrowsePath"/> object, or null when <paramref name="value"/> was null or empty.
        /// </returns>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes", Justification="Method for non-COM callers")]
        [CanBeNull]
        [Pure]
        [ContractPure]
        public static BrowsePath FromString([CanBeNull] string value)
        {
            // Code
            return (string.IsNullOrEmpty(value) ? null : new BrowsePath(value));
        }

        /// <summary>
        /// Determines whether a given string can be used as a valid browse name.
        /// </summary>
        /// <param name="browseName">
        /// The string to test for browse name validity; can be null.
        /// </param>
        /// <returns>
        /// true if <paramref name="browseName"/> is valid browse name string; otherwise, false.
        /// </returns>
        /// <remarks>
        /// This method returns false for null strings and empty strings, true for other strings.
        /// </remarks>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes", Justification="StaticMethods are used in COM.")]
        [ContractAnnotation("null => false")]
        [Pure]
        [ContractPure]
        public static bool IsValidBrowseName([CanBeNull] string browseName)
        {
            // Code
            return !string.IsNullOrEmpty(browseName);
        }

        /// <summary>
        /// Parses a string representation of a browse path.
        /// </summary>
        /// <param name="value">
        /// String representation of the browse path.
        /// </param>
        /// <returns>
        /// Newly created <see cref="BrowsePath"/> object that holds the parsed browse path.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This static method is a convenience method, which calls <see cref="Parse(BrowsePath,string)">Parse(null, value)</see>.
        /// </para>
        /// </remarks>
        /// <exception cref="StringParsingException">
        /// <paramref name="value"/> contains invalid characters or sequences.
        /// </exception>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes", Justification="Method for non-COM callers")]
        [NotNull]
        [Pure]
        [ContractPure]
        public static BrowsePath Parse([NotNull] string value)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(value != null);

            // Code
            return Parse((BrowsePath)null, value);
        }

        /// <summary>
        /// Parses a string representation of a browse path using a specific base browse path.
        /// </summary>
        /// <param name="basePath">
        /// Base <see cref="BrowsePath"/> object to use in parsing of a relative <paramref name="value"/> string. Can be null.
        /// </param>
        /// <param name="value">
        /// String representation of the browse path.
        /// </param>
        /// <returns>
        /// Newly created <see cref="BrowsePath"/> object that holds the parsed combination of <paramref name="basePath"/> and <paramref name="value"/>.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This static method is a convenience method, which calls <see cref="Parse(BrowsePath,string,int)">Parse(basePath, value, 0)</see>.
        /// </para>
        /// </remarks>
        /// <exception cref="StringParsingException">
        /// <paramref name="value"/> contains invalid characters or sequences.
        /// </exception>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes", Justification="Method for non-COM callers")]
        [NotNull]
        [Pure]
        [ContractPure]
        public static BrowsePath Parse([CanBeNull] BrowsePath basePath, [NotNull] string value)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(value != null);

            // Code
            return (Parse(basePath, value, 0));
        }

        /// <summary>
        /// Parses a string representation of a browse path, allowing a specified number of parents,
        /// using a specific base browse path.
        /// </summary>
        /// <param name="basePath">
        /// Base <see cref="BrowsePath"/> object to use in parsing of a relative <paramref name="value"/> string. Can be null.
        /// </param>
        /// <param name="value">
        /// String representation of the browse path.
        /// </param>
        /// <param name="maximumParentDepth">
        /// Maximum number of parents allowed.
        /// </param>
        /// <returns>
        /// Newly created <see cref="BrowsePath"/> object that holds the parsed combination of <paramref name="basePath"/> and <paramref name="value"/>.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The parsing is performed by a browse path parser created for the given <paramref name="basePath"/> and <paramref name="maximumParentDepth"/>.
        /// </para>
        /// </remarks>
        /// <exception cref="StringParsingException">
        /// <paramref name="value"/> contains invalid characters or sequences.
        /// </exception>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes", Justification = "Method for non-COM callers")]
        [NotNull]
        [Pure]
        [ContractPure]
        public static BrowsePath Parse([CanBeNull] BrowsePath basePath, [NotNull] string value, int maximumParentDepth)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(value != null);
            // Zero means that no ".." steps are allowed at all.
            Contract.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0);

            // Code
            BrowsePathParser parser = new BrowsePathParser(basePath, maximumParentDepth);
            return parser.Parse(value);
        }

        /// <summary>
        /// Attempts to parse a string representation of a browse path.
        /// </summary>
        /// <param name="value">
        /// String representation of the browse path.
        /// </param>
        /// <param name="browsePath">
        /// Receives the resulting <see cref="BrowsePath"/> object that holds the parsed browse path. It is only valid when the call was successful,
        /// i.e. when the <see langword="return"/> value is null.
        /// </param>
        /// <returns>
        /// A string parsing error; or null if the parsing succeeded.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This static method is a convenience method, which calls
        /// <see cref="TryParse(BrowsePath,string,int,out BrowsePath)">TryParse(null, value, 0, out browsePath)</see>.
        /// </para>
        /// </remarks>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes", Justification="Method for non-COM callers")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId="1#")]
        [CanBeNull]
        [Pure]
        [ContractPure]
        public static IStringParsingError TryParse([NotNull] string value, [CanBeNull] out BrowsePath browsePath)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(value != null);

            // Code
            return (TryParse((BrowsePath)null, value, 0, out browsePath));
        }

        /// <summary>
        /// Attempts to parse a string representation of a browse path using a specific base browse path.
        /// </summary>
        /// <param name="basePath">
        /// Base <see cref="BrowsePath"/> object to use in parsing of a relative <paramref name="value"/> string. Can be null.
        /// </param>
        /// <param name="value">
        /// String representation of the browse path.
        /// </param>
        /// <param name="maximumParentDepth">
        /// Maximum number of parents allowed.
        /// </param>
        /// <param name="browsePath">
        /// Receives the resulting <see cref="BrowsePath"/> object that holds the parsed browse path.
        /// It is only valid when the call was successful, i.e. when the <see langword="return"/> value is null.
        /// </param>
        /// <returns>
        /// A string parsing error; or null if the parsing succeeded.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The parsing is performed by a browse path parser created for the given <paramref name="basePath"/> and <paramref name="maximumParentDepth"/>.
        /// </para>
        /// </remarks>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes", Justification="Method for non-COM callers")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId="3#")]
        [CanBeNull]
        [Pure]
        [ContractPure]
        public static IStringParsingError TryParse([CanBeNull] BrowsePath basePath, [NotNull] string value, int maximumParentDepth, [CanBeNull] out BrowsePath browsePath)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(value != null);
            Contract.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0);

            // Code
            BrowsePathParser parser = new BrowsePathParser(basePath, maximumParentDepth);
            return parser.TryParse(value, out browsePath);
        }

        #endregion
        #region Public Properties

        /// <summary>
        /// A sequence of browse names that form the browse path, starting from the root. May be an empty sequence.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Description("A sequence of browse names that form the browse path, starting from the root. May be an empty sequence.")]
        [Editor(@"System.Windows.Forms.Design.StringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        public StringCollection BrowseNames
        {
            [Pure, ContractRuntimeIgnored]
            [ContractPure]
            get { return _browseNames; }
        }

        /// <summary>
        /// Determines whether the current browse path represents the root, i.e. is empty.
        /// </summary>
        [Category("Classification")]
        [Description("Determines whether the current browse path represents the root, i.e. is empty.")]
        [DefaultValue(true)]
        public bool IsEmpty
        {
            [Pure, ContractRuntimeIgnored]
            [ContractPure]
            get { return (Length == 0); }
        }

        /// <summary>
        /// The length of the browse path, i.e. the count of the browse names it consists of.
        /// </summary>
        [DefaultValue(0)]
        [Description("The length of the browse path, i.e. the count of the browse names it consists of.")]
        public int Length
        {
            [Pure]
            [ContractRuntimeIgnored]
            [ContractPure]
            get { return _browseNames.Count; }
        }

        /// <see cref="_BrowsePath.PathString"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(false)]
        [DefaultValue(DefaultPathString)]
        [Description("The browse path in an escaped string form; always absolute.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string PathString
        {
            [Pure, ContractRuntimeIgnored]
            [ContractPure]
            get { return MakePathString(); }
            // Parsing goes through TryAssign, so on a format error an exception is thrown and the
            // names stay unchanged.
            set
            {
                // Contracts
                Contract.Requires<ArgumentNullException>(value != null);

                // Code
                BrowsePathParser.CheckFormatError(TryAssign(value), value);
            }
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Appends a browse name to the end of the current browse path.
        /// </summary>
        [Description("Appends a browse name to the end of the current browse path.")]
        public void AppendBrowseName([NotNull] string browseName)
        {
            // Contracts
            Contract.Requires<ArgumentException>(IsValidBrowseName(browseName), Resource1.BrowsePath_AppendBrowseName_InvalidBrowseName);

            // Code
            _browseNames.Add(browseName);
        }

        /// <summary>
        /// Appends a sequence of browse names to the end of the current browse path.
        /// </summary>
        public void AppendRelative([NotNull] IEnumerable<string> more)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(more != null);
            Contract.Requires<ArgumentException>((more == null) || Contract.ForAll(more, IsValidBrowseName), Resource1.BrowsePath_AppendRelative_InvalidBrowseName);

            // Code
            _browseNames.AddRange(more);
        }

        /// <summary>
        /// Appends a relative browse path to the end of the current browse path.
        /// </summary>
        /// <param name="more">
        /// A relative browse path string to append.
        /// </param>
        /// <remarks>
        /// Same as <see cref="AppendRelative(string,int)"/> with zero maximum parent depth.
        /// </remarks>
        /// <seealso cref="AppendRelative(string,int)"/>
        /// <exception cref="StringParsingException">
        /// The contents of the <paramref name="more"/> resulted in a parsing error while appending the relative path.
        /// A sub-case of this exception is a situation, where <paramref name="more"/> was an absolute path.
        /// </exception>
        public void AppendRelative([NotNull] string more)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(more != null);

            // Code
            AppendRelative(more, 0);
        }

        /// <summary>
        /// Appends a relative browse path to the end of the current browse path.
        /// </summary>
        /// <param name="more">
        /// A relative browse path string to append.
        /// </param>
        /// <param name="maximumParentDepth">
        /// Maximum number of parents allowed.
        /// </param>
        /// <exception cref="StringParsingException">
        /// The contents of the <paramref name="more"/> resulted in a parsing error while appending the relative path.
        /// A sub-case of this exception is a situation, where <paramref name="more"/> was an absolute path.
        /// </exception>
        [Description("Appends a relative browse path to the end of the current browse path. Maximum parent depth is also specified.")]
        public void AppendRelative([NotNull] string more, int maximumParentDepth)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(more != null);
            Contract.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0);

            // Code
            BrowsePathParser.CheckFormatError(TryAppendRelative(more, maximumParentDepth), more);
        }

        /// <summary>
        /// Creates a deep copy of the browse path.
        /// </summary>
        /// <remarks>
        /// The copy is independent from the original browse path.
        /// </remarks>
        public BrowsePath Clone()
        {
            // Code
            return new BrowsePath(this);
        }

        /// <summary>
        /// Combines the current browse path with a given browse path string.
        /// </summary>
        /// <param name="more">
        /// A string representation of the browse path, parsed relative to the current browse path.
        /// </param>
        /// <exception cref="StringParsingException">
        /// The contents of the <paramref name="more"/> resulted in a parsing error.
        /// </exception>
        [Description("Combines the current browse path with a given relative browse path string.")]
        public void Combine([NotNull] string more)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(more != null);

            // Code
            BrowsePathParser.CheckFormatError(TryCombine(more), more);
        }

        /// <summary>
        /// Determines the longest common prefix of the current browse path and a given browse path.
        /// </summary>
        [Description("Determines the longest common prefix of the current browse path and a given browse path.")]
        [Pure]
        [ContractPure]
        [NotNull]
        public IEnumerable<string> CommonPrefix([NotNull] BrowsePath path2)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(path2 != null);

            // Code
            return _browseNames.TakeWhile((value, index) => index < path2.BrowseNames.Count && value == path2.BrowseNames[index]);
        }

        /// <summary>
        /// Determines length of the longest common prefix of the current browse path and a given browse path.
        /// </summary>
        [Description("Determines length of the longest common prefix of the current browse path and a given browse path.")]
        [Pure]
        [ContractPure]
        public int CommonPrefixLength([NotNull] BrowsePath path2)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(path2 != null);

            // Code
            return CommonPrefix(path2).Count();
        }

        /// <summary>
        /// Determines whether the specified System.Object is equal to the current System.Object.
        /// </summary>
        [Pure]
        [ContractPure]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // The exact runtime type must match, so an instance of a derived type is never equal
            // to a plain BrowsePath.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            return Equals((BrowsePath) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        [Pure]
        [ContractPure]
        public override int GetHashCode()
        {
            // The hash is taken over the elements, which agrees with the element-by-element
            // equality below. Because the path is mutable, changing it while it is a dictionary
            // key breaks the lookup.
            return _browseNames.HashCodeOfElements();
        }

        /// <summary>
        /// Determines whether a given browse path is a prefix of the current browse path.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [Description("Determines whether a given browse path is a prefix of the current browse path.")]
        [Pure]
        [ContractPure]
        public bool IsPrefix([NotNull] BrowsePath prefix)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(prefix != null);

            // Code
            return CommonPrefixLength(prefix) == prefix.Length;
        }

        /// <summary>
        /// Computes a relative path string that leads from the current browse to a given browse path.
        /// </summary>
        /// <param name="toPath">
        /// Target path to compute a relative path to.
        /// </param>
        /// <returns>
        /// Relative path string that reaches the <paramref name="toPath"/> from the current browse path. May be empty string.
        /// </returns>
        /// <exception cref="System.InvalidOperationException">
        /// The relative path could not be computed, because it would require references to parent nodes.
        /// </exception>
        /// <remarks>
        /// <para>
        /// Same as <see cref="RelativeTo(BrowsePath,int)"/> with zero maximum parent depth.
        /// </para>
        /// </remarks>
        [Pure]
        [ContractPure]
        [NotNull]
        public string RelativeTo([NotNull] BrowsePath toPath)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(toPath != null);

            // Code
            return RelativeTo(toPath, 0);
        }

        /// <summary>
        /// Computes a relative path string that leads from the current browse to a given browse path, with specified maximum parent depth.
        /// </summary>
        /// <param name="toPath">
        /// Target path to compute a relative path to.
        /// </param>
        /// <param name="maximumParentDepth">
        /// Maximum number of parents allowed.
        /// </param>
        /// <returns>
        /// Relative path string that reaches the <paramref name="toPath"/> from the current browse path. May be an empty string.
        /// </returns>
        /// <exception cref="System.InvalidOperationException">
        /// The relative path could not be computed because it will require number of parent nodes higher than
        /// specified by <paramref name="maximumParentDepth"/>.
        /// </exception>
        /// <remarks>
        /// <para>
        /// The computed path goes up to the longest common prefix of both paths, and then down to the target path.
        /// </para>
        /// </remarks>
        [Pure]
        [ContractPure]
        [NotNull]
        [Description("Computes a relative path string that leads from the current browse to a given browse path, with specified maximum parent depth.")]
        public string RelativeTo([NotNull] BrowsePath toPath, int maximumParentDepth)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(toPath != null);
            Contract.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0);

            // Code
            string result;
            // Fails when more ".." steps than maximumParentDepth would be needed. With a zero
            // depth, only targets that lie under the current path succeed.
            if (!TryRelativeTo(toPath, maximumParentDepth, out result))
                throw new InvalidOperationException(Resource1.BrowsePath_RelativeTo_Failure);
            return result;
        }

        /// <summary>
        /// Returns a <see cref="String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="String"/> that represents this instance.
        /// </returns>
        [NotNull]
        [Pure]
        [ContractPure]
        public override string ToString()
        {
            // Code
            return PathString;
        }

        /// <summary>
        /// Attempts to append a relative browse path string to the current browse path.
        /// </summary>
        /// <param name="more">
        /// A relative browse path string to append.
        /// </param>
        /// <returns>
        /// A string parsing error; or null if the parsing succeeded.
        /// </returns>
        /// <remarks>
        /// <para>
        /// Same as <see cref="TryAppendRelative(string,int)"/> with zero maximum parent depth.
        /// </para>
        /// </remarks>
        /// <seealso cref="AppendRelative(string)"/>
        [CanBeNull]
        public IStringParsingError TryAppendRelative([NotNull] string more)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(more != null);

            // Code
            return TryAppendRelative(more, 0);
        }

        /// <summary>
        /// Attempts to append a relative browse path string to the current browse path, with specified maximum parent depth.
        /// </summary>
        /// <param name="more">
        /// A relative browse path string to append.
        /// </param>
        /// <param name="maximumParentDepth">
        /// Maximum number of parents allowed.
        /// </param>
        /// <returns>
        /// A string parsing error; or null if the parsing succeeded.
        /// </returns>
        /// <remarks>
        /// <para>
        /// An absolute path string results in an error. The current browse path is only changed when the parsing succeeds.
        /// </para>
        /// </remarks>
        /// <seealso cref="AppendRelative(string,int)"/>
        [CanBeNull]
        [Description("Attempts to append a relative browse path string to the current browse path, with specified maximum parent depth.")]
        public IStringParsingError TryAppendRelative([NotNull] string more, int maximumParentDepth)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(more != null);
            Contract.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0);

            // Code
            BrowsePathParser parser = new BrowsePathParser(null, maximumParentDepth);
            // An absolute string is rejected here, before any parsing, so TryAppendRelative never
            // resets the path to the root.
            if (parser.IsAbsolute(more))
                return BrowsePathParserUtilities.CreateError(BrowsePathFormatErrorCode.NotRelative);
            // The parse runs on a copy of the names, so a failing parse leaves this path
            // unchanged; the copy replaces the field only after success.
            StringCollection tempBrowseNames = new StringCollection(BrowseNames);
            IStringParsingError parsingError = parser.TryParseRelative(more, tempBrowseNames);
            if (parsingError != null)
                return parsingError;
            // The field is replaced by a new collection, not filled in place. A collection
            // obtained earlier from BrowseNames no longer reflects this path after this step.
            _browseNames = tempBrowseNames;
            return null;
        }

        /// <summary>
        /// Attempts to assign an absolute browse path string to the current browse path object.
        /// </summary>
        [Description("Attempts to assign an absolute browse path string to the current browse path object.")]
        [CanBeNull]
        public IStringParsingError TryAssign([NotNull] string absolute)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(absolute != null);

            // Code
            BrowsePathParser parser = new BrowsePathParser(null, 0);
            BrowsePath resultBrowsePath;
            IStringParsingError parsingError = parser.TryParse(absolute, out resultBrowsePath);
            if (parsingError != null)
                return parsingError;
            // The parsed path is discarded after this call, so its name collection is taken over
            // directly and is not copied.
            _browseNames = resultBrowsePath.BrowseNames;
            return null;
        }

        /// <summary>
        /// Attempts to combine the current browse path with a given browse path string.
        /// </summary>
        /// <param name="more">
        /// A string representation of the browse path, parsed relative to the current browse path.
        /// </param>
        /// <returns>
        /// A string parsing error; or null if the parsing succeeded.
        /// </returns>
        [Description("Attempts to combine the current browse path with a given relative browse path string.")]
        [CanBeNull]
        public IStringParsingError TryCombine([NotNull] string more)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(more != null);

            // Code
            BrowsePathParser parser = new BrowsePathParser(this, 0);
            BrowsePath resultBrowsePath;
            IStringParsingError parsingError = parser.TryParse(more, out resultBrowsePath);
            if (parsingError != null)
                return parsingError;
            // The parser was built with this path as its base, so a relative string is resolved
            // against the current names and an absolute string replaces them. The field is only
            // reassigned once the parse has succeeded.
            _browseNames = resultBrowsePath.BrowseNames;
            return null;
        }

        /// <summary>
        /// Attempts to compute a relative path string that leads from the current browse to a given browse path.
        /// </summary>
        /// <param name="toPath">
        /// Target path to compute a relative path to.
        /// </param>
        /// <param name="maximumParentDepth">
        /// Maximum number of parents allowed.
        /// </param>
        /// <param name="relativeResult">
        /// Receives the relative path string; valid string only when the return value is <c>true</c>.
        /// </param>
        /// <returns>
        /// <para>
        /// true if a relative path has been successfully calculated; otherwise, false, i.e. when more parents
        /// than <paramref name="maximumParentDepth"/> would be needed.
        /// </para>
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method behaves like the <see cref="RelativeTo(BrowsePath,int)"/> method, except that it does not throw exceptions.
        /// </para>
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [Description("Attempts to compute a relative path string that leads from the current browse to a given browse path.")]
        public bool TryRelativeTo([NotNull] BrowsePath toPath, int maximumParentDepth, [CanBeNull] out string relativeResult)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(toPath != null);
            Contract.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0);

            // Code

            int commonPrefixLength = CommonPrefixLength(toPath);

            // Calculate how many levels we have to move up, and check that it does not exceed maximumParentDepth
            // (e.g. stored is /temp1/temp2/temp3, new path is /temp1/motor1/actual, so we have to move up two times)
            if (Length - commonPrefixLength > maximumParentDepth)
            {
                // The out value is null here, so callers must check the return value first.
                relativeResult = null;
                return false;
            }

            // Calculate the parents string
            StringBuilder result = new StringBuilder();
            // The separator flag starts true so that the first ".." or name gets no leading slash;
            // it is shared by both loops, so a name that follows the ".." parts is joined with a
            // slash. Example: from /a/b/c to /a/x the result is "../../x".
            bool hasOnePartAlready = true;
            // One ".." is emitted for each name of the current path past the common prefix. The
            // check above has already limited that count to maximumParentDepth.
            for (int i = Length; i > commonPrefixLength; i--)
            {
                if (!hasOnePartAlready)
                    result.Append('/');
                hasOnePartAlready = false;
                result.Append("..");
            }
            // Calculate the path down from the common prefix
            var toPathArray = toPath.BrowseNames.ToArray();
            // The names of the target below the common prefix are escaped one by one, in the same
            // way as in the absolute string form. When the target equals the current path, or is a
            // prefix of it with no parents needed, the result can be an empty string.
            for (int i = commonPrefixLength; i < toPathArray.Length; i++)
            {
                if (!hasOnePartAlready)
                    result.Append('/');
                hasOnePartAlready = false;
                string next = toPathArray[i];
                result.Append(EscapeBrowseName(next));
            }
            // relativeResult is only assigned a string on success; on failure it is null, as set
            // above.
            relativeResult = result.ToString();
            return true;
        }

        #endregion
        #region _BrowsePath Members

        #region _BrowsePath.DisplayString

        string _BrowsePath.DisplayString
        {
            // Same text as PathString, so it is always the escaped absolute form.
            get { return ToString();}
        }

        #endregion
        #region _BrowsePath.AppendBrowseName

        void _BrowsePath.AppendBrowseName(string browseName)
        {
            // A COM caller may pass null; it is mapped to an empty string, so the validity
            // contract rejects it as an invalid name rather than as a null argument.
            AppendBrowseName(browseName ?? "");
        }

        #endregion
        #region _BrowsePath.AppendRelative

        void _BrowsePath.AppendRelative(string more, int maximumParentDepth)
        {
            // Contracts
            Contract.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0);

            // Code
            AppendRelative(more ?? "", maximumParentDepth);
        }

        #endregion
        #region _BrowsePath.Combine

        void _BrowsePath.Combine(string more)
        {
            Combine(more ?? "");
        }

        #endregion
        #region _BrowsePath.CommonPrefix

        [Pure]
        [ContractPure]
        StringCollection _BrowsePath.CommonPrefix(object path2)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(path2 != null);

            // Code
            var result = new StringCollection(CommonPrefix((BrowsePath)path2).ToList());
            return result;
        }
        #endregion
        #region _BrowsePath.CommonPrefixLength

        int _BrowsePath.CommonPrefixLength(object path2)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(path2 != null);

            // Code
            int result = CommonPrefixLength((BrowsePath)path2);
            return result;
        }

        #endregion

        #region _BrowsePath.IsPrefix

        bool _BrowsePath.IsPrefix(object prefix)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(prefix != null);

            // Code
            bool result = IsPrefix((BrowsePath)prefix);
            return result;
        }
        #endregion
        #region _BrowsePath.PathString

        string _BrowsePath.PathString
        {
            get { return PathString; }
            // A null from COM becomes "", so the parser reports a format error instead of the
            // setter's null contract failing.
            set { PathString = value ?? ""; }
        }

        #endregion
        #region _BrowsePath.RelativeTo

        string _BrowsePath.RelativeTo(object toPath, int maximumParentDepth)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(toPath != null);
            Contract.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0);

            // Code
            string result = RelativeTo((BrowsePath)toPath, maximumParentDepth);
            return result;
        }

        #endregion
        #region _BrowsePath.TryAppendRelative

        [Description("Attempts to append a relative browse path string to the current browse path, with specified maximum parent depth.")]
        StringParsingError _BrowsePath.TryAppendRelative(string more, int maximumParentDepth)
        {
            // Contracts
            Contract.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0);

            // Code
            var result = (StringParsingError)TryAppendRelative(more ?? "", maximumParentDepth);
            return result;
        }

        #endregion
        #region _BrowsePath.TryAssign

        [Description("Attempts to assign an absolute browse path string to the current browse path object.")]
        StringParsingError _BrowsePath.TryAssign(string absolute)
        {
            // The cast assumes that the parser's error object is a StringParsingError; a null
            // result stays null.
            return (StringParsingError) TryAssign(absolute ?? "");
        }

        #endregion
        #region _BrowsePath.TryCombine

        [Description("Attempts to combine the current browse path with a given relative browse path string.")]
        StringParsingError _BrowsePath.TryCombine(string more)
        {
            return (StringParsingError)TryCombine(more ?? "");
        }

        #endregion
        #region _BrowsePath.TryRelativeTo

        bool _BrowsePath.TryRelativeTo(object toPath, int maximumParentDepth, out string relativeResult)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(toPath != null);
            Contract.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0);

            // Code
            bool result = TryRelativeTo((BrowsePath)toPath, maximumParentDepth, out relativeResult);
            return result;
        }

        #endregion

        #endregion
        #region Protected Methods

        /// <summary>
        /// Determines whether the specified browse path is equal to the current browse path.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [Pure]
        [ContractPure]
        protected bool Equals([NotNull] BrowsePath other)
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(other != null);

            // Code
            if (ReferenceEquals(this, other))
                return true;
            // Names are compared in order with ordinal string equality; two paths with the same
            // names in a different order are not equal.
            return _browseNames.SequenceEqual(other._browseNames);
        }

        /// <summary>
        /// Returns true if the value of the <see cref="BrowseNames"/> property should be serialized.
        /// </summary>
        /// <remarks>
        /// This method is called by XML serialization code.
        /// </remarks>
        protected bool ShouldSerializeBrowseNames()
        {
            // Code
            return (_browseNames.Count != 0);
        }

        #endregion
        #region Private Methods

        [NotNull]
        private string MakePathString()
        {
            // Code
            if (IsEmpty)
                return DefaultPathString;
            StringBuilder result = new StringBuilder();
            // The string form always begins with a slash, so it is always absolute; an empty path
            // returns "/" above instead.
            result.AppendWithContract('/');
            // The flag keeps the slash already written from being doubled before the first name.
            // Example: names "a" and "b" give "/a/b".
            bool hasOnePartAlready = true;
            foreach (string browseName in _browseNames)
            {
                if (!hasOnePartAlready)
                    result.AppendWithContract('/');
                hasOnePartAlready = false;
                // Each name is escaped, so a '/', '.' or '&' inside a name cannot be read back as
                // a separator, a parent step or an escape.
                result.AppendWithContract(EscapeBrowseName(browseName));
            }
            return result.ToStringWithContract();
        }

        #endregion
        #region _BrowsePath Members

        Type _BrowsePath.GetType()
        {
            return GetType();
        }
        #endregion
        #region Private Fields

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private StringCollection _browseNames;

        #endregion
    }
}
