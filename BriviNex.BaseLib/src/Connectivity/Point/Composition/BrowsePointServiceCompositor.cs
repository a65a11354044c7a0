using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Browsing.Extensions;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Connectivity.Point.Composition
{
	/// <summary>
	/// Compositor that combines multiple browse point services.
	/// </summary>
	[Facet("BriviNex.BaseLib.Forms.Connectivity.Browsing.BrowsePointServiceCompositorNodePresentation, BriviNex.BaseLibForms, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "BriviNex.BaseLib.Forms.Browsing.INodePresentation, BriviNex.BaseLibForms, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
	[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
#if !WindowsCE
	[ComVisible(false)]
#endif
	[CLSCompliant(true)]
	public class BrowsePointServiceCompositor : OperatePointServiceCompositor<IBrowsePointService>, IBrowsePointService
	{
		#region Construction

		/// <summary>
		/// Constructor.
		/// </summary>
		public BrowsePointServiceCompositor()
		{
			BrowseableDictionary = new Dictionary<IBrowsePointService, IBrowseable>();
		}

		#endregion

		#region Implementation of IBrowsePointService

		/// <summary>
		/// Creates a browseable from the specified browsing start.
		/// </summary>
		/// <param name="rootNode">The root node.</param>
		/// <returns></returns>
		public IBrowseable CreateBrowseable(object rootNode)
		{
		    var contractValueOfRootNode = rootNode;
		    if (contractValueOfRootNode == null) throw new ArgumentNullException("rootNode");

        	var emptyBrowseable = new EnumeratedBrowseable(Interfaces, Enumerable.Empty<object>());
			var compositeBrowsable = new CompositeBrowseable();
			foreach (var pair in BrowseableDictionary)
			{
				var browseable = pair.Value;
				compositeBrowsable.AddAssociation(typeof(object), browseable);
			}
			return compositeBrowsable.Extend(rootNode, emptyBrowseable);
		}

		/// <summary>
		/// Determines whether the specified node is a node representing a point.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <returns>
		/// <b>true</b> if the node represents a point; <b>false</b> otherwise.
		/// </returns>
		public bool IsPointNode(object node)
		{
			var contractValueOfNode = node;
			if (contractValueOfNode == null) throw new ArgumentNullException("node");

			bool result = BrowseableDictionary.Keys.Any(
				browsePointService => browsePointService.IsPointNode(node));
			return result;
		}

		/// <summary>
		/// Enumerates the node path of a point.
		/// </summary>
		/// <param name="point">The point.</param>
		/// <returns>Node path from the point.</returns>
		public IEnumerable<object> NodePathFromPoint(object point)
		{
			var browsePointService = (point == null) ? Interfaces.FirstOrDefault() : GetInterface(point);
			if (browsePointService == null)
				return Enumerable.Empty<object>();

			return EnumerableUtilities.One(browsePointService).Concat(browsePointService.NodePathFromPoint(point));
		}

		/// <summary>
		/// Returns a point from a node path.
		/// </summary>
		/// <param name="nodePath">The node path.</param>
		/// <returns>The point.</returns>
		public object PointFromNodePath(IEnumerable<object> nodePath)
		{
			var contractValueOfNodePath = nodePath;
			if (contractValueOfNodePath == null) throw new ArgumentNullException("nodePath");
			Contract.Requires(Contract.ForAll(nodePath, o => o != null));

			var browsePointService = (IBrowsePointService)nodePath.First();
			var point = browsePointService.PointFromNodePath(nodePath.Skip(1));
			return point;
		}

		#endregion
        #region Protected Properties

        /// <summary>
        /// Gets the browseable dictionary.
        /// </summary>
        /// <value>
        /// The browseable dictionary.
        /// </value>
		[field: NonSerialized]
        [NotNull]
        protected Dictionary<IBrowsePointService, IBrowseable> BrowseableDictionary { get; private set; }

        #endregion // Properties

        #region Protected Methods

        /// <summary>
        /// Overrides the <see cref="CompositorBase{TInterface}.AfterAdd" /> method.
        /// Initializes a browseable node enumerator.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void AfterAdd(IBrowsePointService service)
        {
            var contractValueOfService = service;
            if (contractValueOfService == null) throw new ArgumentNullException("service");

            // Call the base class method to do "standard" things.
            base.AfterAdd(service);

        	var rootNode = service;
        	var browseable = service.CreateBrowseable(rootNode);
			BrowseableDictionary.AddNew(service, browseable.Root(rootNode));
        }

        /// <summary>
        /// Overrides the <see cref="CompositorBase{TInterface}.BeforeRemove" /> method.
        /// </summary>
        protected override void BeforeRemove(IBrowsePointService service)
        {
            var contractValueOfService = service;
            if (contractValueOfService == null) throw new ArgumentNullException("service");

            // Call the base class method to do "standard" things.
            base.BeforeRemove(service);

            BrowseableDictionary.RemoveExisting(service);
        }

        #endregion
    }
}
