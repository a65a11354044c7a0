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
	/// Interface corresponding to EasyMachineParameters class.
	/// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[Description("Contains parameters related to operations that target a specific computer but not a specific OPC server, such as browsing for OPC servers using various methods.")]
    [CLSCompliant(false)]
	[Guid("EB7EA73A-4088-4A54-9623-940F76199F9F")]
	[ComVisible(true)]
	[InterfaceKind(ComInterfaceKind.AutomationDual)]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[MembersFrom(typeof(_Parameters))]
	public interface _EasyMachineParameters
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
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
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
		/// The same name appears on the client parameters, but here it governs creating the OPCEnum
		/// object, not the server object.
		/// </summary>
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_OPCEnum")]
		int ExecutionContext
		{
			[Description("Indicates execution contexts in which the OPCEnum object is to be run.")]
			get;
			set;
		}

		/// <summary>
		/// Machine reconnect delay. Number of milliseconds.
		/// </summary>
		int MachineReconnectDelay
		{
			// The machine reconnect delay is in milliseconds, for example 5000 for five seconds.
			[Description("Machine reconnect delay. Number of milliseconds.")]
			get;
			set;
		}

		/// <summary>
		/// The Description attribute is repeated on the property and on its getter. Keep both texts
		/// in step.
		/// </summary>
		[Description("Indicates that activation security should be turned off when the OPCEnum object is created.")]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_OPCEnum")]
		bool TurnOffActivationSecurity
		{
			[Description("Indicates that activation security should be turned off when the OPCEnum object is created.")]
			get;
			set;
		}

		/// <summary>
		/// This applies to COM access made for machine-level operations such as browsing.
		/// </summary>
		bool UseCustomSecurity
		{
			[Description("Indicates that custom security settings should be used for COM object access.")]
			get;
			set;
		}

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        bool TurnOffCallSecurity
        {
            [Description("Sets the authentication level for COM object access to None.")]
            get;
            set;
        }

		/// <summary>
		/// This enables browsing through OPCEnum. BrowseFromRegistry is a separate switch, and each
		/// method can be allowed on its own.
		/// </summary>
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_OPCEnum")]
		bool BrowseViaCategories
		{
			[Description("Allows use of OPCEnum object (local or remote) when browsing for OPC servers.")]
			get;
			set;
		}

		/// <summary>
		/// This enables direct reading of the registry, on the local or a remote computer, when
		/// listing OPC servers.
		/// </summary>
		bool BrowseFromRegistry
		{
			[Description("Allows direct registry access (local or remote) when browsing for OPC servers.")]
			get;
			set;
		}
    }
}
