using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Extensions;
// ReSharper disable UnusedTypeParameter

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// Represents a wrapper over an existing <see cref="IBrowseable"/> object
    /// that adds ANY when browsing hosts.
    /// </summary>
    [ComVisible(false)]
    public class AddAnyHostBrowseable : DelegatingBrowseable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddAnyHostBrowseable"/> class.
        /// </summary>
        /// <param name="baseBrowseable">The base browseable.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AddAnyHostBrowseable([NotNull] IBrowseable baseBrowseable) : base(baseBrowseable)
        {
            Contract.Requires<ArgumentNullException>(baseBrowseable != null, "baseBrowseable");
        }

        /// <summary>
        /// Browses the leaf (non-branch) nodes beneath the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node whose children to browse.</param>
        /// <param name="nodeFilter">The node filter.</param>
        /// <param name="leaves">The browsed leaf (non-branch) nodes.</param>
        /// <param name="exceptions">The collection that receives potential exceptions thrown during browsing,
        /// or <c>null</c>.</param>
        public override void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves,
            out IEnumerable<Exception> exceptions)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            var hostBrowseNode = parentNode as HostBrowseNode;
            // The "any" host has no leaves of its own and stops here without calling the base.
            if ((hostBrowseNode != null) && hostBrowseNode.IsAny)
            {
                leaves = new List<object>();
                exceptions = new List<Exception>();
            }
            else
            {
                IEnumerable<object> leavesFromBase;
                base.BrowseLeaves(parentNode, nodeFilter, out leavesFromBase, out exceptions);
                // HostBrowseNode.Any is appended last under every parent except a network domain,
                // the same rule the computer wrapper follows.
                if (!(parentNode is NetworkDomainBrowseNode))
                    leaves = leavesFromBase.Append(HostBrowseNode.Any);
                else
                    leaves = leavesFromBase;
            }
        }
    }
}
