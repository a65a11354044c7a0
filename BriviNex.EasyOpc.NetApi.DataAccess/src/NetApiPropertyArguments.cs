using System.Diagnostics.CodeAnalysis;
using System.Security;

using JetBrains.Annotations;

using System;

using BriviNex.EasyOpc.DataAccess;


namespace BriviNex.EasyOpc.NetApi.DataAccess
{
	/// <summary>
	/// DA functions accessing node properties, internal arguments.
	/// </summary>
	[SecuritySafeCritical]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	internal class NetApiPropertyArguments: NetApiItemArguments
	{
		#region Construction and destruction

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="nodeDescriptor">Node Descriptor.</param>
		/// <param name="propertyID">Property ID.</param>
		/// <param name="state">Client assigned state.</param>
		public NetApiPropertyArguments([NotNull] DANodeDescriptor nodeDescriptor, Opc.Da.PropertyID propertyID,
			[CanBeNull] object state)
			: base(nodeDescriptor, state)
		{
			// Only the property ID is added here; node descriptor and client state are held by the
			// base arguments.
			PropertyID = propertyID;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="nodeDescriptor">Node Descriptor.</param>
		/// <param name="propertyID">Property ID.</param>
		/// <param name="state">Client assigned state.</param>
		/// <param name="value">The VTQ value that the operation should attempt to write.</param>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public NetApiPropertyArguments([NotNull] DANodeDescriptor nodeDescriptor, Opc.Da.PropertyID propertyID,
			[CanBeNull] object state, [NotNull] DAVtq value)
			: base(nodeDescriptor, state, value)
		{
			// This overload also carries the value to write to the property.
			PropertyID = propertyID;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// The Property ID.
		/// </summary>
		public Opc.Da.PropertyID PropertyID { get; private set; }

		#endregion

		#region Public methods

		/// <summary>
		/// Sets the value result; in a strongly-typed manner.
		/// </summary>
		/// <param name="itemProperty"><see cref="Opc.Da.ItemProperty"/> object, returned from an OPC server call.</param>
		/// <param name="e">The exception that the operation raised.</param>
		/// <param name="operationErrorcode">The number, corresponding to Win32 error code, of the operation that went wrong.</param>
		public void SetValueResult([NotNull] Opc.Da.ItemProperty itemProperty, [CanBeNull] Exception e,
			int operationErrorcode)
		{
			// The property's own value is passed as the result value, with the whole property
			// object kept alongside it.
			SetValueResult(itemProperty.Value, itemProperty, e, operationErrorcode);
		}

		#endregion
	}
}
