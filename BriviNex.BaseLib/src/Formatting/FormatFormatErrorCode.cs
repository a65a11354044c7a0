using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Formatting
{
    /// <summary>
    /// A format code of a format format error.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    [ComVisible(false)]
    public enum FormatFormatErrorCode
    {
        /// <summary>
        /// No error, valid format.
        /// </summary>
        None = 0,

        /// <summary>
        /// Format is empty.
        /// </summary>
        EmptyFormat,

        /// <summary>
        /// Section separator character (pipe) is expected.
        /// </summary>
        SectionSeparatorExpected,

        /// <summary>
        /// Incomplete character escape.
        /// </summary>
        /// <remarks>
        /// Example: "Abc\".
        /// </remarks>
        IncompleteCharacterEscape,

        /// <summary>
        /// Incomplete literal (quoted) string.
        /// </summary>
        /// <remarks>
        /// Example: "'Abc".
        /// </remarks>
        IncompleteLiteralString,

        /// <summary>
        /// Format parameter is not closed.
        /// </summary>
        ParameterNotClosed,
    }
}
