namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
	/// <summary>
	/// Namespace containing <see cref="DAMap"/> data mapping class and related classes to allow generic
	/// data mapping.
	/// </summary>
	internal class NamespaceDoc
	{
	}
}
