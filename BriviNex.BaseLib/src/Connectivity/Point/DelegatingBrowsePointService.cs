namespace BriviNex.BaseLib.Connectivity.Point
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Browsing;
    using System.Runtime.InteropServices;

    #endregion

    /// <summary>
    /// Browse point service, which delegates its calls to a specified point service.
    /// </summary>
    [ComVisible(false)]
    public class DelegatingBrowsePointService : IBrowsePointService, IOperatePointService
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance that delegates to the specified browse point service.
        /// </summary>
        public DelegatingBrowsePointService([NotNull] IBrowsePointService baseBrowsePointService)
        {
            // The base service is fixed at construction and never replaced, so every delegated
            // call can dereference it without a null check.
            Contract.Requires<ArgumentNullException>(baseBrowsePointService != null, nameof(baseBrowsePointService));

            this.BaseBrowsePointService = baseBrowsePointService;
        }

        #endregion

        #region Properties

        [NotNull]
        private IBrowsePointService BaseBrowsePointService { get; set; }

        #endregion

        #region IBrowsePointService Members

        /// <summary>
        /// Determines whether the specified point is supported.
        /// </summary>
        /// <param name="point">Point to check.</param>
        /// <returns>
        /// <see langword="true" /> if the point is supported; otherwise <see langword="false" />.
        /// </returns>
        public bool Supports(object point)
        {
            Contract.Requires<ArgumentNullException>(point != null, nameof(point));

            // This wrapper only adds the contract checks; the answer is always the base service's
            // answer, unchanged.
            bool result = BaseBrowsePointService.Supports(point);
            return result;
        }

        /// <summary>
        /// Creates new <see cref="IBrowseable"/> object using the given root node object.
        /// </summary>
        /// <param name="rootNode">A root node object.</param>
        /// <returns>
        /// A newly created <see cref="IBrowseable"/> object.
        /// </returns>
        public IBrowseable CreateBrowseable(object rootNode)
        {
            Contract.Requires<ArgumentNullException>(rootNode != null, nameof(rootNode));
            // This promises a non-null browseable, so the wrapper relies on the base service never
            // returning null from CreateBrowseable.
            Contract.Ensures(Contract.Result<IBrowseable>() != null);

            IBrowseable result = BaseBrowsePointService.CreateBrowseable(rootNode);
            return result;
        }

        /// <summary>
        /// Determines whether the specified node is a point node.
        /// </summary>
        /// <param name="node">Node object to examine.</param>
        /// <returns>
        /// <see langword="true" /> if the specified node object represents a point; otherwise <see langword="false" />.
        /// </returns>
        public bool IsPointNode(object node)
        {
            Contract.Requires<ArgumentNullException>(node != null, nameof(node));

            bool result = BaseBrowsePointService.IsPointNode(node);
            return result;
        }

        /// <summary>
        /// Returns a collection of node objects forming a hierarchical "path" to the given <paramref name="point"/>.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns>
        /// The collection of node objects forming the hierarchical path to the <paramref name="point"/>.
        /// </returns>
        public IEnumerable<object> NodePathFromPoint(object point)
        {
            // Unlike the other members, no null check is made on point here, so a null is passed
            // straight through to the base service.
            IEnumerable<object> result = BaseBrowsePointService.NodePathFromPoint(point);
            return result;
        }

        /// <summary>
        /// Returns the point that corresponds to the given hierarchical node path.
        /// </summary>
        /// <param name="nodePath">The node path.</param>
        /// <returns>
        /// The point corresponding to the <paramref name="nodePath"/>.
        /// </returns>
        public object PointFromNodePath(IEnumerable<object> nodePath)
        {
            // ReSharper disable PossibleMultipleEnumeration

            // Contract
            Contract.Requires<ArgumentNullException>(nodePath != null, nameof(nodePath));
            // ForAll walks nodePath once for the check and the base service walks it again, so a
            // lazy sequence will be evaluated twice.
            Contract.Requires(Contract.ForAll(nodePath, o => o != null));

            // Implementation
            object result = BaseBrowsePointService.PointFromNodePath(nodePath);
            return result;

            // ReSharper restore PossibleMultipleEnumeration
        }

        #endregion
    }
}
