using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Parsing
{
    /// <summary>
    /// Helper methods for <see cref="BrowsePathParser"/>.
    /// </summary>
    internal static class BrowsePathParserUtilities
    {
        /// <summary>
        /// Provides the interface and implements a space efficient method to
        /// create the reusable singleton error object.
        /// </summary>
        /// <param name="code">Format error code.</param>
        /// <returns>The error object.</returns>
        [NotNull]
        public static IStringParsingError CreateError(BrowsePathFormatErrorCode code)
        {
            return CreateError(code, null);
        }

        /// <summary>
        /// Provides the interface and implements a space efficient method to
        /// create the reusable singleton error object.
        /// </summary>
        /// <param name="code">Format error code.</param>
        /// <param name="innerException">The inner exception.</param>
        /// <returns>The error object.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public static IStringParsingError CreateError(BrowsePathFormatErrorCode code, [CanBeNull] Exception innerException)
        {
            string message;
            // Each code maps to its own resource message. A value with no case, including a number
            // cast to the enum, throws InvalidEnumArgumentException instead of returning an error
            // object.
            switch (code)
            {
                case BrowsePathFormatErrorCode.BadlyFormedEscape:
                    message = Resource1.BrowsePath_FormatErrorMessage_BadlyFormedEscape;
                    break;

                case BrowsePathFormatErrorCode.RelativeWithNoBase:
                    message = Resource1.BrowsePath_FormatErrorMessage_RelativeWithNoBase;
                    break;

                case BrowsePathFormatErrorCode.NotRelative:
                    message = Resource1.BrowsePath_FormatErrorMessage_NotRelative;
                    break;

                case BrowsePathFormatErrorCode.InvalidReference:
                    message = Resource1.BrowsePath_FormatErrorMessage_InvalidReference;
                    break;

                case BrowsePathFormatErrorCode.UnknownReference:
                    message = Resource1.BrowsePath_FormatErrorMessage_UnknownReference;
                    break;

                case BrowsePathFormatErrorCode.ReferenceTooDeep:
                    message = Resource1.BrowsePath_FormatErrorMessage_ReferenceTooDeep;
                    break;

                case BrowsePathFormatErrorCode.EmptyElement:
                    message = Resource1.BrowsePath_FormatErrorMessage_EmptyElement;
                    break;

                case BrowsePathFormatErrorCode.InvalidBrowseName:
                    message = Resource1.BrowsePath_FormatErrorMessage_InvalidBrowseName;
                    break;

                default:
                    throw new InvalidEnumArgumentException(nameof(code), (int) code, typeof(BrowsePathFormatErrorCode));
            }

            // A new error object is built on each call; the inner exception may be null and is
            // passed through as given.
            return new StringParsingError(code, message, innerException);
        }
    }
}
