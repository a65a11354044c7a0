using System;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.EasyOpc.DataAccess.AddressSpace;

namespace BriviNex.EasyOpc.DataAccess
{
    partial class DANodeDescriptor
    {
        /// <summary>
        /// Initializes an instance from the node path, item identifier and browse path of a node element.
        /// </summary>
        /// <param name="nodeElement">Node element, as returned by browsing.</param>
        public DANodeDescriptor([NotNull] DANodeElement nodeElement)
            : base(nodeElement.NodePath, nodeElement.ItemId, nodeElement.BrowsePath?.Clone())
        {
            Contract.Requires<ArgumentNullException>(nodeElement != null, nameof(nodeElement));
        }
    }
}
