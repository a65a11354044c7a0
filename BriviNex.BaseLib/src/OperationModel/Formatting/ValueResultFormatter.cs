/*
 * Formats ValueResult objects by reusing the base result formatter and redefining its four
 * standard formats. Success sections also print the value, and in F and G its type in braces,
 * while failure sections stay unchanged. Section choice is inherited: for G, a plain success
 * matches no predicate, giving index 5-4-1=0, and a failure with a nonzero code gives 5-0-1=4.
 */
#region Using directives

using System.Runtime.InteropServices;

using BriviNex.BaseLib.Utilities;

#endregion

namespace BriviNex.BaseLib.OperationModel.Formatting
{
    /// <summary>
    /// Can be used to format a <see cref="ValueResult"/> object.
    /// </summary>
    [ComVisible(false)]
    public class ValueResultFormatter : OperationResultFormatter
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ValueResultFormatter()
        {
            // Default format
            DefaultFormat = "G";

            // Standard formats
            DefineStandardFormat("F", string.Join(";", new[]
            {
                "Success C (0xC(X8)): Mb (Dc diagnostics)\\; V {Vt}",
                "*** Failure: C (0xC(X8)): Mb (Dc diagnostics)\\; V {Vt}",
                "*** Failure: C (0xC(X8)): Mb (Dc diagnostics)\\; V {Vt}"
            }), true);
            DefineStandardFormat("f", string.Join(";", new[]
            {
                "Success C: Mb (Dc diagnostics)\\; V",
                "*** Failure: C: Mb (Dc diagnostics)\\; V",
                "*** Failure: C: Mb (Dc diagnostics)\\; V"
            }), true);
            // The doubled backslash yields "\;", so that semicolon stays literal text rather than
            // splitting sections, which are joined with ";".
            DefineStandardFormat("G", string.Join(";", new[]
            {
                "Success\\; V {Vt}",
                "Success (Dc diagnostics)\\; V {Vt}",
                "Success C (0xC(X8))\\; V {Vt}",
                "*** Failure: Mb",
                "*** Failure C (0xC(X8)): Mb"
            }), true);
            DefineStandardFormat("g", string.Join(";", new[]
            {
                "Success\\; V",
                "Success C\\; V",
                "*** Failure: Mb",
                "*** Failure C: Mb"
            }), true);

            // Custom specifiers
            this.DefineCustomSpecifier<ValueResult>("V()", (arg, parameter, formatProvider) => StringUtilities.FormatValue(formatProvider, parameter, arg.Value));
            // Vt takes no parameter, unlike V(), so the value type is always formatted with a null
            // format.
            this.DefineCustomSpecifier<ValueResult>("Vt", (arg, formatProvider) => StringUtilities.FormatObject(formatProvider, null, arg.ValueType));
        }
    }
}
