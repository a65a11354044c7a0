using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Network
{
    /// <summary>
    /// The exception that is thrown when a network management function fails.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public class NetworkManagementException : Exception
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">Message describing the error.</param>
        public NetworkManagementException([CanBeNull] string message)
            : base(message)
        {
        }
    }
}
