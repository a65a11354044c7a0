using System;

namespace BriviNex.BaseLib.Facets
{
    /// <summary>
    /// Associates a facet (such as a user interface content) with the marked type.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class FacetAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FacetAttribute"/> class.
        /// </summary>
        /// <param name="facetTypeName">The assembly-qualified name of the type that implements the facet.</param>
        /// <param name="facetInterface">The interface that the facet implements.</param>
        /// <param name="facetId">The identifier of the facet.</param>
        public FacetAttribute(string facetTypeName, Type facetInterface, string facetId)
        {
            FacetTypeName = facetTypeName;
            FacetInterface = facetInterface;
            FacetId = facetId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FacetAttribute"/> class, for a facet whose interface is in
        /// an assembly that is not referenced.
        /// </summary>
        /// <param name="facetTypeName">The assembly-qualified name of the type that implements the facet.</param>
        /// <param name="facetInterfaceName">The assembly-qualified name of the interface that the facet implements.</param>
        /// <param name="facetId">The identifier of the facet.</param>
        public FacetAttribute(string facetTypeName, string facetInterfaceName, string facetId)
        {
            FacetTypeName = facetTypeName;
            FacetInterfaceName = facetInterfaceName;
            FacetId = facetId;
        }

        /// <summary>
        /// Gets the assembly-qualified name of the type that implements the facet.
        /// </summary>
        public string FacetTypeName { get; private set; }

        /// <summary>
        /// Gets the interface that the facet implements.
        /// </summary>
        public Type FacetInterface { get; private set; }

        /// <summary>
        /// Gets the assembly-qualified name of the interface that the facet implements, when given by name.
        /// </summary>
        public string FacetInterfaceName { get; private set; }

        /// <summary>
        /// Gets the identifier of the facet.
        /// </summary>
        public string FacetId { get; private set; }
    }
}
