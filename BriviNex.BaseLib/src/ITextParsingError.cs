using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Represents an error in text parsing.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public interface ITextParsingError : IGenericError
    {
    }
}
