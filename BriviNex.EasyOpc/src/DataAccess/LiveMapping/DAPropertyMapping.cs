namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics.Contracts;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using JetBrains.Annotations;
	using BriviNex.BaseLib.Data;
	using BriviNex.BaseLib.LiveMapping;
	using BriviNex.BaseLib.OperationModel;
	using BriviNex.BaseLib.OperationModel.Generic;
	using Resource1 = BriviNex.EasyOpc.Resource1;

	[ComVisible(false)]
	// ReSharper disable once RedundantExtendsListEntry
	public abstract class DAPropertyMapping : AbstractMapping
	{
		#region Public Constants

		/// <summary>
		/// The value of <see cref="Kind"/> when none is explicitly specified.
		/// </summary>
		public const DAPropertyMappingKind DefaultKind = DAPropertyMappingKind.Value;

		#endregion

		#region Constructors

		// ReSharper disable once RedundantExtendsListEntry
		protected DAPropertyMapping([CanBeNull] AbstractMapping parent, [NotNull] Type propertyType,
				DAPropertyMappingKind kind) : base(parent)
		{
			// Only the property type is checked; a null parent is allowed and passed to the base
			// mapping.
			Contract.Requires<ArgumentNullException>(propertyType != null, "propertyType");

			// Kind and PropertyType have private setters, so they are fixed once the mapping is
			// constructed.
			Kind = kind;
			PropertyType = propertyType;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Specifies how the OPC Data Access property will be mapped.
		/// </summary>
		/// <seealso cref="DAPropertyMappingKind"/>
		[Description("Specifies how the OPC Data Access property will be mapped.")]
		[DefaultValue(DAPropertyMappingKind.Value)]
		public DAPropertyMappingKind Kind { get; private set; }

		/// <summary>
		/// Specifies the source of property values on the server that this mapping is linked to.
		/// </summary>
		/// <value>
		/// The mapping source:
		/// </value>
		/// <remarks>
		/// Setting this property has effect only when this mapping belongs to a mapping set (see
		/// <see cref="ServerMapping.MappingSets" />). In such cases, the set-level mapping source
		/// <see cref="DAMappingSet.PropertyMappingSource" /> has to be either <c>null</c> (no mapping source) or the
		/// mapping source must be able to accept instances of type <see cref="DAPropertyMapping" />.
		/// </remarks>
		/// <seealso cref="DAPropertySource" />
		/// <seealso cref="DAMappingSet.PropertyMappingSource" />
		/// <seealso cref="DAStandardMappingSet" />
		[CanBeNull]
		[DefaultValue(null)]
		public new DAPropertySource MappingSource
		{
			// The base source is cast on read, so the getter throws InvalidCastException if the
			// base holds a source that is not a DAPropertySource.
			get { return (DAPropertySource) base.MappingSource; }
			[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
			internal set { base.MappingSource = value; }
		}

		[Description("The type of OPC property.")]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		[NotNull]
		public Type PropertyType { get; private set; }

		#endregion

		#region Public Methods

		/// <summary>
		/// Sets the state of the mapping from specified <see cref="ValueResult" /> object.
		/// </summary>
		/// <param name="valueResult">
		/// The value result.
		/// </param>
		/// <remarks>
		/// Will call <see cref="AbstractMapping.SetTargetValue" />.
		/// The method is typically called by internal operations, not by user code.
		/// </remarks>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public void SetResult([NotNull] ValueResult valueResult)
		{
			Contract.Requires<ArgumentNullException>(valueResult != null, "valueResult");
			// Every branch below writes into the linking target, so a mapping that is not yet
			// linked is rejected before any work is done.
			Contract.Requires<InvalidOperationException>(LinkingTarget != null,
				Resource1.DAPropertyMapping_SetResult_ValueResult_LinkingTarget_Null);

			// Set the target value
			switch (Kind)
			{
				// The wrapper is built by reflection because PropertyType is known only at run
				// time. For an int property the target receives a ValueResult<int> built from this
				// result; for object it receives a plain ValueResult.
				case DAPropertyMappingKind.Result:
					// This is only legal when the linking target accepts a ValueResult<> of the property type
					// or when property type is "object"
					Type genericValueResultType = (PropertyType == typeof(object))
						? typeof(ValueResult)
						: typeof(ValueResult<>).MakeGenericType(PropertyType);
					// Find appropriate constructor
					ConstructorInfo constructorInfo = genericValueResultType.GetConstructor(
						BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null,
						new[] {typeof(ValueResult)}, null);
					// If the chosen type has no constructor taking a single ValueResult,
					// constructorInfo is null and this call throws NullReferenceException.
					object instance = constructorInfo.Invoke(new object[] {valueResult});
					SetTargetValue(genericValueResultType, instance);
					break;
				// Unlike the Value kind, the error kinds are written even when the result
				// succeeded, so the target is updated on every result.
				case DAPropertyMappingKind.ErrorCode:
					// Set the error code value into the target property
					SetTargetValue(typeof(int), valueResult.ErrorCode);
					break;
				case DAPropertyMappingKind.Exception:
					// Set the exception into the target property
					SetTargetValue(typeof(Exception), valueResult.Exception);
					break;
				case DAPropertyMappingKind.ErrorMessage:
					// Set the error message value into the target property
					SetTargetValue(typeof(string), valueResult.ErrorMessage);
					break;
				case DAPropertyMappingKind.StatusInfo:
					// Set the status info value into the target property
					StatusInfo statusInfoValue = valueResult.Succeeded ? StatusInfo.On : StatusInfo.Off;
					SetTargetValue(typeof(StatusInfo), statusInfoValue);
					break;
				// A failed result leaves the target unchanged, so it keeps the last good value
				// instead of being cleared. A successful null value is still written.
				case DAPropertyMappingKind.Value:
					// This is allowed in both directions
					if (valueResult.Exception == null) // Only set value if there is valid value available
					{
						SetTargetValue(PropertyType, valueResult.Value);
					}
					break;
			}
		}

		#endregion

		#region Private and Protected Methods

		/// <summary>
		/// The type is serialized only when it differs from object, which is the value
		/// ShouldSerializePropertyType treats as needing no output.
		/// </summary>
		private bool ShouldSerializePropertyType()
		{
			return PropertyType != typeof(object);
		}

		#endregion
	}
}
