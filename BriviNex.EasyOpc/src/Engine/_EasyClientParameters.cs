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
	/// Interface corresponding to EasyClientParameters class.
	/// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [Description("Contains parameters that influence operations that target a specific OPC server a whole.")]
    [CLSCompliant(false)]
	[Guid("9883E930-D681-4466-B0FC-3C8D12209B6E")]
	[ComVisible(true)]
	[InterfaceKind(ComInterfaceKind.AutomationDual)]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[MembersFrom(typeof(_Parameters))]
	public interface _EasyClientParameters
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
		[DispId(0)]
		[CanBeNull]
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
			// The setter accepts null, but the getter is NotNull. Assigning null is expected to
			// read back as a non-null value, such as empty.
			[CanBeNull]
			set;
		}

        /// <summary>
        /// Client reconnect delay. Number of milliseconds.
        /// </summary>
        int ClientReconnectDelay
        {
            [Description("Client reconnect delay. Number of milliseconds.")]
            get;
            // All delays and periods in this interface are in milliseconds. For example, 10000
            // means ten seconds.
            set;
        }

        /// <summary>
        /// This is a plain int rather than an enum, so automation clients can pass flags directly.
        /// It selects the execution contexts for creating the server object.
        /// </summary>
        int ExecutionContext
        {
            [Description("Indicates execution contexts in which the OPC server object is to be run.")]
            get;
            set;
        }

		/// <summary>
		/// Server failed reconnect delay. Number of milliseconds.
		/// </summary>
		int ServerFailedReconnectDelay
		{
			[Description("Server failed reconnect delay. Number of milliseconds.")]
			get;
			// This delay is separate from ClientReconnectDelay, so a failed server can be retried
			// on a different schedule.
			set;
		}

		/// <summary>
		/// Server shutdown reconnect delay. Number of milliseconds.
		/// </summary>
        int ServerShutdownReconnectDelay
        {
            [Description("Server shutdown reconnect delay. Number of milliseconds.")]
            get;
            set;
        }

        /// <summary>
        /// Server status check period. Number of milliseconds.
        /// </summary>
		int ServerStatusCheckPeriod
		{
			// The status check period sets how often the server is polled. A smaller value detects
			// failures sooner but adds calls to the server.
			[Description("Server status check period. Number of milliseconds.")]
			get;
			set;
		}

        /// <summary>
        /// This applies when the server object is created, so changing it has no effect on a
        /// connection that already exists.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        bool TurnOffActivationSecurity
        {
            [Description("Indicates that activation security should be turned off when the OPC server object is created.")]
            get;
            set;
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        bool TurnOffCallSecurity
        {
            // This lowers COM call authentication to None, so calls are made without
            // authentication.
            [Description("Sets the authentication level for COM object access to None.")]
            get;
            set;
        }

        /// <summary>
        /// These three security flags are independent booleans. Their combined effect is decided by
        /// the engine, not by this interface.
        /// </summary>
        bool UseCustomSecurity
        {
            [Description("Indicates that custom security settings should be used for COM object access.")]
            get;
            set;
        }
    }
}
