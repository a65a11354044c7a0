namespace BriviNex.EasyOpc.DataAccess.OperationModel.Formatting
{
/// <summary>
/// This namespace contains classes that define text formatting of certain EasyOPC.NET data types
/// in the operation model, especially those in the <see cref="BriviNex.EasyOpc.DataAccess.OperationModel"/> namespace.
/// They are defined operation in addition to those in <see cref="BriviNex.BaseLib.OperationModel.Formatting"/>,
/// that define text formatting of more generic operation model data types.
/// </summary>
[System.Runtime.CompilerServices.CompilerGenerated()]
class NamespaceDoc
{
}
}
