#region Using directives

using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Formatting;
using BriviNex.BaseLib.Utilities;

#endregion

namespace BriviNex.BaseLib.OperationModel.Formatting
{
    /// <summary>
    /// Can be used to format an <see cref="OperationResult"/> object.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class OperationResultFormatter : CommonFormatter<OperationResult>
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public OperationResultFormatter()
        {
            // Default format
            DefaultFormat = "G";

            // Standard formats
            DefineStandardFormat("F", string.Join(";", new[]
            {
                "Success C (0xC(X8)): Mb (Dc diagnostics)",
                "*** Failure: C (0xC(X8)): Mb (Dc diagnostics)",
                "*** Failure: C (0xC(X8)): Mb (Dc diagnostics)"
            }));
            // Sections are separated by ";" and chosen by SelectSection, which counts them from
            // the end.
            DefineStandardFormat("f", string.Join(";", new[]
            {
                "Success C: Mb (Dc diagnostics)",
                "*** Failure: C: Mb (Dc diagnostics)",
                "*** Failure: C: Mb (Dc diagnostics)"
            }));
            // "G" has five sections, so every predicate in SelectSection maps to its own section.
            DefineStandardFormat("G", string.Join(";", new[]
            {
                "Success",
                "Success (Dc diagnostics)",
                "Success C (0xC(X8))",
                "*** Failure: Mb",
                "*** Failure C (0xC(X8)): Mb"
            }));
            // "g" has four sections. A success with diagnostics and a plain success both land on
            // section 0.
            DefineStandardFormat("g", string.Join(";", new[]
            {
                "Success",
                "Success C",
                "*** Failure: Mb",
                "*** Failure C: Mb"
            }));

            // Custom specifiers
            DefineCustomSpecifier("@()", (arg, parameter, formatProvider) => StringUtilities.FormatObject(formatProvider, parameter, arg.State));
            // The parenthesised parameter is passed as the numeric format string, as in C(X8)
            // giving 8 hexadecimal digits.
            DefineCustomSpecifier("Dc()", (arg, parameter, formatProvider) => arg.DiagnosticsCount.ToString(parameter, formatProvider));
            DefineCustomSpecifier("Ds", (arg, formatProvider) => arg.DiagnosticsSummary);
            DefineCustomSpecifier("K", (arg, formatProvider) => arg.Succeeded.ToString());
            DefineCustomSpecifier("M", (arg, formatProvider) => arg.ErrorMessage);
            DefineCustomSpecifier("Mb", (arg, formatProvider) => arg.ErrorMessageBrief);
            DefineCustomSpecifier("C()", (arg, parameter, formatProvider) => arg.ErrorCode.ToString(parameter, formatProvider));
            // The specifier yields an empty string rather than null when there is no exception.
            DefineCustomSpecifier("X", (arg, formatProvider) => arg.Exception == null ? "" : arg.Exception.ToString());
        }

        /// <summary>
        /// Selects the section to be used to format a given object, using a given count of objects.
        /// If there is only one object, for example, the section selection could depend on whether the object is null or not (etc.).
        /// </summary>
        /// <param name="count">Count of objects to be formatted.</param>
        /// <param name="arg">An object on which to base the selection.</param>
        /// <returns>A value between zero and <paramref name="count"/>. Other values cause an error
        /// during the formatting process.</returns>
        protected override int SelectSection(int count, OperationResult arg)
        {
            // Contract
            // ReSharper disable ExceptionNotDocumented
            Contract.Requires<ArgumentOutOfRangeException>(count >= 1);
            Contract.Requires<ArgumentNullException>(arg != null);
            // ReSharper restore ExceptionNotDocumented

            Predicate<OperationResult>[] predicateArray = new Predicate<OperationResult>[]
            {
                operationResult => !operationResult.Succeeded && operationResult.ErrorCode != 0,
                operationResult => !operationResult.Succeeded,
                operationResult => operationResult.ErrorCode != 0,
                operationResult => operationResult.DiagnosticsCount != 0
            };

            // This is the index of the first matching predicate, or 4, the array length, when none
            // matches.
            int matchIndex = predicateArray.FindIndexOrCount(predicate => predicate(arg));
            // Sections are counted from the end: section = max(0, count - index - 1). For "G" with
            // count 5, a failure with a code (index 0) gives section 4, a plain failure gives 3, a
            // code alone gives 2, diagnostics give 1, and no match (index 4) gives 0. For "F" with
            // count 3, diagnostics and no match both clamp to 0.
            var sectionIndex = Math.Max(0, count - matchIndex - 1);
            return sectionIndex;
        }
    }
}
