using System.Diagnostics.CodeAnalysis;

namespace BriviNex.BaseLib.Shell
{
/// <summary>
/// This class contains only documentation for the <see cref="BriviNex.BaseLib.Shell">BriviNex.BaseLib.Shell</see> namespace.
/// </summary>
internal class NamespaceDoc
{
}

} // namespace BriviNex.BaseLib.Shell
