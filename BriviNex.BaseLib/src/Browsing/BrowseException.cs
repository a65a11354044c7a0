using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// The exception that describes an error that has occurred while browsing.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public class BrowseException : Exception
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">Message describing the error.</param>
        public BrowseException([CanBeNull] string message)
            : base(message)
        {
        }
    }
}
