using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;

// ReSharper disable CheckNamespace
// ReSharper disable InconsistentNaming
// ReSharper disable UnusedParameter.Global
// ReSharper disable UnusedMember.Global

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
	// === INTERFACES ===

	/// <summary>
	/// Contains optimization parameters that reduce the load on the OPC server by keeping the connections open
	/// should they be soon needed again.
	/// </summary>
	[ComVisible(true)]
	[CLSCompliant(false)]
	[Guid("ED4F692D-BAAB-468A-AF06-7A645E0C4513")]
	[InterfaceKind(ComInterfaceKind.Dispatch)]
	[MembersFrom(typeof(_Parameters))]
	[Description(@"Contains optimization parameters that reduce the load on the OPC server by keeping the connections open should they be soon needed again.")]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _EasyAEClientHoldPeriods
	{
		#region Object methods

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		[CanBeNull]
		[Description(@"Returns a string that represents the current object.")]
		string ToString();

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		[Description(@"Determines whether the specified object is equal to the current object.")]
		bool Equals([CanBeNull, SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")] object obj);

		/// <summary>
		/// Returns a hash code for the current object.
		/// </summary>
		[Description(@"Returns a hash code for the current object.")]
		int GetHashCode();

		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[CanBeNull]
		[Description(@"Gets the Type of the current instance.")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		Type GetType();

		#endregion

		#region Properties

		/// <summary>
		/// After a server object is detached, connection to the OPC server will be maintained at least
		/// for the time period specified here.
		/// </summary>
		int ServerDetach { [Description(@"After a server object is detached, connection to the OPC server will be maintained at least for the time period specified here.")] get; set; }

		/// <summary>
		/// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
		/// </summary>
		[NotNull]
		string StandardName { [Description(@"A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [param: CanBeNull] set; }

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[CanBeNull]
		[DispId(0)]
		string DisplayString { [Description(@"The display string for the current object.")] get; }

		#endregion
	}
}
