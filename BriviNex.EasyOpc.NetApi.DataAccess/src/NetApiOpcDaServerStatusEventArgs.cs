using System;
using System.Diagnostics.CodeAnalysis;
using System.Security;

using JetBrains.Annotations;


namespace BriviNex.EasyOpc.NetApi.DataAccess
{
	/// <summary>
	/// Provides data for the <see cref="NetApiOpcDaServerStatusEventArgs"/> event.
	/// </summary>
	[SecuritySafeCritical]
	[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Da")]
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Api")]
	internal class NetApiOpcDaServerStatusEventArgs: EventArgs
	{
		#region Constructors and destructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public NetApiOpcDaServerStatusEventArgs([NotNull] NetApiOpcDaServerStatus serverStatus,
			bool serverStatusChanged, bool restoreSubscription, bool serverDisconnected
		)
		{
			// The status is copied so a handler holding the event args sees the value as it was
			// when raised.
			ServerStatus = new NetApiOpcDaServerStatus(serverStatus);
			ServerStatusChanged = serverStatusChanged;
			RestoreSubscription = restoreSubscription;
			ServerDisconnected = serverDisconnected;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Gets the server status.
		/// </summary>
		[NotNull]
		public NetApiOpcDaServerStatus ServerStatus { get; private set; }

		/// <summary>
		/// Gets a value indicating whether the subscription should be restored.
		/// <c>true</c> if the subscription should be restored;
		/// <c>false</c> if the subscription is still valid.
		/// </summary>
		public bool RestoreSubscription { get; private set; }

		/// <summary>
		/// Gets a value indicating whether the server disconnected.
		/// <c>true</c> if the server disconnected;
		/// <c>false</c> otherwise.
		/// </summary>
		public bool ServerDisconnected { get; private set; }

		/// <summary>
		/// Gets a value indicating whether the server status changed.
		/// <c>true</c> if the server status changed;
		/// <c>false</c> otherwise.
		/// </summary>
		public bool ServerStatusChanged { get; private set; }

		#endregion
	}
}
