using System;

using JetBrains.Annotations;


namespace BriviNex.BaseLib.LiveMapping
{
    /// <summary>
    /// Provides type mapping definition loading functionality.
    /// </summary>
    internal static class MappingDefinitionStore
    {
        /// <summary>
        /// Loads the type mapping definition of a type using the convention that the mapping definition is held in an attribute of given type.
        /// </summary>
        /// <param name="type">
        /// A <see cref="System.Type"/> object representing the type for which the mapping
        /// definition shall be loaded.
        /// </param>
        /// <param name="mappingProvider">
        /// A provider for specific mapping definition classes.
        /// </param>
        /// <returns>
        /// Created type mapping definition object.
        /// </returns>
        [CanBeNull]
        public static AbstractTypeMappingDefinition LoadTypeMappingDefinition([NotNull] Type type, [NotNull] AbstractMappingProvider mappingProvider)
        {
            // Create new, empty type mapping definition of the correct type.
            var typeMappingDefinition = mappingProvider.NewTypeMappingDefinition();

            // Read the type mapping attribute (if any) and initialize the type mapping definition according to that attribute.
            if (!typeMappingDefinition.ShouldLoadFromType(type))
            {
                // No mapping definition found
                return null;
            }
            // The definition is registered before its members are loaded, so recursive resolution
            // during LoadFromType finds it. The caller must therefore not add this type again.
            mappingProvider.AddTypeMappingDefinition(type, typeMappingDefinition);
            typeMappingDefinition.LoadFromType(type, mappingProvider);
            return typeMappingDefinition;
        }
    }
}
