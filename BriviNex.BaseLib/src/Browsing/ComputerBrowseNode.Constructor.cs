using JetBrains.Annotations;
using BriviNex.BaseLib.Network;

namespace BriviNex.BaseLib.Browsing
{
    partial class ComputerBrowseNode
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="computerElement">The computer information element; its machine name becomes the node's.</param>
        public ComputerBrowseNode([NotNull] ComputerElement computerElement)
            : this(computerElement.MachineName, computerElement)
        {
        }
    }
}
