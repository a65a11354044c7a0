using System;
using System.Diagnostics;
using System.Security;
using JetBrains.Annotations;

using BriviNex.BaseLib;


namespace BriviNex.EasyOpc.NetApi.DataAccess
{
	/// <summary>
	/// OPC DA Server handle.
	/// </summary>
	[SecuritySafeCritical]
	internal class NetApiOpcDaServerLink: IDisposable
	{
		#region Private fields

		/// <summary>
		/// The parental server instance.
		/// </summary>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly NetApiOpcDaServer _netApiOpcDaServer;

		/// <summary>
		/// The parental OPC-DA Client instance.
		/// </summary>
		[NotNull]
		private readonly NetApiEasyDAClient _netApiEasyDaClient;

		/// <summary>
		/// User's callback for connection status changes.
		/// </summary>
		[CanBeNull]
		private readonly Action<object, NetApiOpcDaServerStatusEventArgs> _serverStatusChanged;

		/// <summary>
		/// Unique hash used for identifying server links.
		/// </summary>
		private readonly Guid _hash = Guid.NewGuid();

		#endregion

		#region Construction and destruction

		/// <summary>
		/// Constructor.
		/// </summary>
		public NetApiOpcDaServerLink([NotNull] NetApiOpcDaServer netApiOpcDaServer,
			[NotNull] NetApiEasyDAClient netApiEasyDaClient,
			[CanBeNull] Action<object, NetApiOpcDaServerStatusEventArgs> serverStatusChanged)
		{
			// The link only forwards to the shared server; it owns neither the server nor the
			// client, so several links may point at one cached server.
			_netApiOpcDaServer = netApiOpcDaServer;
			_netApiEasyDaClient = netApiEasyDaClient;
			_serverStatusChanged = serverStatusChanged;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Gets the server.
		/// </summary>
		[NotNull]
		public NetApiOpcDaServer Server
		{
			get { return _netApiOpcDaServer; }
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Returns a string for a given locale.
		/// </summary>
		/// <param name="locale">The locale.</param>
		/// <param name="exception">If there was an error, the exception that caused it. Otherwise, <c>null</c>.</param>
		/// <returns>The locale string.</returns>
		[CanBeNull]
		public string ToLocale(long locale, [CanBeNull] out Exception exception)
		{
			return _netApiOpcDaServer.ToLocale(locale, out exception);
		}

		/// <summary>
		/// Returns an integer for a given locale string.
		/// </summary>
		/// <param name="input">The locale string. If <c>null</c> or empty, the current culture will be used.</param>
		/// <returns>The locale.</returns>
		public int GetLocale([CanBeNull] string input)
		{
			return NetApiOpcDaServer.GetLocale(input);
		}

		/// <summary>
		/// Tries to connect the server.
		/// </summary>
		/// <param name="exception">If there was an error, the exception that caused it. Otherwise, <c>null</c>.</param>
		public void Connect([CanBeNull] out Exception exception)
		{
			_netApiOpcDaServer.Connect(out exception);
		}

		/// <summary>Determines whether the specified object is equal to the current object.</summary>
		public override bool Equals([CanBeNull] object obj)
		{
			// Identity is by reference only: two links to the same server for the same client are
			// still distinct entries.
			return ReferenceEquals(this, obj);
		}

		/// <summary>Returns the hash code for this instance.</summary>
		public override int GetHashCode()
		{
			// The random GUID gives a hash fixed for the lifetime of the link and consistent with
			// reference equality.
			return _hash.GetHashCode();
		}

		/// <summary>Releases all resources used by this object.</summary>
		public void Dispose()
		{
			// Disposing does not tear down the server; it hands this link back with the client's
			// server-detach hold period, and the server decides when it may go.
			_netApiOpcDaServer.ServerLinkDisposed(this, _netApiEasyDaClient.InstanceParameters.HoldPeriods.ServerDetach);
		}

		/// <summary>
		/// Callback to be called when connection state changed.
		/// </summary>
		internal void OnServerStatusChanged([NotNull] object sender, [NotNull] NetApiOpcDaServerStatusEventArgs e)
		{
			// The callback is optional, so a link created without one silently drops status
			// notifications.
			if (_serverStatusChanged != null)
			{
				_serverStatusChanged(sender, e);
			}
		}

		#endregion
	}
}
