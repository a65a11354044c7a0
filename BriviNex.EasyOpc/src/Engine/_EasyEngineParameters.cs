using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.Engine
{
	/// <summary>
	/// Interface corresponding to EasyEngineParameters class.
	/// </summary>
    [Description("Contains parameters that are perpetually shared among all instances of engine objects.")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [CLSCompliant(false)]
	[Guid("E3F3B427-05D2-4552-A4A2-989DC1652C00")]
	[ComVisible(true)]
	[InterfaceKind(ComInterfaceKind.AutomationDual)]
	[MembersFrom(typeof(_Parameters))]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	public interface _EasyEngineParameters
	{
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		[Description("Returns a string that represents the current object.")]
		[CanBeNull]
		string ToString();

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
		[Description("Determines whether the specified object is equal to the current object.")]
		bool Equals([CanBeNull] object obj);

		/// <summary>
		/// Returns a hash code for the current object.
		/// </summary>
		[Description("Returns a hash code for the current object.")]
		int GetHashCode();

		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[Description("Gets the Type of the current instance.")]
		[CanBeNull]
		Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[CanBeNull]
		[DispId(0)]
		string DisplayString
		{
			// DispId 0 exposes the display string as the default member.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
		/// </summary>
		[NotNull]
		string StandardName
		{
			[Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
			get;
			// The setter accepts null, while the getter never returns null.
			[CanBeNull]
			set;
		}

		/// <summary>
		/// Auto adjustment period. Number of milliseconds.
		/// </summary>
		int AutoAdjustmentPeriod
		{
			// These values are shared by all engine instances, so a change affects every client in
			// the process. All periods here are in milliseconds.
			[Description("Auto adjustment period. Number of milliseconds.")]
			get;
			set;
		}

		/// <summary>
		/// Garbage collection period. Number of milliseconds.
		/// </summary>
		int GarbageCollectionPeriod
		{
			[Description("Garbage collection period. Number of milliseconds.")]
			get;
			set;
		}

		/// <summary>
		/// Worker sleep delay. Number of milliseconds.
		/// </summary>
		int WorkerSleepDelay
		{
			// The worker sleep delay is in milliseconds. A lower value makes the worker loop more
			// responsive but raises CPU use.
			[Description("Worker sleep delay. Number of milliseconds.")]
			get;
			set;
		}

        /// <summary>
        /// This is a count of queued events, not milliseconds, unlike the other parameters here.
        /// </summary>
        int DefaultEventQueueSize
        {
            [Description("Default event queue size.")]
            get;
            set;
        }
    }
}
