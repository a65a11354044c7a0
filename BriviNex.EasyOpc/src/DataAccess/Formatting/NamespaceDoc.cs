namespace BriviNex.EasyOpc.DataAccess.Formatting
{
/// <summary>
/// This namespace contains classes that define text formatting of certain EasyOPC.NET data types,
/// especially those in the <see cref="BriviNex.EasyOpc.DataAccess"/> namespace.
/// They are defined operation in addition to those in <see cref="BriviNex.BaseLib.Formatting"/>, that define
/// text formatting of more generic .NET Framework's data types.
/// </summary>
[System.Runtime.CompilerServices.CompilerGenerated()]
class NamespaceDoc
{
}
}
