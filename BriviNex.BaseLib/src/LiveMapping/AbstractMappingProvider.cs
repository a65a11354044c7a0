using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.LiveMapping.Extensions;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Reflection.Extensions;


namespace BriviNex.BaseLib.LiveMapping
{
    /// <summary>
    /// Provides the default implementation of mapping functionality.
    /// </summary>
    /// <remarks>
    /// This class realizes the default implementation of mapping functionality. If a
    /// custom <see cref="AbstractMappingProvider"/> is created, it may be necessary to use
    /// objects returned from this class, for instance
    /// <see cref="AbstractMappingProvider.CreateMappingContext"/> or
    /// <see cref="AbstractMappingProvider.NewTypeMappingDefinition"/>.
    /// </remarks>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public abstract class AbstractMappingProvider
    {
        /// <summary>
        /// Creates a new mapping context.
        /// </summary>
        /// <param name="mappingContextTemplate">
        /// A template context from which is copied in creation of the new context. Can be
        /// <b>null</b> <see langword="Nothing"/> in Visual Basic (default).
        /// </param>
        [NotNull]
        public abstract AbstractMappingContext CreateMappingContext([CanBeNull] AbstractMappingContext mappingContextTemplate);

        /// <summary>
        /// Returns an empty new mapping definition object of the appropriate type.
        /// </summary>
        [NotNull]
        public abstract AbstractTypeMappingDefinition NewTypeMappingDefinition();

        /// <summary>
        /// Protected constructor.
        /// </summary>
        protected AbstractMappingProvider()
        {
            // Static members are enumerated along with instance ones, but non-public members are
            // never found, so a mapped member must be public. Derived providers can change this
            // through the protected setter.
            MemberBindingFlags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            MemberTypes = MemberTypes.Event | MemberTypes.Field | MemberTypes.Method | MemberTypes.Property;
        }

        /// <summary>
        /// Gets the <see cref="System.Reflection.BindingFlags"/> to use for enumeration of properties and methods.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms")]
        public BindingFlags MemberBindingFlags { get; protected set; }

        /// <summary>
        /// Gets the <see cref="System.Reflection.MemberTypes"/> constraint to use for enumeration of properties and methods and for meta-member.
        /// </summary>
        public MemberTypes MemberTypes { get; protected set; }

        /// <summary>
        /// All the type mapping definitions, normally for entire one application, indexed by type.
        /// </summary>
        [NotNull]
        private readonly Dictionary<Type, AbstractTypeMappingDefinition> _typeMappingDefinitionDictionary = new Dictionary<Type, AbstractTypeMappingDefinition>();

        /// <summary>
        /// Registers a type mapping definition object.
        /// </summary>
        /// <param name="type">
        /// The <see cref="Type"/> to register for.
        /// </param>
        /// <param name="typeMappingDefinition">
        /// Type definition to register. Can be <b>null</b> <see langword="Nothing"/> in Visual Basic to signalize that the type
        /// has been resolved but has no mapping definitions.
        /// </param>
        public void AddTypeMappingDefinition([NotNull] Type type, [CanBeNull] AbstractTypeMappingDefinition typeMappingDefinition)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            // Any entry for the type counts, including a null one that records "resolved, no
            // definitions", so a type can be registered only once.
            if (_typeMappingDefinitionDictionary.ContainsKey(type))
            {
                var culture = CultureInfo.CurrentCulture;
                const string format = "Mapping definition for a type '{0}' already exists in the abstract mapping provider.";
                throw new ArgumentException(
                    String.Format(culture, format, type));
            }
            // A null definition is stored like any other, so later lookups see the type as already
            // resolved.
            _typeMappingDefinitionDictionary.AddNew(type, typeMappingDefinition);
        }


