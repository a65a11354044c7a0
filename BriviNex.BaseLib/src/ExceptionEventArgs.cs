using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Event arguments that carry an exception.
    /// </summary>
    [ComVisible(false)]
    public class ExceptionEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionEventArgs"/> class.
        /// </summary>
        public ExceptionEventArgs([CanBeNull] Exception exception)
        {
            Exception = exception;
        }

        /// <summary>
        /// Gets the exception.
        /// </summary>
        [CanBeNull]
        public Exception Exception { get; private set; }
    }
}
