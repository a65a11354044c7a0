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
	/// Adaptable parameters for non-isolated client objects.
	/// </summary>
	[ComVisible(true)]
	[CLSCompliant(false)]
	[Guid("DB7C0CFE-771F-4736-900F-5109A10DD723")]
	[InterfaceKind(ComInterfaceKind.Dispatch)]
	[MembersFrom(typeof(_Parameters))]
	[Description(@"Adaptable parameters for non-isolated client objects.")]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _EasyAEAdaptableParameters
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
}
