using System;

namespace BriviNex.BaseLib.ObjectSpace
{
    /// <summary>
    /// Implements a back-end of a leaf (a node that contains no child nodes).
    /// </summary>
    [CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface ILeafBackEnd : INodeBackEnd
    {
    }
}
