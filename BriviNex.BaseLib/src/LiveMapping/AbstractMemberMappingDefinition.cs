/*
 * Describes how one reflected member takes part in a mapping. An instance starts with only its
 * name and an empty tag list. LoadFromMemberInfo then fills it from the member: the member's data
 * type is turned into a type mapping definition through the mapping provider, the tags of its
 * MappingTagAttribute attributes are appended, and its MetaMemberAttribute is stored.
 * ShouldLoadFromMemberInfo decides whether loading happens at all.
 * AbstractTypeMappingDefinition.LoadFromType calls these in that order: create, ask
 * ShouldLoadFromMemberInfo, then LoadFromMemberInfo.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.LiveMapping
{
    /// <summary>
    ///    Defines a mapping of a single member or property.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public abstract class AbstractMemberMappingDefinition
    {
        /// <summary>
        ///    Initializes a new instance.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected AbstractMemberMappingDefinition([NotNull] string name)
        {
            // The name is checked before any state is set, so a null name fails construction;
            // EndContractBlock marks this if-throw as the method's contract precondition.
            if (name == null) throw new ArgumentNullException(nameof(name));
            Contract.EndContractBlock();

            // The list starts empty rather than null because LoadFromMemberInfo appends to it with
            // AddRange and does no null check.
            MappingTags = new List<string>();
            Name = name;
        }

        /// <summary>
        ///    Mapping tags.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public List<string> MappingTags
        {
            get { return _mappingTags; }
            set
            {
                // Null is declared a precondition here to keep the NotNull rule on MappingTags
                // that LoadFromMemberInfo relies on.
                Contract.Requires(value != null);
                _mappingTags = value;
            }
        }
        private List<string> _mappingTags;

        /// <summary>
        ///    Attribute of the meta-property, if any.
        /// </summary>
        [CanBeNull]
        public MetaMemberAttribute MetaMemberAttribute { get; set; }

        /// <summary>
        ///    Name.
        /// </summary>
        [NotNull]
        public string Name { get; private set; }

        /// <summary>
        ///    Type mapping definition.
        /// </summary>
        [CanBeNull]
        public AbstractTypeMappingDefinition TypeMappingDefinition { get; set; }
        
        /// <summary>
        ///    Loads from specified meta-member.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public virtual void LoadFromMemberInfo(
            [NotNull] MemberInfo memberInfo,
            [NotNull] AbstractMappingProvider mappingProvider)
        {
            if (memberInfo == null) throw new ArgumentNullException(nameof(memberInfo));
            if (mappingProvider == null) throw new ArgumentNullException(nameof(mappingProvider));

            // Type mapping definition
            {
                // When GetDataType yields null, TypeMappingDefinition is left as it was, which is
                // null unless a caller set it earlier.
                Type type = memberInfo.GetDataType();
                if (type != null)
                {
                    TypeMappingDefinition = mappingProvider.GetTypeMappingDefinition(type);
                }
            }

            // Mapping tags
            {
                var mappingTagAttributes = memberInfo.GetCustomAttributesNotNull<MappingTagAttribute>(true);
                // Tags are appended, including those inherited from base members, and existing
                // entries are kept. For example, with existing tags ["x"] and attributes tagged
                // "a" and "b", the result is ["x", "a", "b"]. Loading twice adds the tags twice.
                MappingTags.AddRange(mappingTagAttributes.Select(attribute => attribute.Tag));
            }

            // Meta-member attribute
            {
                // This is null when the member, including what it inherits, carries no
                // MetaMemberAttribute.
                MetaMemberAttribute = memberInfo.GetCustomAttribute<MetaMemberAttribute>(true);
            }
        }

        /// <summary>
        ///    Determines if this object should be loaded from the specified member information.
        /// </summary>
        public virtual bool ShouldLoadFromMemberInfo([NotNull] MemberInfo memberInfo)
        {
            if (memberInfo == null) throw new ArgumentNullException(nameof(memberInfo));
            Contract.EndContractBlock();
            
            // A member qualifies if it carries either attribute, inherited ones included;
            // LoadFromType skips a member that has neither.
            return
                   memberInfo.HasCustomAttribute(typeof(MappingTagAttribute), true)
                || memberInfo.HasCustomAttribute(typeof(MetaMemberAttribute), true)
                ;
        }
    }
}
