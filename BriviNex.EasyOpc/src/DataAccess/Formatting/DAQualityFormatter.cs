/*
 * Turns a DAQuality into text through standard formats and custom specifiers, all registered on
 * the CommonFormatter base in the constructor. For formats with several semicolon-separated
 * sections, SelectSection ranks the quality against an ordered list of predicates, so an
 * unremarkable quality can get a section with less detail.
 */
namespace BriviNex.EasyOpc.DataAccess.Formatting
{
#region Using Directives

using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Formatting;

#endregion

/// <summary>
/// Formatter for <see cref="DAQuality"/>.
/// Inherits from <see cref="CommonFormatter{TArg}"/>.
/// </summary>
/// <remarks>
/// Format strings supported: "F", "f", "G", "g".
/// Custom specifiers supported: "C()", "Cn()", "Ib", "Ig", "Iu", "L()", "Ln()", "N()", "S()", "Sn()", "Z()".
/// </remarks>
[CLSCompliant(true), ComVisible(false)]
public class DAQualityFormatter : CommonFormatter<DAQuality>
{
    /// <summary>
    /// Maps the first matching predicate to a section counted back from the end. With five
    /// sections, a bad quality gives index 0 and section 4, an uncertain one index 1 and section 3,
    /// a status other than GoodNonspecific index 2 and section 2, and a limit other than LimitOk
    /// index 3 and section 1. If nothing matches, index 4 (the predicate count) gives section 0.
    /// With a single section, Math.Max always yields 0.
    /// </summary>
    protected override int SelectSection(int count, DAQuality arg)
    {
        Contract.Requires<ArgumentOutOfRangeException>(count >= 1);
        Contract.Requires<ArgumentNullException>(arg != null, "arg");

        // Order matters here: a bad quality is also not good, so IsBad has to be tested first to
        // get a section of its own.
        var predicates = new Predicate<DAQuality>[] {
            quality => quality.IsBad,
            quality => !quality.IsGood,
            quality => quality.StatusBitField != DAStatusChoice.GoodNonspecific,
            quality => quality.LimitBitField != DALimitChoice.LimitOk
        };

        int predicateIndex = predicates.FindIndexOrCount(predicate => predicate(arg));
        return Math.Max(0, count - predicateIndex - 1);
    }

    public DAQualityFormatter()
    {
        DefaultFormat = "G";

        DefineStandardFormat(
            "F",
            "C S L (N)"
            );

        DefineStandardFormat(
            "f",
            "C S L"
            );

        // Sections 1 to 4 are identical, so only a good, nonspecific, limit-OK quality (section 0)
        // leaves out the limit.
        DefineStandardFormat(
            "G",
            "S (N);" +
            "S L (N);" +
            "S L (N);" +
            "S L (N);" +
            "S L (N)"
            );

        DefineStandardFormat(
            "g",
            "S;" +
            "S L;" +
            "S L;" +
            "S L;" +
            "S L"
            );

        // Specifiers ending in () take a parameter that is passed on as the value's format string,
        // while the bit-field specifiers call ToString without the format provider.
        DefineCustomSpecifier("C()",      (arg, parameter, formatProvider) => arg.QualityChoiceBitField.ToString(parameter));
        DefineCustomSpecifier("Cn()",     (arg, parameter, formatProvider) => arg.QualityChoiceBitFieldNumerical.ToString(parameter, formatProvider));
        DefineCustomSpecifier("Ib",       (arg, formatProvider) => arg.IsBad.ToString(formatProvider));
        DefineCustomSpecifier("Ig",       (arg, formatProvider) => arg.IsGood.ToString(formatProvider));
        DefineCustomSpecifier("Iu",       (arg, formatProvider) => arg.IsUncertain.ToString(formatProvider));
        DefineCustomSpecifier("L()",      (arg, parameter, formatProvider) => arg.LimitBitField.ToString(parameter));
        DefineCustomSpecifier("Ln()",     (arg, parameter, formatProvider) => arg.LimitBitFieldNumerical.ToString(parameter, formatProvider));
        DefineCustomSpecifier("N()",      (arg, parameter, formatProvider) => arg.NumericalValue.ToString(parameter, formatProvider));
        DefineCustomSpecifier("S()",      (arg, parameter, formatProvider) => arg.StatusBitField.ToString(parameter));
        DefineCustomSpecifier("Sn()",     (arg, parameter, formatProvider) => arg.StatusBitFieldNumerical.ToString(parameter, formatProvider));
        DefineCustomSpecifier("Z()",      (arg, parameter, formatProvider) => arg.StatusInfo.ToString(parameter));
    }
}
}
