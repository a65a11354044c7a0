using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Collections.Specialized
{
    /// <summary>
    /// A dictionary of objects keyed by strings.
    /// </summary>
    [ComVisible(false)]
    public class StringObjectDictionary : Dictionary<string, object>
    {
    }
}
