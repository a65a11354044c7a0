using System;
using JetBrains.Annotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Connectivity.Point.Composition;

namespace BriviNex.BaseLib.Connectivity.Point
{
	/// <summary>
	/// An object that can operate on a universe of points.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(false)]
	public interface IOperatePointService
	{
		#region Methods

		/// <summary>
		/// Determines whether the instance does support specified point.
		/// </summary>
		/// <param name="point">
		///    Point to check.
		/// </param>
		bool Supports(
			[NotNull] object point);

		#endregion // Methods
	}
}
