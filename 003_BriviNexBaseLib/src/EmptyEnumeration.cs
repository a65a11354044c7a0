using System;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// An enumeration without members. Its zero value is the code of an error that denotes no error.
    /// </summary>
    [CLSCompliant(true)]
    public enum EmptyEnumeration
    {
    }
}
