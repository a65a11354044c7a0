using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel
{
    /// <summary>
    /// Exception resulting from an extender provider that cannot provide a property for an object.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public class ExtenderProviderException : Exception
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">Message describing the error.</param>
        /// <param name="extenderProvider">The extender provider that has failed.</param>
        public ExtenderProviderException([NotNull] [LocalizationRequired] string message, [CanBeNull] IExtenderProvider extenderProvider)
            : base(message)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");

            ExtenderProvider = extenderProvider;
        }

        /// <summary>
        /// Gets the extender provider that has failed.
        /// </summary>
        [CanBeNull]
        public IExtenderProvider ExtenderProvider { get; private set; }
    }
}
