#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

#endregion

namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// Arguments of the point update failure event.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PointUpdateFailureEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor. Initializes the object with the values supplied.
        /// </summary>
        /// <param name="exception">The exception that has caused the update failure.</param>
        /// <param name="pointBinding">A point binding for which the update has failed.</param>
        public PointUpdateFailureEventArgs([NotNull] Exception exception, [NotNull] PointBinding pointBinding)
        {
            // Contract
            // ReSharper disable ExceptionNotDocumented
            Contract.Requires<ArgumentNullException>(exception != null);
            // Both arguments are required, and the properties have private setters, so the event
            // args never carry a null exception or point binding once built.
            Contract.Requires<ArgumentNullException>(pointBinding != null);
            // ReSharper restore ExceptionNotDocumented

            Exception = exception;
            // No setter is exposed publicly, so the pair stays as supplied for the life of the
            // object.
            PointBinding = pointBinding;
        }

        /// <summary>
        /// The exception that has caused the update failure.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [Description("The exception that has caused the update failure.")]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public Exception Exception { get; private set; }

        /// <summary>
        /// A point binding for which the update has failed.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [Description("The point binding for which the update has failed.")]
        [NotNull]
        public PointBinding PointBinding { get; private set; }
    }
}
