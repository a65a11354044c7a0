namespace BriviNex.BaseLib.ComponentModel.Extensions
{
	/// <summary>
	/// Empty class that carries the namespace documentation; it holds no behaviour.
	/// </summary>
	internal class NamespaceDoc
	{
		// ReSharper disable once EmptyConstructor
		public NamespaceDoc()
		{
		}
	}
}
