using System;
using JetBrains.Annotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Connectivity.Point.Composition;

namespace BriviNex.BaseLib.Connectivity.Point
{
	/// <summary>
	/// Ability to write point values to a synchronous or asynchronous data source.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(false)]
	public interface IPointWriter : IPointActor
	{
		#region Methods

		/// <summary>
		/// Writes to a point. In general, this method may involve network communication and can take a long time.
		/// </summary>
		/// <param name="point">
		///    Point that identifies the item on a server; see remarks.
		/// </param>
		/// <param name="parameters">
		///    Miscellaneous parameters that affect the writing; see remarks.
		/// </param>
		/// <param name="arguments">
		///    Arguments used in this write operation.
		///    Implementation-dependent info may be supplied here, including the result of the write.
		///    In this write case, the argument parameter must not be null.
		///    Typically, it will be an instance of <see cref="WriteArguments" /> class.
		/// </param>
		/// <remarks>
		///    <para>
		///       You can reuse a single argument instance for multiple calls of many of the point service's methods,
		///       even for read and write operations.
		///    </para>
		/// </remarks>
		void Write(
			[NotNull] object point,
			[NotNull] object parameters,
			[NotNull] object arguments);

		#endregion // Methods
	}
}
