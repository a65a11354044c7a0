using System.Collections.Generic;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Browsing
{
    partial class RootedBrowseable
    {
        /// <summary>
        /// Initializes a new instance that browses only beneath the given root nodes and the nodes found under them.
        /// </summary>
        /// <param name="baseBrowseable">The base browseable.</param>
        /// <param name="rootNodes">The nodes browsing starts from.</param>
        public RootedBrowseable([NotNull] IBrowseable baseBrowseable, [NotNull] IEnumerable<object> rootNodes)
            : base(baseBrowseable, node => false)
        {
            serialize = new object();
            knownNodes = new HashSet<object>(rootNodes);
            ParentNodePredicate = IsKnownNode;
        }
    }
}
