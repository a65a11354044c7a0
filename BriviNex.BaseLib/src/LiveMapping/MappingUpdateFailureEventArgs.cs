/*
 * Carries the details of a failed mapping update: the exception that caused it and the mapping
 * source whose update failed. The constructor sets both values and rejects null for either.
 * Private setters keep them fixed afterwards. The expandable type converter lets a property grid
 * show the two properties.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.LiveMapping
{
    /// <summary>
    ///    Provides information about an error during an update.
    /// </summary>
    [Designable]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class MappingUpdateFailureEventArgs : EventArgs
    {
        /// <summary>
        ///    Initializes a new instance of the <see cref="MappingUpdateFailureEventArgs" /> class.
        /// </summary>
        public MappingUpdateFailureEventArgs([NotNull] Exception exception, [NotNull] AbstractMappingSource mappingSource)
        {
            // Both arguments are checked before anything is assigned, so no instance can hold a
            // null exception or source.
            if (exception == null) throw new ArgumentNullException(nameof(exception));
            if (mappingSource == null) throw new ArgumentNullException(nameof(mappingSource));
            Contract.EndContractBlock();

            // These are the only assignments; the private setters leave no way to change the
            // values later.
            Exception = exception;
            MappingSource = mappingSource;
        }

        /// <summary>
        ///    Exception.
        /// </summary>
        [NotNull]
        [Description("The exception that has caused the update failure.")]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public Exception Exception { get; private set; }

        /// <summary>
        ///    Mapping source for which the update has failed.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [Description("The mapping source for which the update has failed.")]
        [NotNull]
        public AbstractMappingSource MappingSource { get; private set; }
    }
}
