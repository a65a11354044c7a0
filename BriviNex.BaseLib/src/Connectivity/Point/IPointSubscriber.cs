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
	/// Ability to obtain callbacks upon change of point values.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(false)]
	public interface IPointSubscriber : IPointActor
	{
		#region Methods

		/// <summary>
		/// <para>
		///    Creates a point subscription that obtains callbacks when the point value on a server changes.
		///    May take a while and involve network communications.
		/// </para>
		/// </summary>
		/// <param name="state">
		///    State object that will be passed back to the client upon callbacks.
		/// </param>
		/// <param name="point">
		///    Point that identifies the item on a server; see remarks.
		/// </param>
		/// <param name="parameters">
		///    Miscellaneous parameters that affect the subscription; see remarks.
		/// </param>
		/// <param name="arguments">
		///    Arguments used in creating the subscription.
		///    Implementation-dependent info may be supplied here, even the subscription context (handle).
		///    In the point subscription case, the argument parameter must typically be
		///    an instance of <see cref="SubscriptionArguments" /> class.
		/// </param>
		int Subscribe(
			[CanBeNull] object state,
			[NotNull] object point,
			[NotNull] object parameters,
			[NotNull] object arguments);

		/// <summary>
		/// Cancels a point subscription initiated previously by the <see cref="IPointSubscriber.Subscribe" /> method.
		/// May take a while and involve network communications.
		/// </summary>
		/// <param name="handle">
		///    Subscription handle.
		/// </param>
		void Unsubscribe(
			int handle);

		#endregion // Methods
		#region Events

		/// <summary>
		/// Event that is raised when a point changes on a server under the scope of this instance.
		/// </summary>
		event EventHandler<PointChangedEventArgs> PointChanged;

		#endregion // Events
	}
}
