using System;
using JetBrains.Annotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.ComponentModel
{
	/// <summary>
	/// Enables a custom <see cref="ExtenderEventProvider"/> class to provide extended properties using one or more extender objects.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(false)]
	public interface IExtenderEventProvider
	{
		#region Methods

		/// <summary>
		/// Determines whether the provider can extend the specified object.
		/// </summary>
		/// <param name="extendee">
		///    The object to be extended.
		/// </param>
		bool CanExtend(
			[NotNull] object extendee);

		#endregion // Methods
	}
}
