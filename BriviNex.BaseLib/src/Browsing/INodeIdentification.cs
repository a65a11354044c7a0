using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// Provides node identifications.
    /// </summary>
    /// <remarks>
    /// <para>Thread safety: None.</para>
    /// </remarks>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public interface INodeIdentification
    {
        /// <summary>
        /// Returns the String node ID of the specified node.
        /// This String can be used to facilitate navigation in the address space
        /// or in rare occasions even to directly access the node in the address space,
        /// provided that the address space knows how to interpret them.
        /// </summary>
        /// <param name="node">Node to extract the ID from. Must not be null.</param>
        /// <returns>Node ID corresponding to the specified node.</returns>
        [NotNull]
        string GetNodeId([NotNull] object node);

        /// <summary>
        /// Tests whether the specified node ID is well formed, i.e. no error message is returned.
        /// </summary>
        /// <param name="nodeId">String node ID to test. Must not be null.</param>
        /// <param name="errorMessage">Error message returned when the node ID is not well-formed.</param>
        /// <returns>True, if the node ID is well-formed.</returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        bool ValidateNodeId([NotNull] string nodeId, [CanBeNull] out string errorMessage);
    }
}
