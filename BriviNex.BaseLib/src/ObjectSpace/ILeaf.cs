using System;

namespace BriviNex.BaseLib.ObjectSpace
{
    /// <summary>
    /// Represents a leaf, a node that contains no child nodes.
    /// </summary>
    [CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface ILeaf
    {
    }
}
