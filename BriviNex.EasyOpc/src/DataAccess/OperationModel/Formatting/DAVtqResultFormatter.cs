/*
 * Extends OperationResultFormatter with standard formats and two specifiers for a DAVtqResult.
 * Success sections end with the VTQ and failure sections leave it out, while choosing a section is
 * left to the base class.
 */
namespace BriviNex.EasyOpc.DataAccess.OperationModel.Formatting
{
#region Using Directives

using System.Runtime.InteropServices;

using BriviNex.BaseLib.OperationModel.Formatting;
using BriviNex.BaseLib.Utilities;

#endregion

/// <summary>
/// Class that defines text formatting of <see cref="DAVtqResult"/> in operation model.
/// Inherits from <see cref="OperationResultFormatter"/>.
/// </summary>
/// <remarks>
/// Format strings supported: "F", "f", "G", "g".
/// Custom specifiers supported: "V()", "Z()".
/// </remarks>
[ComVisible(false)]
public class DAVtqResultFormatter : OperationResultFormatter
{
    public DAVtqResultFormatter()
    {
        DefaultFormat = "G";

        DefineStandardFormat(
            "F",
            "Success C (0xC(X8)): Mb (Dc diagnostics)\\; V" + ";" +
            "*** Failure: C (0xC(X8)): Mb (Dc diagnostics)\\; V" + ";" +
            "*** Failure: C (0xC(X8)): Mb (Dc diagnostics)\\; V"
            , true
            );

        // In V(g), the g is the parameter of the V() specifier, so it reaches
        // StringUtilities.FormatObject together with the VTQ.
        DefineStandardFormat(
            "f",
            "Success C: Mb (Dc diagnostics)\\; V(g)" + ";" +
            "*** Failure: C: Mb (Dc diagnostics)\\; V(g)" + ";" +
            "*** Failure: C: Mb (Dc diagnostics)\\; V(g)"
            , true
            );

        // G has five sections, against three in F and four in g; only the sections that begin with
        // Success append the VTQ.
        DefineStandardFormat(
            "G",
            "Success\\; V"                  + ";" +
            "Success (Dc diagnostics)\\; V" + ";" +
            "Success C (0xC(X8))\\; V"      + ";" +
            "*** Failure: Mb"               + ";" +
            "*** Failure C (0xC(X8)): Mb"
            , true
            );

        DefineStandardFormat(
            "g",
            "Success\\; V(g)" + ";" +
            "Success C\\; V(g)" + ";" +
            "*** Failure: Mb" + ";" +
            "*** Failure C: Mb"
            , true
            );

        // Both specifiers cast the argument to DAVtqResult, so using them on any other result type
        // throws InvalidCastException.
        DefineCustomSpecifier("V()", (arg, parameter, formatProvider) => StringUtilities.FormatObject(formatProvider, parameter, ((DAVtqResult)arg).Vtq));
        DefineCustomSpecifier("Z()", (arg, parameter, formatProvider) => ((DAVtqResult)arg).StatusInfo.ToString(parameter));
    }
}
}
