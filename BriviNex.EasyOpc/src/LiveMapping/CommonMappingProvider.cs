namespace BriviNex.EasyOpc.LiveMapping
{
	using System;
	using System.Runtime.InteropServices;
	using JetBrains.Annotations;

	using BriviNex.BaseLib.LiveMapping;
	using BriviNex.BaseLib.LiveMapping.Extensions;

	/// <summary>
	/// Provides methods and properties for applying creation mapping.
	/// </summary>
	/// <remarks>
	/// This abstract class provides methods defining the generic algorithms for mapping a target object graph
	/// to bound source objects.
	/// </remarks>
	[PublicAPI]
	[ComVisible(false)]
	public abstract class CommonMappingProvider : AbstractMappingProvider
	{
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

			// The cast requires every context passed here to derive from CommonMappingContext.
			var commonMappingContext = (CommonMappingContext) mappingContext;

			object result;

			// Handles only ServerDescriptor; unknown names fall through to the base, where any
			// lookup failure is handled.
			switch (metaName)
			{
				case "ServerDescriptor":
					result = commonMappingContext.ServerDescriptor;
					break;
				default:
					result = base.GetMetaValue(metaName, targetObject, mappingContext, mapper);
					break;
			}
			// Done
			return result;
		}
	}
}
