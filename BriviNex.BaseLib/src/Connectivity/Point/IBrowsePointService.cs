using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Connectivity.Point.Composition;

namespace BriviNex.BaseLib.Connectivity.Point
{
	/// <summary>
	/// Ability to browse and operate on points with specified point identification.
	/// </summary>
	[CLSCompliant(true)]
	[InterfaceCompositor(typeof(BrowsePointServiceCompositor))]
	[ComVisible(false)]
	public interface IBrowsePointService : IOperatePointService
	{
		#region Methods

		/// <summary>
		/// Creates an instance of <see cref="IBrowseable"/> algorithms that operate on the Point service.
		/// </summary>
		/// <param name="rootNode">
		///    Root node of the browse navigator, i.e. node A of the browseable tree that corresponds to point X after
		///    the browsing path leading from the root of the tree to node A was converted to point name X.
		/// </param>
		/// <returns>
		///    An instance of the browseable object.
		/// </returns>
		[NotNull]
		IBrowseable CreateBrowseable(
			[NotNull] object rootNode);

		/// <summary>
		/// Indicates whether a browsing navigator node can result in point rather than in container.
		/// </summary>
		/// <param name="node">
		///    Node of the browse navigator.
		/// </param>
		bool IsPointNode(
			[NotNull] object node);

		/// <summary>
		/// Returns a sequence of nodes that represents the path from the root of browsing navigator to the specified node.
		/// </summary>
		/// <param name="point">
		///    Object that identifies the point in a server.
		/// </param>
		[NotNull]
		IEnumerable<object> NodePathFromPoint(
			[CanBeNull] object point);

		/// <summary>
		/// Returns a point object from specified path of browsing navigator nodes.
		/// </summary>
		/// <param name="nodePath">
		///    Browse path, i.e. an ordered set of node objects.
		/// </param>
		[CanBeNull]
		object PointFromNodePath(
			[NotNull] IEnumerable<object> nodePath);

		#endregion // Methods
	}
}
