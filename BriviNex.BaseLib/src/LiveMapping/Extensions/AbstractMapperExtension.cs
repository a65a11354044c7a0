namespace BriviNex.BaseLib.LiveMapping.Extensions
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using JetBrains.Annotations;

    #endregion

    /// <summary>
    /// Extensions over the <see cref="AbstractMapper"/> class.
    /// </summary>
    [ComVisible(false)]
    public static class AbstractMapperExtension
    {
        /// <summary>
        /// For a given mapper, retrieves all the mappings satisfying a particular condition, cast to a specified type.
        /// </summary>
        /// <typeparam name="TMapping">
        /// Type of mapping.
        /// </typeparam>
        /// <param name="mapper">
        /// Reference to the mapper.
        /// </param>
        /// <param name="targetObject">
        /// The target object whose properties would be used for filtering. Can be null.
        /// </param>
        /// <param name="mappingTagsPredicate">
        /// A predicate verifying whether the mapping has the right tags.
        /// </param>
        /// <param name="recurse">
        /// Whether to check also properties at lower, nested levels when finding out to which object the mapping
        /// belongs.
        /// </param>
        /// <returns>
        /// The matching mappings.
        /// </returns>
        /// <remarks>
        /// Mappings that cannot be cast to <typeparamref name="TMapping"/> are not returned.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object")]
        [NotNull]
        public static IEnumerable<TMapping> FilterMappings<TMapping>(
            [NotNull] this AbstractMapper mapper,
            [CanBeNull] object targetObject,
            [NotNull] System.Predicate<IEnumerable<string>> mappingTagsPredicate,
            bool recurse)
            where TMapping : class
        {
            Contract.Requires<ArgumentNullException>(mapper != null);
            Contract.Requires<ArgumentNullException>(mappingTagsPredicate != null);

            // The query is deferred and reads the live Mappings set each time it is enumerated.
            // Results therefore reflect mappings defined or removed after this call, and changing
            // the mapper during enumeration breaks it.
            IEnumerable<TMapping> result = mapper.Mappings.Where(
                mapping => (mapping is TMapping)
                    && mappingTagsPredicate(mapping.MappingTags)
                    && ((targetObject == null) || mapping.BelongsTo(targetObject, recurse)))
                .Cast<TMapping>();
            return result;
        }
    }
}
