/*
 * Lists the format errors a browse path string can have. Each member after None takes the next
 * integer in declaration order, so the values run from NotRelative = 1 through ReferenceTooDeep =
 * 8.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;


namespace BriviNex.BaseLib.Parsing
{
    /// <summary>
    /// Enumeration of possible format error codes in a browse path string.
    /// </summary>
    /// <seealso cref="BriviNex.BaseLib.Parsing.BrowsePathFormatException" />
    [Guid("A2A9082F-3F2E-4F9C-81B9-AB67010EC17F")]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Description("Enumeration of possible format error codes in a browse path string.")]
    public enum BrowsePathFormatErrorCode
    {
        /// <summary>
        /// Zero is the default of any unset field of this enum type, so an unset code reads as no
        /// error.
        /// </summary>
        [Description("No format error in a browse path.")]
        None = 0,

        [Description("The browse path is not relative.")]
        NotRelative,

        [Description("No base path given for a relative browse path.")]
        RelativeWithNoBase,

        [Description("Badly formed escape sequence.")]
        BadlyFormedEscape,

        [Description("Empty element in a browse path.")]
        EmptyElement,

        [Description("Invalid browse name.")]
        InvalidBrowseName,

        [Description("Invalid reference in a browse path.")]
        InvalidReference,

        [Description("Unknown reference in a browse path.")]
        UnknownReference,

        /// <summary>
        /// The values are implicit, so inserting or reordering members renumbers every later one,
        /// and COM clients see the new numbers.
        /// </summary>
        [Description("Reference in a browse path is too deep.")]
        ReferenceTooDeep,
    }
}
