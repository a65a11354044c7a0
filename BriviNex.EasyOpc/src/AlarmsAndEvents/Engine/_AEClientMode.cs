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
	/// Specifies how various operations are performed on OPC Alarms&amp;Events servers.
	/// </summary>
	[ComVisible(true)]
	[CLSCompliant(false)]
	[Guid("EA583E10-7DC7-43A6-B29E-3CA5FBFC28DB")]
	[InterfaceKind(ComInterfaceKind.Dispatch)]
	[MembersFrom(typeof(_Parameters))]
	[Description(@"Specifies how various operations are performed on OPC Alarms&Events servers.")]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _AEClientMode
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

	/// <summary>
	/// Specifies how the OPC client object performs various operations on OPC Alarms&amp;Events servers.
	/// </summary>
	[ComVisible(true)]
	[CLSCompliant(false)]
	[Guid("1907C649-CD2F-4D12-9FB1-9C31D755EF34")]
	[InterfaceKind(ComInterfaceKind.Dispatch)]
	[MembersFrom(typeof(_AEClientMode))]
	[Description(@"Specifies how the OPC client object performs various operations on OPC Alarms&Events servers.")]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _EasyAEClientMode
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
		/// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
		/// </summary>
		[NotNull]
		string StandardName { [Description(@"A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [param: CanBeNull] set; }

		/// <summary>
		/// A string identifying who is acknowledging the conditions.
		/// </summary>
		[NotNull]
		string AcknowledgerId { [Description(@"A string identifying who is acknowledging the conditions.")] get; [param: CanBeNull] set; }

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[CanBeNull]
		[DispId(0)]
		string DisplayString { [Description(@"The display string for the current object.")] get; }

		#endregion
	}
}