        /// <summary>
        /// Resolves a type definition and returns its mapping definition object.
        /// </summary>
        /// <param name="type">
        /// Type to obtain mapping definition for.
        /// </param>
        /// <returns>
        /// A type mapping definition object to use with the <paramref name="type"/>.
        /// Can be <b>null</b> <see langword="Nothing"/> in Visual Basic when the mapping definition does not exist for the <paramref name="type"/>.
        /// </returns>
        [CanBeNull]
        public AbstractTypeMappingDefinition GetTypeMappingDefinition([NotNull] Type type)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            // A stored null counts as a hit, so a type without definitions is never loaded again.
            AbstractTypeMappingDefinition typeMappingDefinition;
            if (!_typeMappingDefinitionDictionary.TryGetValue(type, out typeMappingDefinition))
            {
                // The loader registers a found definition itself before loading its members. A
                // type that refers back to itself therefore finds its own definition here instead
                // of loading again without end.
                typeMappingDefinition = MappingDefinitionStore.LoadTypeMappingDefinition(type, this);
                // This uses the indexer, not AddTypeMappingDefinition, because after a successful
                // load the loader has already registered the type, and adding it a second time
                // would throw. A null result is also cached here.
                _typeMappingDefinitionDictionary[type] = typeMappingDefinition;
            }
            return typeMappingDefinition;
        }

        /// <summary>
        /// Performs a mapping of one member.
        /// </summary>
        /// <param name="memberMappingDefinition">
        /// The member mapping definition object shall be used or <b>null</b> <see langword="Nothing"/> in Visual Basic to use the implicit mapping.
        /// </param>
        /// <param name="targetType">
        /// The most derived class of the target object.
        /// </param>
        /// <param name="targetObject">
        /// The target object.
        /// </param>
        /// <param name="memberInfo">
        /// Member to be mapped.
        /// </param>
        /// <param name="mappingContext">
        /// A context object within which the mapping shall take place.
        /// </param>
        /// <param name="mapper">
        /// The provider to be used (typically, this provider specifies this same parameter).
        /// </param>
        /// <seealso cref="AbstractMemberMappingDefinition"/>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void MapMember(
            [NotNull] AbstractMemberMappingDefinition memberMappingDefinition,
            [NotNull] Type targetType,
            [NotNull] object targetObject,
            [NotNull] MemberInfo memberInfo,
            [NotNull] AbstractMappingContext mappingContext,
            [NotNull] AbstractMapper mapper)
        {
            // Sanity check
            if (memberMappingDefinition == null)
                throw new ArgumentNullException(nameof(memberMappingDefinition));
            if (targetType == null)
                throw new ArgumentNullException(nameof(targetType));
            if (targetObject == null)
                throw new ArgumentNullException(nameof(targetObject));
            if (memberInfo == null)
                throw new ArgumentNullException(nameof(memberInfo));
            if (mappingContext == null)
                throw new ArgumentNullException(nameof(mappingContext));
            if (mapper == null)
                throw new ArgumentNullException(nameof(mapper));

            // The following sets all new values to the new mapping context...
            mappingContext.ApplyMemberMappingDefinition(memberMappingDefinition);

            // If a meta-member applies...
            if (memberMappingDefinition.MetaMemberAttribute != null)
            {
                // Get the meta-member value
                var metaName = memberMappingDefinition.MetaMemberAttribute.Name;
                // The context has already received this member's settings, so "Parent" is read
                // from the context prepared for this member.
                var metaValue = GetMetaValue(metaName, targetObject, mappingContext, mapper);

                // Set it to the target member.
                memberInfo.SetValue(targetObject, metaValue);
            }

            // Trigger collection of mappings for this member (here for compound values - value types and instance references)
            // so that those object can be mapped-through and linked.
            CollectMemberMappings(memberMappingDefinition, targetType, targetObject, memberInfo, mappingContext, mapper);
        }

        /// <summary>
        /// Performs mapping of an object based on the specified type mapping definition.
        /// </summary>
        /// <param name="targetType">
        /// The type to be used for type mapping behavior resolution (typically this parameter specified <c>targetObject.<see cref="Type"/></c>).
        /// </param>
        /// <param name="targetObject">
        /// The object to be mapped.
        /// </param>
        /// <param name="mappingContext">
        /// A mapping context object.
        /// </param>
        /// <param name="mapper">
        /// The mapper to be used (typically this parameter specifies <b>this</b> <see langword="Me"/> in Visual Basic).
        /// </param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public void MapType(
            [NotNull] Type targetType,
            [NotNull] object targetObject,
            [NotNull] AbstractMappingContext mappingContext,
            [NotNull] AbstractMapper mapper)
        {
            if (targetType == null)
                throw new ArgumentNullException(nameof(targetType));
            if (targetObject == null)
                throw new ArgumentNullException(nameof(targetObject));
            if (mappingContext == null)
                throw new ArgumentNullException(nameof(mappingContext));
            if (mapper == null)
                throw new ArgumentNullException(nameof(mapper));

            // Resolve the mapping definition
            var typeMappingDefinition = GetTypeMappingDefinition(targetType);
            // A type without a mapping definition cannot be mapped directly, so this is an error
            // rather than a silent no-op.
            if (typeMappingDefinition == null)
            {
                var culture = CultureInfo.CurrentCulture;
                throw new MappingException(String.Format(culture, Resource1.AbstractMappingProvider_CannotObtainTypeMappingDefinition, targetType));
            }

            // Pass the control to overload
            MapType(typeMappingDefinition, targetType, targetObject, mappingContext, mapper);
        }

        /// <summary>
        /// Performs mapping of an object based on the specified type mapping definition.
        /// </summary>
        /// <param name="typeMappingDefinition">
        /// The type mapping definition to be used (usually obtained by a call to one of the other overloads of this method first, or from a custom source).
        /// </param>
        /// <param name="targetType">
        /// The type to be used for type mapping behavior resolution (typically this parameter specified <c>targetObject.<see cref="Type"/></c>).
        /// </param>
        /// <param name="targetObject">
        /// The object to be mapped.
        /// </param>
        /// <param name="mappingContext">
        /// A mapping context object.
        /// </param>
        /// <param name="mapper">
        /// The mapper to be used (typically this parameter specifies <b>this</b> <see langword="Me"/> in Visual Basic).
        /// </param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void MapType(
            [NotNull] AbstractTypeMappingDefinition typeMappingDefinition,
            [NotNull] Type targetType,
            [NotNull] object targetObject,
            [NotNull] AbstractMappingContext mappingContext,
            [NotNull] AbstractMapper mapper)
        {
            // Sanity check
            if (typeMappingDefinition == null)
                throw new ArgumentNullException(nameof(typeMappingDefinition));
            if (targetType == null)
                throw new ArgumentNullException(nameof(targetType));
            if (targetObject == null)
                throw new ArgumentNullException(nameof(targetObject));
            if (mappingContext == null)
                throw new ArgumentNullException(nameof(mappingContext));
            if (mapper == null)
                throw new ArgumentNullException(nameof(mapper));

            // The following sets all type-specified values to the current mapping context...
            mappingContext.ApplyTypeMappingDefinition(typeMappingDefinition);

            // Enumerate member mapping definitions and trigger mapping of them
            CollectTypeMappings(typeMappingDefinition, targetType, targetObject, mappingContext, mapper);
        }

        /// <summary>
        /// Performs mapping of an object member.
        /// </summary>
        /// <param name="memberMappingDefinition">
        /// The member mapping definition to be used (usually obtained from the type mapping definition).
        /// </param>
        /// <param name="targetType">
        /// The type to be used for type mapping behavior resolution (typically this parameter specified <c>targetObject.<see cref="Type"/></c>).
        /// </param>
        /// <param name="targetObject">
        /// The object to be mapped (usually obtained from the type mapping definition).
        /// </param>
        /// <param name="memberInfo">
        /// Member belonging to the <paramref name="targetObject"/> to be mapped.
        /// </param>
        /// <param name="mappingContext">
        /// A mapping context object.
        /// </param>
        /// <param name="mapper">
        /// The mapper to be used (typically this parameter specifies <b>this</b> <see langword="Me"/> in Visual Basic).
        /// </param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        protected virtual void CollectMemberMappings(
            [NotNull] AbstractMemberMappingDefinition memberMappingDefinition,
            [NotNull] Type targetType,
            [NotNull] object targetObject,
            [NotNull] MemberInfo memberInfo,
            [NotNull] AbstractMappingContext mappingContext,
            [NotNull] AbstractMapper mapper)
        {
            // Sanity checks
            if (memberMappingDefinition == null)
                throw new ArgumentNullException(nameof(memberMappingDefinition));
            if (targetType == null)
                throw new ArgumentNullException(nameof(targetType));
            if (targetObject == null)
                throw new ArgumentNullException(nameof(targetObject));
            if (memberInfo == null)
                throw new ArgumentNullException(nameof(memberInfo));
            if (mappingContext == null)
                throw new ArgumentNullException(nameof(mappingContext));
            if (mapper == null)
                throw new ArgumentNullException(nameof(mapper));

            // No-operation here...
        }

        /// <summary>
        /// Performs mapping of an object based on the specified type mapping definition.
        /// </summary>
        /// <param name="typeMappingDefinition">
        /// The type mapping definition to be used (usually obtained by a call to one of the other overloads of this method first, or from a custom source).
        /// </param>
        /// <param name="targetType">
        /// The type to be used for type mapping behavior resolution (typically this parameter specified <c>targetObject.<see cref="Type"/></c>).
        /// </param>
        /// <param name="targetObject">
        /// The object to be mapped.
        /// </param>
        /// <param name="mappingContext">
        /// A mapping context object.
        /// </param>
        /// <param name="mapper">
        /// The mapper to be used (typically this parameter specifies <b>this</b> <see langword="Me"/> in Visual Basic).
        /// </param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected virtual void CollectTypeMappings(
            [NotNull] AbstractTypeMappingDefinition typeMappingDefinition,
            [NotNull] Type targetType,
            [NotNull] object targetObject,
            [NotNull] AbstractMappingContext mappingContext,
            [NotNull] AbstractMapper mapper)
        {
            // Sanity checks
            if (typeMappingDefinition == null)
                throw new ArgumentNullException(nameof(typeMappingDefinition));
            if (targetType == null)
                throw new ArgumentNullException(nameof(targetType));
            if (targetObject == null)
                throw new ArgumentNullException(nameof(targetObject));
            if (mappingContext == null)
                throw new ArgumentNullException(nameof(mappingContext));
            if (mapper == null)
                throw new ArgumentNullException(nameof(mapper));

            // Refresh
            foreach (var memberMappingDefinition in typeMappingDefinition.MemberMappingDefinitionList)
            {
                // Find the member
                var memberName = memberMappingDefinition.Name;
                // The member is looked up on the runtime type of the object, which may be more
                // derived than targetType. targetType is still passed on for resolving behaviour.
                var memberInfo = targetObject.GetType().GetLowestSingleMember(memberName, MemberTypes, MemberBindingFlags);
                // Every member listed in the definition must exist on the object. One missing name
                // stops the mapping of all remaining members.
                if (memberInfo == null)
                {
                    CultureInfo culture = CultureInfo.CurrentCulture;
                    throw new MappingException(String.Format(culture, Resource1.AbstractMappingProvider_MemberNotFound,  memberName,  targetObject.GetType()));
                }

                // Perform mapping of the member.
                MapMember(memberMappingDefinition, targetType, targetObject, memberInfo, CreateMappingContext(mappingContext), mapper);
            }
        }

        /// <summary>
        /// Returns a meta-member value.
        /// </summary>
        /// <param name="metaName">
        /// The name of the meta-member.
        /// </param>
        /// <param name="targetObject">
        /// The target object.
        /// </param>
        /// <param name="mappingContext">
        /// A mapping context object.
        /// </param>
        /// <param name="mapper">
        /// The mapper to be used (typically this parameter specifies <b>this</b> <see langword="Me"/> in Visual Basic).
        /// </param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [CanBeNull]
        protected virtual object GetMetaValue(
            [NotNull] string metaName,
            [NotNull] object targetObject,
            [NotNull] AbstractMappingContext mappingContext,
            [NotNull] AbstractMapper mapper)
        {
             // Sanity checks
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(metaName), "The meta-member name must not be null or an empty string.");
            Contract.Requires<ArgumentNullException>(targetObject != null);
            Contract.Requires<ArgumentNullException>(mappingContext != null);
            Contract.Requires<ArgumentNullException>(mapper != null);

            // The names are matched exactly and are case-sensitive. Any other name throws below.
            switch (metaName)
            {
                // The sequence is lazy, so it reflects mapper.Mappings at the time it is
                // enumerated, not at the time it is assigned. It matches by reference identity
                // with the target object.
                case "Mappings":
                    // Return the sequence of the mappings maintained by the mapper initiated the mapping whose target object
                    // is the parameter "targetObject".
                    return mapper.Mappings.Where(mapping => mapping.GetTargetObject() == targetObject);
                case "Parent":
                    // At the top level no parent mapping exists, so the meta-member receives null.
                    if (mappingContext.ParentMapping != null)
                        return mappingContext.ParentMapping.GetTargetObject();
                    else
                        return null;
            }

            var culture = CultureInfo.CurrentCulture;
            throw new MappingException(String.Format(culture, Resource1.AbstractMappingProvider_GetMetaValue_UnrecognizedMetaName, metaName));
        }

        /// <summary>
        /// Maps through a member of an object.
        /// </summary>
        /// <param name="memberMappingDefinition">
        /// The member mapping definition to be used (usually obtained from the type mapping definition). Must be not equal to a null reference (<see langword="Nothing"/> in Visual Basic).
        /// </param>
        /// <param name="memberInfo">
        /// Member to be mapped.
        /// </param>
        /// <param name="targetType">
        /// The type to be used for type mapping behavior resolution (typically this parameter specified <c>targetObject.<see cref="Type"/></c>).
        /// </param>
        /// <param name="targetObject">
        /// The object to be mapped.
        /// </param>
        /// <param name="mappingContext">
        /// A mapping context object.
        /// </param>
        /// <param name="mapper">
        /// The mapper to be used (typically this parameter specifies <b>this</b> <see langword="Me"/> in Visual Basic).
        /// </param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected void MapThroughMember(
            [NotNull] AbstractMemberMappingDefinition memberMappingDefinition,
            [NotNull] Type targetType,
            [NotNull] object targetObject,
            [NotNull] MemberInfo memberInfo,
            [NotNull] AbstractMappingContext mappingContext,
            [NotNull] AbstractMapper mapper)
        {
            // Sanity check
            if (memberMappingDefinition == null)
                throw new ArgumentNullException(nameof(memberMappingDefinition));
            if (targetType == null)
                throw new ArgumentNullException(nameof(targetType));
            if (targetObject == null)
                throw new ArgumentNullException(nameof(targetObject));
            if (memberInfo == null)
                throw new ArgumentNullException(nameof(memberInfo));
            if (mappingContext == null)
                throw new ArgumentNullException(nameof(mappingContext));
            if (mapper == null)
                throw new ArgumentNullException(nameof(mapper));

            // Figure out the data type
            var dataType = memberInfo.GetDataType();
            // The declared data type of the member, not the runtime type of its value, selects the
            // type mapping definition used below.
            if (dataType == null)
            {
                var culture = CultureInfo.CurrentCulture;
                throw new MappingException(String.Format(culture, Resource1.AbstractMappingProvider_CannotDetermineMemberDataType, memberInfo));
            }

            // Get the value
            var value = memberInfo.GetValue(targetObject);
            // When the value is null, nothing is mapped and no context or link is created.
            if (value == null)
            {
                // No value to map through. This is a normal situation.
                return;
            }

            // Create new context
            var newMappingContext = CreateMappingContext(mappingContext);

            // Link the two objects: fill in the parent mapping
            var parentMapping = new MappingLink(mappingContext.ParentMapping, targetType, targetObject, memberInfo);
            // The new link chains to the current parent, so nested objects build a path back to
            // the root. For example, root.A.B gets a link to B whose parent is the link to A.
            newMappingContext.ParentMapping = parentMapping;

            // Map through the member
            MapType(dataType, value, newMappingContext, mapper);
        }
    }
}
