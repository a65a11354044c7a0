using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Collections.Specialized
{
    /// <summary>
    /// A list of strings.
    /// </summary>
    [ComVisible(false)]
    [Serializable]
    public class StringCollection : Collection<string>
    {
        /// <summary>
        /// Initializes a new, empty instance of the <see cref="StringCollection"/> class.
        /// </summary>
        public StringCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StringCollection"/> class that holds a copy of the given strings.
        /// </summary>
        public StringCollection([NotNull] IEnumerable<string> strings)
            : base(new List<string>(strings))
        {
        }
    }
}
