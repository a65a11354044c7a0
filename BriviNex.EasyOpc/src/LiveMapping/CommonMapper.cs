/*
 * Abstract base for mappers that narrows AbstractMapper's mapping provider and context template to
 * the common provider and context types. The constructors hand their arguments to the base first,
 * so their null checks run only after the base has received them. The two properties hide the base
 * ones with new. They cast on read, and the template setter rejects null before storing the value
 * in the base property.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.LiveMapping;

namespace BriviNex.EasyOpc.LiveMapping
{
    /// <summary>
    /// A base class for mapper components that can interact with OPC servers, targeting common attributes.
    /// </summary>
    [Designable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [ToolboxItem(false)]
    public abstract class CommonMapper : AbstractMapper
    {
        /// <summary>
        /// Protected constructor.
        /// </summary>
        protected CommonMapper([NotNull] CommonMappingProvider mappingProvider,
                               [CanBeNull] CommonMappingContext mappingContextTemplate)
          : base(mappingProvider, mappingContextTemplate)
        {
            // A null context template is accepted here, unlike the MappingContextTemplate setter.
            if (mappingProvider == null) throw new ArgumentNullException(nameof(mappingProvider));
        }

        /// <summary>
        /// Protected constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected CommonMapper([NotNull] IContainer container, [NotNull] CommonMappingProvider mappingProvider,
                               [CanBeNull] CommonMappingContext mappingContextTemplate)
          : base(container, mappingProvider, mappingContextTemplate)
        {
            // Both checks run after the base constructor has already been called with these
            // arguments.
            if (container == null) throw new ArgumentNullException(nameof(container));
            if (mappingProvider == null) throw new ArgumentNullException(nameof(mappingProvider));
        }

        /// <summary>
        /// A template for the mapping context.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [NotNull]
        public new CommonMappingContext MappingContextTemplate
        {
            // A value of another type stored through the base property would make this cast throw
            // InvalidCastException.
            get { return (CommonMappingContext) base.MappingContextTemplate; }
            set
            {
                // The setter refuses null even though the constructors accept a null template.
                if (value == null) throw new ArgumentNullException(nameof(value));
                base.MappingContextTemplate = value;
            }
        }

        /// <summary>
        /// A value provider specific to this component.
        /// </summary>
        [Browsable(false)]
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public new CommonMappingProvider MappingProvider
        {
            // Read-only here: the provider comes only from the constructor, and the cast relies on
            // the base holding a CommonMappingProvider.
            get { return (CommonMappingProvider) base.MappingProvider; }
        }
    }
}
