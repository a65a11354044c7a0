namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
	using System;
	using JetBrains.Annotations;

	using BriviNex.BaseLib.Browsing;
	using BriviNex.BaseLib.LiveMapping;
	using BriviNex.BaseLib.Text;
	using BriviNex.EasyOpc.LiveMapping;
	using BriviNex.BaseLib.Testing;

	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.Linq;
	using System.Runtime.InteropServices;
	using BriviNex.BaseLib.Collections.Specialized;
	using BriviNex.BaseLib.Extensions;

	/// <summary>
	/// Holds parameters for resolving data access mapping.
	/// </summary>
	[PublicAPI]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[ComVisible(false)]
	public sealed class DAMappingContext : CommonMappingContext
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public DAMappingContext()
			: this(null, DAGroupParameters.Default, null, null, null, DAReadParameters.Default)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="serverDescriptor">Server descriptor.</param>
		/// <param name="groupParameters">Group parameters.</param>
		/// <param name="nodeDescriptor">Node descriptor.</param>
		/// <param name="readParameters">Read parameters.</param>
		public DAMappingContext([CanBeNull] ServerDescriptor serverDescriptor, [CanBeNull] DAGroupParameters groupParameters,
			[CanBeNull] DANodeDescriptor nodeDescriptor, [CanBeNull] DAReadParameters readParameters)
			: this(serverDescriptor, groupParameters, null, null, nodeDescriptor, readParameters)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="serverDescriptor">Server descriptor.</param>
		/// <param name="groupParameters">Group parameters.</param>
		/// <param name="nodePathTemplateString">Node path template string.</param>
		/// <param name="itemIdTemplateString">Item identifier template string.</param>
		/// <param name="nodeDescriptor">Node descriptor.</param>
		/// <param name="readParameters">Read parameters.</param>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames",
			MessageId = "string")]
		public DAMappingContext([CanBeNull] ServerDescriptor serverDescriptor, [CanBeNull] DAGroupParameters groupParameters,
			[CanBeNull] string nodePathTemplateString, [CanBeNull] string itemIdTemplateString,
			[CanBeNull] DANodeDescriptor nodeDescriptor, [CanBeNull] DAReadParameters readParameters)
			: base(serverDescriptor)
		{
			// Every argument is stored as given, with no null check; the parameterless constructor
			// passes the Default group and read parameters, while this one leaves null wherever
			// the caller passes null.
			GroupParameters = groupParameters;
			NodePathTemplateString = nodePathTemplateString;
			ItemIdTemplateString = itemIdTemplateString;
			NodeDescriptor = nodeDescriptor;
			ReadParameters = readParameters;
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="template">The mapping context to copy.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public DAMappingContext([NotNull] DAMappingContext template)
			: base(template)
		{
			GroupParameters = template.GroupParameters;
			NodePathTemplateString = template.NodePathTemplateString;
			ItemIdTemplateString = template.ItemIdTemplateString;
			NodeDescriptor = template.NodeDescriptor;
			ReadParameters = template.ReadParameters;
		}

		/// <summary>
		/// Determines whether two mapping contexts are equal.
		/// </summary>
		/// <param name="left">The first mapping context.</param>
		/// <param name="right">The second mapping context.</param>
		public static bool operator ==([CanBeNull] DAMappingContext left, [CanBeNull] DAMappingContext right)
		{
			// Routes through object.Equals(object, object), which handles two nulls and one null
			// before the override below runs, so comparing with null never dereferences.
			return Equals(left, right);
		}

		/// <summary>
		/// Determines whether two mapping contexts are not equal.
		/// </summary>
		/// <param name="left">The first mapping context.</param>
		/// <param name="right">The second mapping context.</param>
		public static bool operator !=([CanBeNull] DAMappingContext left, [CanBeNull] DAMappingContext right)
		{
			return !Equals(left, right);
		}

		/// <summary>
		/// Group parameters.
		/// </summary>
		[CanBeNull]
		public DAGroupParameters GroupParameters { get; set; }

		/// <summary>
		/// Item identifier template (in the macro language).
		/// </summary>
		[CanBeNull]
		public string ItemIdTemplateString { get; set; }

		/// <summary>
		/// Node descriptor.
		/// </summary>
		[CanBeNull]
		public DANodeDescriptor NodeDescriptor { get; set; }

		/// <summary>
		/// Node path template (in the macro language).
		/// </summary>
		[CanBeNull]
		public string NodePathTemplateString { get; set; }

		/// <summary>
		/// Read parameters.
		/// </summary>
		[CanBeNull]
		public DAReadParameters ReadParameters { get; set; }

		/// <summary>
		/// Applies member mapping definition to the current mapping context.
		/// </summary>
		/// <param name="memberMappingDefinition">A <see cref="AbstractMemberMappingDefinition"/> object
		/// this to this mapping context.</param>
		/// <remarks>
		/// Typically, the same mapping context object is passed to multiple mapping definition objects
		/// during a mapping. As this method is called for each of them, the effective (final) parameters
		/// of the current mapping context object are built.
		/// </remarks>
		public override void ApplyMemberMappingDefinition([NotNull] AbstractMemberMappingDefinition memberMappingDefinition)
		{
			// Validate
			if (memberMappingDefinition == null)
				throw new ArgumentNullException("memberMappingDefinition");

			// Base
			base.ApplyMemberMappingDefinition(memberMappingDefinition);

			// Root
			var daMemberMappingDefinition = (DAMemberMappingDefinition) memberMappingDefinition;

			// Each attribute replaces the matching setting outright rather than merging into it,
			// so for a given setting the last definition applied decides the result.
			if (daMemberMappingDefinition.SubscriptionAttribute != null)
				GroupParameters = ResolveGroupParameters(GroupParameters, daMemberMappingDefinition.SubscriptionAttribute);

			// Reads the template strings that the type definition has already put on this context,
			// so the type definition must be applied before its members for templates to take
			// effect.
			if (daMemberMappingDefinition.NodeAttribute != null)
				NodeDescriptor = ResolveNodeDescriptor(NodeDescriptor, NodePathTemplateString, ItemIdTemplateString,
					daMemberMappingDefinition.Name, daMemberMappingDefinition.NodeAttribute);

			if (daMemberMappingDefinition.ReadAttribute != null)
				ReadParameters = ResolveReadParameters(ReadParameters, daMemberMappingDefinition.ReadAttribute);
		}

		/// <summary>
		/// Applies type mapping definition to the current mapping context.
		/// </summary>
		/// <param name="typeMappingDefinition">A type mapping definition object to apply.</param>
		/// <remarks>
		/// Typically, the same mapping context object is passed to multiple mapping definition objects
		/// during and mapping. As this method is called for each of them, the effective (final)
		/// parameters of the current mapping context object are built.
		/// </remarks>
		public override void ApplyTypeMappingDefinition([NotNull] AbstractTypeMappingDefinition typeMappingDefinition)
		{
			// Validate
			if (typeMappingDefinition == null)
				throw new ArgumentNullException("typeMappingDefinition");

			// Base
			base.ApplyTypeMappingDefinition(typeMappingDefinition);

			// Root
			var daTypeMappingDefinition = (DATypeMappingDefinition) typeMappingDefinition;

			// Both templates are overwritten together, so a template attribute that leaves one
			// string null clears any template inherited for that string.
			if (daTypeMappingDefinition.ItemIdTemplateAttribute != null)
			{
				NodePathTemplateString = daTypeMappingDefinition.ItemIdTemplateAttribute.NodePathTemplateString;
				ItemIdTemplateString = daTypeMappingDefinition.ItemIdTemplateAttribute.ItemIdTemplateString;
			}

			// On the type level read parameters are resolved before group parameters; the two do
			// not depend on each other, so the order has no effect on the result.
			if (daTypeMappingDefinition.ReadAttribute != null)
				ReadParameters = ResolveReadParameters(ReadParameters, daTypeMappingDefinition.ReadAttribute);

			if (daTypeMappingDefinition.SubscriptionAttribute != null)
				GroupParameters = ResolveGroupParameters(GroupParameters, daTypeMappingDefinition.SubscriptionAttribute);
		}

		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/> and this instance are equal.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
		public override bool Equals(object obj)
		{
			// The type test rejects subclasses and other context types even when their base fields
			// match, so equality stays symmetric.
			return !ReferenceEquals(null, obj) && (ReferenceEquals(this, obj) || ((obj is DAMappingContext) && Equals((DAMappingContext) obj)));
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		public override int GetHashCode()
		{
			// Hashes the same five fields compared in Equals plus the base hash, so equal contexts
			// always hash alike; null fields add 0. Multiplying by 397 keeps the field order
			// significant, and overflow just wraps in an unchecked context.
			var hash = base.GetHashCode();
			hash = (397 * hash) ^ (GroupParameters != null ? GroupParameters.GetHashCode() : 0);
			hash = (397 * hash) ^ (ItemIdTemplateString != null ? ItemIdTemplateString.GetHashCode() : 0);
			hash = (397 * hash) ^ (NodeDescriptor != null ? NodeDescriptor.GetHashCode() : 0);
			hash = (397 * hash) ^ (NodePathTemplateString != null ? NodePathTemplateString.GetHashCode() : 0);
			hash = (397 * hash) ^ (ReadParameters != null ? ReadParameters.GetHashCode() : 0);
			return hash;
		}

		/// <summary>
		/// Returns result of equality test.
		/// </summary>
		/// <param name="other">The other mapping context.</param>
		private bool Equals([NotNull] DAMappingContext other)
		{
			// string.Equals is ordinal and treats two nulls as equal, matching the null handling
			// in the hash.
			return base.Equals(other) && Equals(GroupParameters, other.GroupParameters) && string.Equals(ItemIdTemplateString, other.ItemIdTemplateString)
				&& Equals(NodeDescriptor, other.NodeDescriptor) && string.Equals(NodePathTemplateString, other.NodePathTemplateString)
				&& Equals(ReadParameters, other.ReadParameters);
		}

		/// <summary>
		/// Expands the node template string.
		/// </summary>
		/// <param name="nodeTemplate">Node template.</param>
		/// <param name="parentNodePath">Parent node path.</param>
		/// <param name="parentItemId">Parent item identifier.</param>
		/// <param name="browseName">Browse name.</param>
		/// <returns>The expanded node.</returns>
		/// <exception cref="MappingException">An expansion error occurred.</exception>
		/// <remarks>
		/// This method performs template expansion using the macro expansion language.
		/// </remarks>
		[NotNull]
		private static string ExpandNodeTemplate([NotNull] string nodeTemplate, [CanBeNull] string parentNodePath, [CanBeNull] string parentItemId, [CanBeNull] string browseName)
		{
			// Create a macro expander
			var macroExpander = new MacroExpander();

			// Define standard macros
			if (parentNodePath != null)
				macroExpander.DefineMacro("ParentNodePath", parentNodePath);
			// Only macros with a non-null value are defined, so a template that uses ParentItemId
			// below the root, where it is null, shows up as an expansion error instead of
			// expanding to an empty string.
			if (parentItemId != null)
				macroExpander.DefineMacro("ParentItemId", parentItemId);
			if (browseName != null)
				macroExpander.DefineMacro("BrowseName", browseName);

			// Do the expansion
			IEnumerable<string> errors;
			// Expansion errors come back through the out list rather than being thrown; the check
			// below turns any non-empty list into one MappingException.
			var result = macroExpander.ExpandString(nodeTemplate, out errors);

			// Error checking
			var errorsArray = errors as string[] ?? errors.ToArray();
			// Each error is quoted and joined with ", " for the message, so two errors a and b
			// appear as "a", "b" together with the count 2 and the template.
			var count = errorsArray.Count();
			if (count != 0)
			{
				throw new MappingException(string.Format(CultureInfo.CurrentCulture, Resource1.DAMappingContext_ExpandNodeTemplate_Errors, count, nodeTemplate,
					string.Join(", ", errorsArray.Select(s => string.Format(CultureInfo.InvariantCulture, "\"{0}\"", s)))));
			}

			// Done
			return result;
		}

		/// <summary>
		/// Resolves a <see cref="DANodeDescriptor"/> object based on input values.
		/// </summary>
		/// <param name="nodeDescriptor">Starting (default) node descriptor.</param>
		/// <param name="nodePathTemplateString">Default node path template string.</param>
		/// <param name="itemIdTemplateString">Default item identifier template string.</param>
		/// <param name="memberName">Member name.</param>
		/// <param name="nodeAttribute">Node attribute.</param>
		/// <returns>
		/// Newly resolved <see cref="DANodeDescriptor"/> object.
		/// </returns>
		[NotNull]
		private static DANodeDescriptor ResolveNodeDescriptor([CanBeNull] DANodeDescriptor nodeDescriptor, [CanBeNull] string nodePathTemplateString,
			[CanBeNull] string itemIdTemplateString, [NotNull] string memberName, [NotNull] DANodeAttribute nodeAttribute)
		{
			// Corner cases
			var nodePath = (nodeDescriptor == null) ? null : nodeDescriptor.NodePath;
			// A null starting descriptor means the root: parent node path and item id are null and
			// the browse path starts at BrowsePath.Root.
			var itemId = (nodeDescriptor == null) ? null : nodeDescriptor.ItemId;

			// Calculate browse path
			var ancestorBrowsePath = (nodeDescriptor == null) ? null : nodeDescriptor.BrowsePath;
			if (ancestorBrowsePath == null)
				ancestorBrowsePath = BrowsePath.Root;
			// The path is cloned before Combine so the parent descriptor's browse path is not
			// changed, because it is shared by sibling members.
			var workingBrowsePath = ancestorBrowsePath.Clone();
			// With no explicit browse path the escaped member name becomes one more level, so a
			// member named Temp under root gives the browse path /Temp.
			var suffixBrowsePath = nodeAttribute.BrowsePath ?? BrowsePath.EscapeBrowseName(memberName);
			workingBrowsePath.Combine(suffixBrowsePath);

			// When the member adds a level and no template exists, the inherited node path and
			// item id would name the parent, so they are dropped; a member that adds no level
			// keeps the parent's values.
			if ((nodePathTemplateString == null) && (!suffixBrowsePath.IsEmpty()))
				nodePath = null;
			if ((itemIdTemplateString == null) && (!suffixBrowsePath.IsEmpty()))
				itemId = null;

			// Determine final node path
			var parentNodePath = nodePath;
			// Captured before the overrides below, so both templates expand against the parent's
			// values and not against a value this method has just computed.
			var parentItemId = itemId;
			if (nodeAttribute.NodePath != null)
			{
				// Simple case: Node attribute overrides node path
				nodePath = nodeAttribute.NodePath;
			}
			else if (nodePathTemplateString != null)
			{
				// If template string was supplied by mapping context, apply it instead
				var browseName = workingBrowsePath.BrowseNames[workingBrowsePath.BrowseNames.Count - 1];
				// The last browse name is the member's own level; BrowseNames must not be empty
				// here, and an empty working path would make the index -1 and throw.
				nodePath = ExpandNodeTemplate(nodePathTemplateString, parentNodePath, parentItemId, browseName);
			}

			// Determine final item identifier
			if (nodeAttribute.ItemId != null)
			{
				// Simple case: Node attribute overrides item identifier
				itemId = nodeAttribute.ItemId;
			}
			else if (itemIdTemplateString != null)
			{
				// If template string was supplied by mapping context, apply it instead
				var browseName = workingBrowsePath.BrowseNames[workingBrowsePath.BrowseNames.Count - 1];
				// An explicit ItemId on the attribute wins over the template, in the same way
				// NodePath does above.
				itemId = ExpandNodeTemplate(itemIdTemplateString, parentNodePath, parentItemId, browseName);
			}

			// Done
			return new DANodeDescriptor(nodePath, itemId, workingBrowsePath);
		}

		/// <summary>
		/// Resolves a <see cref="DAGroupParameters"/> object based on input values.
		/// </summary>
		/// <param name="groupParameters">Starting (default) group parameters.</param>
		/// <param name="subscriptionAttribute">Subscription attribute.</param>
		/// <returns>
		/// Newly resolved <see cref="DAGroupParameters"/> object.
		/// </returns>
		[NotNull]
		[SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
		private static DAGroupParameters ResolveGroupParameters([CanBeNull] DAGroupParameters groupParameters, [NotNull] DASubscriptionAttribute subscriptionAttribute)
		{
			// The starting parameters are ignored, so nothing set at an outer level survives;
			// every attribute value, including unset ones, replaces it.
			return new DAGroupParameters(subscriptionAttribute.RequestedUpdateRate,
				subscriptionAttribute.PercentDeadband, subscriptionAttribute.Locale);
		}

		/// <summary>
		/// Resolves a <see cref="DAReadParameters"/> object based on input values.
		/// </summary>
		/// <param name="readParameters">Starting (default) value parameters.</param>
		/// <param name="readAttribute">Read attribute.</param>
		/// <returns>
		/// Newly resolved <see cref="DAReadParameters"/> object.
		/// </returns>
		[NotNull]
		[SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
		private static DAReadParameters ResolveReadParameters([CanBeNull] DAReadParameters readParameters, [NotNull] DAReadAttribute readAttribute)
		{
			// As with group parameters, the previous read parameters are discarded and fully
			// replaced from the attribute.
			return new DAReadParameters(readAttribute.DataSource, readAttribute.ValueAge);
		}
	}
}
