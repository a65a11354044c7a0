using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Linking;

namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// Represents arguments passed in events that report a failure to link an event source.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class EventLinkingErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="memberLinkingException">The exception that the linking failed with.</param>
        public EventLinkingErrorEventArgs([NotNull] MemberLinkingException memberLinkingException)
        {
            Contract.Requires<ArgumentNullException>(memberLinkingException != null, "memberLinkingException");

            MemberLinkingException = memberLinkingException;
        }

        /// <summary>
        /// Gets the exception that the linking failed with.
        /// </summary>
        [Description("The exception that the linking failed with.")]
        [NotNull]
        public MemberLinkingException MemberLinkingException { get; private set; }
    }
}
