namespace BriviNex.BaseLib.IO
{
	/// <summary>
	///   File and stream I/O.
	/// </summary>
	internal class NamespaceDoc
	{
	}
}
