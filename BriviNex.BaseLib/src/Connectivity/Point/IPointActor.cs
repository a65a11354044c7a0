using System;
using JetBrains.Annotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Connectivity.Point
{
	/// <summary>
	/// An object that acts on one or more points.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(false)]
	public interface IPointActor
	{
		#region Properties

		/// <summary>
		/// Determines whether the object has been frozen.
		/// </summary>
		bool IsFrozen { get; }

		#endregion // Properties
		#region Methods

		/// <summary>
		/// Freezes the object, to allow for faster repeated invoking of the object's methods.
		/// </summary>
		void Freeze();

		/// <summary>
		/// Thaws a frozen object, i.e. attempts to remove a temporary state of the object that was made by invoking the <see cref="Freeze"/> method.
		/// </summary>
		void Thaw();

		#endregion // Methods
	}
}
