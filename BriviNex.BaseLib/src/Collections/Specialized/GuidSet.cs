using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Collections.Specialized
{
    /// <summary>
    /// A set of GUIDs.
    /// </summary>
    [ComVisible(false)]
    public class GuidSet : HashSet<Guid>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GuidSet"/> class that holds the given GUIDs.
        /// </summary>
        public GuidSet([NotNull] IEnumerable<Guid> guids)
            : base(guids)
        {
        }
    }
}
