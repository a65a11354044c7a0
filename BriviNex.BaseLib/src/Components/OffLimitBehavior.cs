using System.CodeDom;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Components
{
	/// <summary>Defines what to do when the value is set to be out of limits.</summary>
	[ComVisible(false)]
	[DesignableAttribute]
	public enum OffLimitBehavior
	{
		/// <summary>Set the value as is.</summary>
		Normal = 0,

		/// <summary>Throw an exception.</summary>
		Error = 1,

		/// <summary>Replace the value with an appropriate limit.</summary>
		Clamp = 2,
	}
}
