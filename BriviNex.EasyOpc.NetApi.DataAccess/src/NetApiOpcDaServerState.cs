using System.Diagnostics.CodeAnalysis;


namespace BriviNex.EasyOpc.NetApi.DataAccess
{
	/// <summary>
	/// The state of an OPC DA server, as recognized by <see cref="NetApiOpcDaServerStatus"/>: the
	/// states of <see cref="Opc.Da.serverState"/> and those of the engine itself.
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Da")]
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Api")]
	internal enum NetApiOpcDaServerState
	{
		/// <summary>No status has been recognized yet.</summary>
		Unrecognized = 0,

		/// <summary>The status could not be obtained; an exception tells why.</summary>
		Exception,

		/// <summary>The server is shutting down.</summary>
		Shutdown,

		/// <summary>The server reported a state outside the known ones.</summary>
		UnexpectedValue,

		/// <summary>The server is running normally.</summary>
		Running,

		/// <summary>The server failed.</summary>
		Failed,

		/// <summary>The server is running but has no configuration.</summary>
		NoConfig,

		/// <summary>The server is suspended.</summary>
		Suspended,

		/// <summary>The server is in test mode.</summary>
		Test,

		/// <summary>The server has lost communication with its data sources.</summary>
		CommFault,

		/// <summary>The server reported an unknown state.</summary>
		Unknown,
	}
}
