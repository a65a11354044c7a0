/*
 * Formats a DAVtq as text, showing its value, timestamp and quality, through standard formats and
 * custom specifiers registered in the constructor. For two-section formats, it picks a shorter
 * section when the VTQ has no value.
 */
namespace BriviNex.EasyOpc.DataAccess.Formatting
{
#region Using Directives

using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Formatting;
using BriviNex.BaseLib.Utilities;

#endregion

/// <summary>
/// Formatter for <see cref="DAVtq"/>.
/// Inherits from <see cref="CommonFormatter{TArg}"/>.
/// </summary>
/// <remarks>
/// Format strings supported: "F", "f", "G", "g".
/// Custom specifiers supported: "Hv", "Q()", "T()", "Tl()", "V()", "Vt".
/// </remarks>
[CLSCompliant(true), ComVisible(false)]
public class DAVtqFormatter : CommonFormatter<DAVtq>
{
    /// <summary>
    /// With two sections, a VTQ without a value matches the predicate at index 0 and gets section
    /// 1, which leaves out the value. A VTQ with a value gives index 1 (the predicate count) and
    /// section 0. One-section formats always get section 0.
    /// </summary>
    protected override int SelectSection(int count, DAVtq arg)
    {
        Contract.Requires<ArgumentOutOfRangeException>(count >= 1);
        Contract.Requires<ArgumentNullException>(arg != null, "arg");

        var predicates = new Predicate<DAVtq>[] {
            vtq => !vtq.HasValue // Undefined
        };

        int predicateIndex = predicates.FindIndexOrCount(predicate => predicate(arg));
        return Math.Max(0, count - predicateIndex - 1);
    }

    public DAVtqFormatter()
    {
        DefaultFormat = "G";

        // A bare semicolon splits sections, while the escaped one is printed as a literal between
        // the timestamp and the quality.
        DefineStandardFormat(
            "F",
            "V {Vt} @T\\; Q"
            );

        DefineStandardFormat(
            "f",
            "V @T\\; Q"
            );

        DefineStandardFormat(
            "G",
            "V {Vt} @T\\; Q;" +
            "@T\\; Q"
            );

        DefineStandardFormat(
            "g",
            "V @T\\; Q;" +
            "@T\\; Q"
            );

        DefineCustomSpecifier("Hv", (arg, formatProvider) => arg.HasValue.ToString(formatProvider));
        DefineCustomSpecifier("Q()", (arg, parameter, formatProvider) => arg.Quality.ToString(parameter, formatProvider));
        DefineCustomSpecifier("T()", (arg, parameter, formatProvider) => arg.Timestamp.ToString(parameter, formatProvider));
        DefineCustomSpecifier("Tl()", (arg, parameter, formatProvider) => arg.TimestampLocal.ToString(parameter, formatProvider));
        // V() passes its parameter and the value to StringUtilities.FormatValue, while Vt formats
        // the value type with a null format string.
        DefineCustomSpecifier("V()", (arg, parameter, formatProvider) => StringUtilities.FormatValue(formatProvider, parameter, arg.Value));
        DefineCustomSpecifier("Vt", (arg, formatProvider) => StringUtilities.FormatObject(formatProvider, (string)null, arg.ValueType));
    }
}
}
