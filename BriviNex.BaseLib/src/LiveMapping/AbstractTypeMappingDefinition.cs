/*
 * Collects member mapping definitions for a type. LoadFromType lists the type's members using the
 * provider's binding flags and drops the members whose kind is not in the provider's MemberTypes.
 * For each remaining member, it creates a definition through the subclass's
 * NewMemberMappingDefinition, keeps it only if ShouldLoadFromMemberInfo accepts it, loads it, and
 * appends it. The list only grows. ShouldLoadFromType returns false unless a subclass overrides
 * it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.LiveMapping
{
    /// <summary>
    ///    Defines a mapping of a type.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public abstract class AbstractTypeMappingDefinition
    {
        /// <summary>
        ///    List of member mapping definitions.
        /// </summary>
        [NotNull]
        public IEnumerable<AbstractMemberMappingDefinition> MemberMappingDefinitionList
        {
            // Returns the live list, so enumerating it reflects every LoadFromType call made so
            // far.
            get { return _memberMappingDefinitionList; }
        }

        /// <summary>
        ///    Loads from specified type.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public virtual void LoadFromType(
            [NotNull] Type type,
            [NotNull]AbstractMappingProvider mappingProvider)
        {
            if (type == null) throw new ArgumentNullException(nameof(type));
            if (mappingProvider == null) throw new ArgumentNullException(nameof(mappingProvider));

            // The provider's binding flags decide which members are listed, such as public or
            // non-public and instance or static.
            MemberInfo[] memberInfos = type.GetMembers(mappingProvider.MemberBindingFlags);
            foreach (MemberInfo memberInfo in memberInfos)
            {
                // MemberTypes is a flags enum. For example, if the provider selects
                // Property|Field, a method yields Method & (Property|Field) = 0, so it is skipped.
                if ((memberInfo.MemberType & mappingProvider.MemberTypes) == 0)
                    continue;
                // The definition is created before the check because ShouldLoadFromMemberInfo is a
                // virtual instance method that a subclass may override. A rejected instance is
                // simply discarded.
                AbstractMemberMappingDefinition memberMappingDefinition = NewMemberMappingDefinition(memberInfo.Name);
                if (!memberMappingDefinition.ShouldLoadFromMemberInfo(memberInfo))
                    continue;
                memberMappingDefinition.LoadFromMemberInfo(memberInfo, mappingProvider);
                // Nothing checks for an existing entry with the same name, so calling LoadFromType
                // twice adds duplicates.
                _memberMappingDefinitionList.Add(memberMappingDefinition);
            }
        }

        /// <summary>
        ///    Determines if this object should be loaded from the specified meta-type.
        /// </summary>
        public virtual bool ShouldLoadFromType([NotNull] Type type)
        {
            if (type == null) throw new ArgumentNullException(nameof(type));
            // The base class never claims a type; subclasses decide by overriding this.
            return false;
        }

        /// <summary>
        ///    Creates a new <see cref="AbstractMemberMappingDefinition" /> instance.
        /// </summary>
        [NotNull]
        protected abstract AbstractMemberMappingDefinition NewMemberMappingDefinition([NotNull] string name);

        /// <summary>
        ///    List of member mapping definitions.
        /// </summary>
        [NotNull]
        private readonly List<AbstractMemberMappingDefinition> _memberMappingDefinitionList = new List<AbstractMemberMappingDefinition>();
    }
}
