// ReSharper disable once UnusedMember.Global

namespace BriviNex.EasyOpc.DataAccess
{
	// ReSharper disable RedundantNameQualifier
	internal class NamespaceDoc
	{
		/// <summary>
		/// This type only gives the namespace a place for its documentation and is not used at run
		/// time.
		/// </summary>
		public NamespaceDoc() { }
	}
	// ReSharper restore RedundantNameQualifier
}
