using System;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ObjectSpace
{
    /// <summary>
    /// Implements a back-end of a branch (a node that can contain child nodes).
    /// </summary>
    [CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IBranchBackEnd : INodeBackEnd
    {
        /// <summary>
        /// Adds a branch to the tree.
        /// </summary>
        /// <param name="name">Name of the child node. Must be unique within this branch.</param>
        [NotNull]
        IBranchBackEnd AddBranch([NotNull] string name);

        /// <summary>
        /// Adds a leaf to the tree.
        /// </summary>
        /// <param name="name">Name of the child node. Must be unique within this branch.</param>
        [NotNull]
        ILeafBackEnd AddLeaf([NotNull] string name);

        /// <summary>
        /// Removes all child nodes from the tree.
        /// </summary>
        void RemoveAllNodes();

        /// <summary>
        /// Removes the branch with the specified name.
        /// </summary>
        /// <param name="name">Name of the child node to be removed.</param>
        void RemoveBranch([NotNull] string name);

        /// <summary>
        /// Removes the leaf with the specified name.
        /// </summary>
        /// <param name="name">Name of the child node to be removed.</param>
        void RemoveLeaf([NotNull] string name);
    }
}
