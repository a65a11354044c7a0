namespace BriviNex.BaseLib.LiveBinding
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Annotations;
    using System.Runtime.InteropServices;

    #endregion

    /// <summary>
    /// Provides data for the <see cref="PointBinding.PointNotSupported"/> event.
    /// </summary>
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [CLSCompliant(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    [ComVisible(false)]
    public class PointNotSupportedEventArgs : EventArgs
    {
        // =========================================================================

        #region Constructors

        /// <summary>
        /// Main constructor.
        /// </summary>
        /// <param name="pointBinding">Provides the point binding whose point is not supported.</param>
        public PointNotSupportedEventArgs([NotNull] PointBinding pointBinding)
        {
            // Contract
            Contract.Requires<ArgumentNullException>(pointBinding != null, nameof(pointBinding));

            // The binding is required and is set only here; the private setter keeps it fixed for
            // the life of the event data.
            this.PointBinding = pointBinding;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Provides the point binding whose point is not supported.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport",
            Justification = AnnotationConstants.AnnotatorJustification)]
        [Description("The point binding whose point is not supported.")]
        public PointBinding PointBinding { get; private set; }

        #endregion
    }
}
