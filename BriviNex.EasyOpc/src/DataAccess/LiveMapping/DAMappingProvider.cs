namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using JetBrains.Annotations;

	using BriviNex.BaseLib.ComponentModel.Linking;
	using BriviNex.BaseLib.Extensions;
	using BriviNex.BaseLib.LiveMapping;
	using BriviNex.BaseLib.Reflection;
	using BriviNex.BaseLib.Reflection.Extensions;
	using BriviNex.EasyOpc.LiveMapping;
	using BriviNex.BaseLib.Testing;

	/// <summary>
	/// Provides methods and properties for applying creation mapping.
	/// </summary>
	[PublicAPI]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[ComVisible(false)]
	public sealed class DAMappingProvider : CommonMappingProvider
	{
		/// <summary>
		/// Created lazily on first use with no lock, so concurrent first access can build more than
		/// one instance; only the last one assigned is kept.
		/// </summary>
		[CanBeNull] private static DAMappingProvider _sharedInstance;

		/// <summary>
		/// Shared instance of the mapper.
		/// </summary>
		/// <remarks>
		/// This property is provided for simple scenarios where multiple clients of the mapper do not require
		/// or wish to have it configured differently than the standard operation. The recommended way is
		/// to create and configure an instance of the mapper explicitly, and not rely on this method.
		/// </remarks>
		[NotNull]
		public static DAMappingProvider SharedInstance
		{
			get
			{
				if (_sharedInstance == null)
					_sharedInstance = new DAMappingProvider();
				return _sharedInstance;
			}
		}

		/// <summary>
		/// Creates a new instance of a <see cref="DAMappingContext"/> object.
		/// </summary>
		/// <param name="mappingContextTemplate">A <see cref="AbstractMappingContext"/> object
		/// acting as template for the new created mapping context object.</param>
		[NotNull]
		public override AbstractMappingContext CreateMappingContext([CanBeNull] AbstractMappingContext mappingContextTemplate)
		{
			if (mappingContextTemplate == null)
				return new DAMappingContext();
			// The cast throws InvalidCastException if the template is not a DAMappingContext.
			return new DAMappingContext((DAMappingContext) mappingContextTemplate);
		}

		/// <summary>
		/// Returns mapping definition from cache. If it does not exist, creates a new one (and stores it in the cache).
		/// </summary>
		/// <param name="type">A type to get mapping definition for.</param>
		/// <returns>A <see cref="DATypeMappingDefinition"/> object.</returns>
		[CanBeNull]
		[PublicAPI]
		public DATypeMappingDefinition GetTypeMappingDefinition([NotNull] Type type)
		{
			// A null result means the base found or created no definition for the type; the cast
			// assumes the base builds definitions through NewTypeMappingDefinition below.
			if (type == null)
				throw new ArgumentNullException("type");

			// Root
			var result = (DATypeMappingDefinition) base.GetTypeMappingDefinition(type);
			return result;
		}
		/// <summary>
		/// Creates a new type mapping definition.
		/// </summary>
		[NotNull]
		public override AbstractTypeMappingDefinition NewTypeMappingDefinition()
		{
			// Provides the DA-specific definition type that the casts in this class and in
			// DAMappingContext depend on.
			return new DATypeMappingDefinition();
		}

		/// <summary>
		/// Collects all mappings for a specified member by applying a member mapping definition object.
		/// </summary>
		/// <param name="memberMappingDefinition">A member mapping definition to apply.</param>
		/// <param name="targetType">The real type of target object.</param>
		/// <param name="targetObject">The target object to do mapping on.</param>
		/// <param name="memberInfo">The target object member to do mapping on. This is <see cref="MemberInfo"/> of this
		/// member in the <paramref name="targetType"/>.</param>
		/// <param name="mappingContext">An optional context, which can have impact on mapping definition.</param>
		/// <param name="mapper">A mapper used to establish the sources and mappings.</param>
		protected override void CollectMemberMappings([NotNull] AbstractMemberMappingDefinition memberMappingDefinition,
			[NotNull] Type targetType, [NotNull] object targetObject, [NotNull] MemberInfo memberInfo,
			[NotNull] AbstractMappingContext mappingContext, [NotNull] AbstractMapper mapper)
		{
			if (memberMappingDefinition == null)
				throw new ArgumentNullException("memberMappingDefinition");
			if (targetType == null)
				throw new ArgumentNullException("targetType");
			if (targetObject == null)
				throw new ArgumentNullException("targetObject");
			if (memberInfo == null)
				throw new ArgumentNullException("memberInfo");
			if (mappingContext == null)
				throw new ArgumentNullException("mappingContext");
			if (mapper == null)
				throw new ArgumentNullException("mapper");

			// Root
			base.CollectMemberMappings(memberMappingDefinition,
				targetType, targetObject, memberInfo, mappingContext, mapper);

			// These casts assume the base created every argument through this provider; an object
			// from another provider causes InvalidCastException.
			var daMemberMappingDefinition = (DAMemberMappingDefinition) memberMappingDefinition;
			var daMappingContext = (DAMappingContext) mappingContext;
			var daMapper = (DAMapper) mapper;

			// Attributes are checked in a fixed precedence: folder, item, property, node, member.
			// A member's mapping kind comes from the first one present, and the checks in each
			// branch reject only combinations that kind cannot accept.
			if (daMemberMappingDefinition.FolderAttribute != null)
			{
				if (daMemberMappingDefinition.MetaMemberAttribute != null)
					throw new MappingException(Resource1.DAMappingProvider_DAFolderAttribute_Precludes_MetaMemberAttribute);
				// Each rule throws on the first conflict found, so a member carrying several
				// conflicting attributes reports only the first in this order.
				if (daMemberMappingDefinition.PropertyAttribute != null)
					throw new MappingException(Resource1.DAMappingProvider_DAFolderAttribute_Precludes_DAPropertyAttribute);
				if (daMemberMappingDefinition.MemberAttribute != null)
					throw new MappingException(Resource1.DAMappingProvider_DAFolderAttribute_Precludes_DAMemberAttribute);
				if (daMemberMappingDefinition.ItemAttribute != null)
					throw new MappingException(Resource1.DAMappingProvider_DAFolderAttribute_Precludes_DAItemAttribute);

				// The node attribute is not rejected in the folder, item or property branches, so
				// it can appear alongside those kinds without an error.
				MapAsFolder(daMemberMappingDefinition, targetType, targetObject, memberInfo, daMappingContext, daMapper);
			}
			else if (daMemberMappingDefinition.ItemAttribute != null)
			{
				if (daMemberMappingDefinition.MetaMemberAttribute != null)
					throw new MappingException(Resource1.DAMappingProvider_DAItemAttribute_Precludes_MetaMemberAttribute);
				if (daMemberMappingDefinition.PropertyAttribute != null)
					throw new MappingException(Resource1.DAMappingProvider_DAItemAttribute_Precludes_DAPropertyAttribute);
				if (daMemberMappingDefinition.MemberAttribute != null)
					throw new MappingException(Resource1.DAMappingProvider_DAItemAttribute_Precludes_DAMemberAttribute);

				MapAsItem(daMemberMappingDefinition, targetType, targetObject, memberInfo, daMappingContext, daMapper);
			}
			else if (daMemberMappingDefinition.PropertyAttribute != null)
			{
				if (daMemberMappingDefinition.MetaMemberAttribute != null)
					throw new MappingException(Resource1.DAMappingProvider_DAPropertyAttribute_Precludes_MetaMemberAttribute);
				if (daMemberMappingDefinition.MemberAttribute != null)
					throw new MappingException(Resource1.DAMappingProvider_DAPropertyAttribute_Precludes_DAMemberAttribute);

				MapAsProperty(daMemberMappingDefinition, targetType, targetObject, memberInfo, daMappingContext, daMapper);
			}
			else if (daMemberMappingDefinition.NodeAttribute != null)
			{
				if (daMemberMappingDefinition.MetaMemberAttribute != null)
					throw new MappingException(Resource1.DAMappingProvider_DANodeAttribute_Precludes_MetaMemberAttribute);
				if (daMemberMappingDefinition.MemberAttribute != null)
					throw new MappingException(Resource1.DAMappingProvider_DANodeAttribute_Precludes_DAMemberAttribute);

				MapAsNode(daMemberMappingDefinition, targetType, targetObject, memberInfo, daMappingContext, daMapper);
			}
			else if (daMemberMappingDefinition.MemberAttribute != null)
			{
				if (daMemberMappingDefinition.MetaMemberAttribute != null)
					throw new MappingException(Resource1.DAMappingProvider_DAMemberAttribute_Precludes_MetaMemberAttribute);

				// Passes the untyped context, because member-through mapping goes back into the
				// common mapping path rather than a DA-specific one.
				MapThroughMember(daMemberMappingDefinition, targetType, targetObject, memberInfo, mappingContext, daMapper);
			}
		}

		/// <summary>
		/// Returns a value of a meta-member specified by name.
		/// </summary>
		/// <param name="metaName">A name of the meta-member to get value of.</param>
		/// <param name="targetObject">The target object to get value of the specified meta-member for.</param>
		/// <param name="mappingContext">An optional context, which can have impact on finding or creating the mappings.</param>
		/// <param name="mapper">A mapper used to establish the sources and mappings.</param>
		/// <returns>
		/// Value of the meta-member.
		/// </returns>
		[CanBeNull]
		protected override object GetMetaValue([NotNull] string metaName, [NotNull] object targetObject,
			[NotNull] AbstractMappingContext mappingContext, [NotNull] AbstractMapper mapper)
		{
			// Validate
			if (string.IsNullOrEmpty(metaName))
				throw new ArgumentException("The meta-member name must not be null or an empty string.", "metaName");
			if (targetObject == null)
				throw new ArgumentNullException("targetObject");
			if (mappingContext == null)
				throw new ArgumentNullException("mappingContext");
			if (mapper == null)
				throw new ArgumentNullException("mapper");

			var daMappingContext = (DAMappingContext) mappingContext;

			object result;

			// Only the three DA names are handled here; every other name, ServerDescriptor
			// included, goes to the common provider and then to the base.
			switch (metaName)
			{
				case "GroupParameters":
					result = daMappingContext.GroupParameters;
					break;
				case "NodeDescriptor":
					result = daMappingContext.NodeDescriptor;
					break;
				case "ReadParameters":
					result = daMappingContext.ReadParameters;
					break;
				default:
					result = base.GetMetaValue(metaName, targetObject, mappingContext, mapper);
					break;
			}

			// Done
			return result;
		}

		/// <summary>
		/// Maps a range to a specified target object using a specified member mapping definition object.
		/// </summary>
		/// <param name="memberMappingDefinition">A member mapping definition to apply.</param>
		/// <param name="targetType">The real type of target object.</param>
		/// <param name="targetObject">The target object to do mapping on.</param>
		/// <param name="memberInfo">The target object member to do mapping on. This is <see cref="MemberInfo"/> of this
		/// member in the <paramref name="targetType"/>.</param>
		/// <param name="mappingContext">A context specifying the mapping parameters.</param>
		/// <param name="mapper">A mapper used to establish the sources and mappings.</param>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		private void MapAsFolder([NotNull] DAMemberMappingDefinition memberMappingDefinition,
			[NotNull] Type targetType, [NotNull] object targetObject, [NotNull] MemberInfo memberInfo,
			[NotNull] DAMappingContext mappingContext, [NotNull] DAMapper mapper)
		{
			// Create the source
			var source = mapper.CreateFolderSource(mappingContext, memberMappingDefinition);
			// A null source makes the member silently unmapped instead of causing an error; the
			// same holds for items and properties.
			if (source == null)
				return;

			// Create the mapping
			var mapping = mapper.CreateFolderMapping(mappingContext.ParentMapping, memberMappingDefinition.FolderAttribute);

			// Create the target
			var target = new ObjectMemberLinkingTarget(targetType, targetObject, memberInfo);

			// Define the mapping
			mapper.DefineMapping(source, mapping, target, memberMappingDefinition.MappingTags);
		}

		/// <summary>
		/// Maps an item to a specified target object using a specified member mapping definition object.
		/// </summary>
		/// <param name="memberMappingDefinition">A member mapping definition to apply.</param>
		/// <param name="targetType">The real type of target object.</param>
		/// <param name="targetObject">The target object to do mapping on.</param>
		/// <param name="memberInfo">The target object member to do mapping on. This is <see cref="MemberInfo"/> of this
		/// member in the <paramref name="targetType"/>.</param>
		/// <param name="mappingContext">A context specifying the mapping parameters.</param>
		/// <param name="mapper">A mapper used to establish the sources and mappings.</param>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		private void MapAsItem([NotNull] DAMemberMappingDefinition memberMappingDefinition,
			[NotNull] Type targetType, [NotNull] object targetObject, [NotNull] MemberInfo memberInfo,
			[NotNull] DAMappingContext mappingContext, [NotNull] DAMapper mapper)
		{
			// Create the source
			var source = mapper.CreateItemSource(mappingContext, memberMappingDefinition);
			if (source == null)
				return;

			// Create the mapping
			var mapping = mapper.CreateItemMapping(mappingContext.ParentMapping, memberMappingDefinition.ItemAttribute);

			// Create the target
			var target = new ObjectMemberLinkingTarget(targetType, targetObject, memberInfo);

			// Define the mapping
			mapper.DefineMapping(source, mapping, target, memberMappingDefinition.MappingTags);
		}

		/// <summary>
		/// Maps a node to a specified target object using a specified member mapping definition object.
		/// </summary>
		/// <param name="memberMappingDefinition">A member mapping definition to apply.</param>
		/// <param name="targetType">The real type of target object.</param>
		/// <param name="targetObject">The target object to do mapping on.</param>
		/// <param name="memberInfo">The target object member to do mapping on. This is <see cref="MemberInfo"/> of this
		/// member in the <paramref name="targetType"/>.</param>
		/// <param name="mappingContext">A context specifying the mapping parameters.</param>
		/// <param name="mapper">A mapper used to establish the sources and mappings.</param>
		private void MapAsNode([NotNull] DAMemberMappingDefinition memberMappingDefinition,
			[NotNull] Type targetType, [NotNull] object targetObject, [NotNull] MemberInfo memberInfo,
			[NotNull] DAMappingContext mappingContext, [NotNull] DAMapper mapper)
		{
			// Only called when NodeAttribute is non-null, per the dispatch in
			// CollectMemberMappings.
			var metadata = memberMappingDefinition.NodeAttribute;

			// Deferred
			if (metadata.Deferred)
			{
				// The lambda captures the context instance, so any changes made to it before
				// invocation are visible when the deferred mapping finally runs.
				Func<object> mapFunction = () => mapper.DeferredMapNode(mappingContext);

				// The member must be writable and accept a Func<object>, otherwise reflection
				// fails at mapping time.
				memberInfo.SetValue(targetObject, mapFunction, null);
				return;
			}


			// Eager, historical algorithm
			// Create the mapping
			MapThroughMember(memberMappingDefinition, targetType, targetObject, memberInfo, mappingContext, mapper);
		}

		/// <summary>
		/// Maps a property to a specified target object using a specified member mapping definition object.
		/// </summary>
		/// <param name="memberMappingDefinition">A member mapping definition to apply.</param>
		/// <param name="targetType">The real type of target object.</param>
		/// <param name="targetObject">The target object to do mapping on.</param>
		/// <param name="memberInfo">The target object member to do mapping on. This is <see cref="MemberInfo"/> of this
		/// member in the <paramref name="targetType"/>.</param>
		/// <param name="mappingContext">A context specifying the mapping parameters.</param>
		/// <param name="mapper">A mapper used to establish the sources and mappings.</param>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		private void MapAsProperty([NotNull] DAMemberMappingDefinition memberMappingDefinition,
			[NotNull] Type targetType, [NotNull] object targetObject, [NotNull] MemberInfo memberInfo,
			[NotNull] DAMappingContext mappingContext, [NotNull] DAMapper mapper)
		{
			// Create the source
			var source = mapper.CreatePropertySource(mappingContext, memberMappingDefinition);
			if (source == null)
				return;

			// Create the mapping
			var mapping = mapper.CreatePropertyMapping(mappingContext.ParentMapping, memberMappingDefinition.PropertyAttribute);

			// Create the target
			var target = new ObjectMemberLinkingTarget(targetType, targetObject, memberInfo);

			// Define the mapping
			mapper.DefineMapping(source, mapping, target, memberMappingDefinition.MappingTags);
		}
	}
}
