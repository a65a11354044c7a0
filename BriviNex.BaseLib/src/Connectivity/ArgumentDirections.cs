using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Connectivity
{
	/// <summary>
	/// Specifies the direction of arguments of methods between the caller and the target.
	/// </summary>
	[ComVisible(false)]
	[CLSCompliant(true)]
	[DesignableAttribute(true)]
	[Description("Arguments directions.")]
	[Flags]
	public enum ArgumentDirections
	{
		/// <summary>
		/// No direction.
		/// </summary>
		[Description("No direction.")]
		None = 0,

		/// <summary>
		/// The argument is a result.
		/// </summary>
		[Description("The argument is a result.")]
		Result = 1,

		/// <summary>
		/// The arguments is an input.
		/// </summary>
		[Description("The arguments is an input.")]
		Input = 2,

		/// <summary>
		/// The argument is an output.
		/// </summary>
		[Description("The argument is an output.")]
		Output = 4,

		/// <summary>
		/// The arguments is an input/output.
		/// </summary>
		[Description("The arguments is an input/output.")]
		InputOutput = Input | Output,
	}
}
