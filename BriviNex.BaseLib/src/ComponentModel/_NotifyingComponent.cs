/*
 * Defines the COM class interface of a notifying component. Its only members are a default
 * DisplayString and the redeclared System.Object members; it carries no notification members of
 * its own. C# interface mapping accepts public inherited methods, so an implementing class
 * satisfies ToString, Equals, GetHashCode and GetType with the ones it inherits from System.Object
 * unless it declares its own.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;

namespace BriviNex.BaseLib.ComponentModel
{
	/// <summary>
	/// A component that makes notifications through synchronized callbacks or events.
	/// </summary>
	[ComVisible(true)]
	[CLSCompliant(false)]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_NotifyingComponent")]
	[Guid("F343CD94-7011-4ABD-B40D-7EA4AEDC6F49")]
	[InterfaceKind(ComInterfaceKind.ConcreteClassInterface)]
	[Description("A component that makes notifications through synchronized callbacks or events.")]
	public interface _NotifyingComponent
	{
		#region Non-Interface Members
		// ReSharper disable InconsistentNaming

		[CanBeNull]
		[DispId(0)]
		string DisplayString { [Description("The display string for the current object.")] get; }

		/// <summary>
		/// The new modifier places ToString in this interface so COM clients can call it, and the
		/// annotation allows the result to be null.
		/// </summary>
		[Description("Returns a string that represents the current object.")]
		[CanBeNull]
		new string ToString();

		[Description("Determines whether the specified object is equal to the current object.")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
		bool Equals([CanBeNull] object obj);

		/// <summary>
		/// Must stay consistent with Equals: equal objects return equal hash codes.
		/// </summary>
		[Description("Returns a hash code for the current object.")]
		new int GetHashCode();

		/// <summary>
		/// Exposed so that COM callers, which cannot reach System.Object directly, can ask for the
		/// runtime type.
		/// </summary>
		[Description("Gets the Type of the current instance.")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[CanBeNull]
		new Type GetType();
		#endregion // Non-Interface Members
	}
}
