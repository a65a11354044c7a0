using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.ComponentModel;


namespace BriviNex.BaseLib.LiveMapping
{
    /// <summary>
    /// Provides an abstract implementation of a mapping source.
    /// </summary>
    /// <remarks>
    /// There are several default implementations of this class available in this library realizing specific mapping sources.
    /// </remarks>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    public abstract class AbstractMappingSource
    {
        /// <summary>
        /// A set of all mappings associated with this <see cref="AbstractMappingSource"/> object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly HashSet<AbstractMapping> _mappings = new HashSet<AbstractMapping>();

        /// <summary>
        /// Gets a value indicating whether there are any mappings associated with this mapping source.
        /// </summary>
        [Description("Determines whether there are any mappings associated with this mapping source.")]
        [DefaultValue(false)]
        public bool HasMappings
        {
            // This reads the live set, so the result changes as mappings are added or removed.
            get { return _mappings.Count != 0; }
        }

        /// <summary>
        /// A sequence of all mappings associated with this mapping source.
        /// </summary>
        [NotNull]
        protected IEnumerable<AbstractMapping> Mappings
        {
            // The live set is exposed without a copy. Adding or removing mappings while a caller
            // enumerates it invalidates the enumeration.
            get { return _mappings; }
        }

        /// <summary>
        /// Adds a mapping and sets the <see cref="AbstractMapping.MappingSource"/> property of the associated mapping.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        internal void AddMapping([NotNull] AbstractMapping mapping)
        {
            // A mapping belongs to at most one source. It must be removed from its current source
            // before it can be added to another.
            if (mapping.MappingSource != null)
            {
                throw new MappingException(Resource1.AbstractMappingSource_AddMapping_AlreadyAssociated);
            }
            // The owner is set before the set is updated, so mapping.MappingSource == this holds
            // for every mapping in the set.
            mapping.MappingSource = this;
            _mappings.AddNew(mapping);
        }

        /// <summary>
        /// Removes a mapping.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        internal void RemoveMapping([NotNull] AbstractMapping mapping)
        {
            // Only the owning source may remove a mapping. Removing from the wrong source throws
            // and leaves both unchanged.
            if (mapping.MappingSource != this)
            {
                throw new MappingException(Resource1.AbstractMappingSource_RemoveMapping_NotAssociated);
            }
            _mappings.RemoveExisting(mapping);
            // The owner is cleared only after removal succeeds, so the mapping can then be added
            // to a source again.
            mapping.MappingSource = null;
        }
    }
}
