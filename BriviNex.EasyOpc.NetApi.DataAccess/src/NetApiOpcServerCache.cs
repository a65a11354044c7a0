using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Security;
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;


namespace BriviNex.EasyOpc.NetApi.DataAccess
{
	/// <summary>
	/// Cache of .NET API OPC Servers; instance server objects.
	/// </summary>
	[SecuritySafeCritical]
	internal class NetApiOpcServerCache: IDisposable
	{
		#region Private fields

		/// <summary>
		/// The servers container; stores <see cref="NetApiOpcDaServer"/> objects.
		/// </summary>
		[NotNull]
		private readonly Dictionary<NetApiOpcServerKey, NetApiOpcDaServer> _servers = new Dictionary<NetApiOpcServerKey, NetApiOpcDaServer>();

		/// <summary>
		/// The web proxy.
		/// </summary>
		[CanBeNull]
		private readonly WebProxy _proxy;

		/// <summary><c>1</c> if someone entered the <see cref="Dispose(bool)"/> method; <c>0</c> otherwise.</summary>
		private int _disposeEntered;

		/// <summary>
		/// <c>true</c> if this object instance has been disposed; <c>false</c> otherwise.
		/// </summary>
		private volatile bool _disposed;


		#endregion

		#region Construction and destruction

		/// <summary>The finalizer.</summary>
		~NetApiOpcServerCache()
		{
			// The finalizer disposes the global cache, not necessarily this instance.
			if (GlobalNetApiOpcServerCache != null)
			{
				GlobalNetApiOpcServerCache.Dispose();
			}
		}

		#endregion

		#region Public static properties

		/// <summary>
		/// Global cache of <see cref="NetApiOpcDaServer"/> instances.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
		public static NetApiOpcServerCache GlobalNetApiOpcServerCache = new NetApiOpcServerCache();
		#endregion

		#region Public methods

		/// <summary>
		/// Creates the OPC server link.
		/// </summary>
		/// <param name="serverDescriptor">The server descriptor.</param>
		/// <param name="netApiEasyDaClient">The client.</param>
		/// <returns>
		/// The server instance.
		/// </returns>
		[NotNull]
		public NetApiOpcDaServerLink CreateOpcServerLink([NotNull] ServerDescriptor serverDescriptor,
			[NotNull] NetApiEasyDAClient netApiEasyDaClient)
		{
			return CreateOpcServerLink(serverDescriptor, netApiEasyDaClient, null);
		}

		/// <summary>
		/// Creates the OPC server link.
		/// </summary>
		/// <param name="serverDescriptor">The server descriptor.</param>
		/// <param name="netApiEasyDaClient">The client.</param>
		/// <param name="serverStatusChanged">Callback to be called when status changes.</param>
		/// <returns>
		/// The server instance.
		/// </returns>
		[NotNull]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		public NetApiOpcDaServerLink CreateOpcServerLink([NotNull] ServerDescriptor serverDescriptor,
			[NotNull] NetApiEasyDAClient netApiEasyDaClient, [CanBeNull] Action<object, NetApiOpcDaServerStatusEventArgs> serverStatusChanged)
		{
			// Checked before the key is built for a cheap early exit, and again under the lock
			// because disposal may start in between.
			if (_disposed)
				throw new ObjectDisposedException(GetType().FullName);

			NetApiOpcDaServer server;

			// The isolated GUID is part of the key, so the same server reached through different
			// isolation contexts gets separate cached servers.
			NetApiOpcServerKey serverKey = new NetApiOpcServerKey(serverDescriptor, netApiEasyDaClient.IsolatedGuid);

			// Note that any locking in this class is coarse-grained, because it is much cheaper then
			// managing a collection of fine-grained lock objects.
			lock (_servers)
			{
				if (_disposed)
					throw new ObjectDisposedException(GetType().FullName);

				// Use an existing server link or create another one if not existing yet
				if (!_servers.TryGetValue(serverKey, out server))
				{
					// The cache passes its own removal callback so the server can ask to be
					// dropped when its last link goes away.
					server = new NetApiOpcDaServer(_proxy, serverKey, DestroyOpcServer);
					_servers.Add(server.ServerKey, server);
				}

				// Separating this logic to a server is questionable, because, from the architectural point of view,
				// a server cannot create a server link to itself.
				// This is however a much better choice than trying to do that outside of the server,
				// which is, off course, possible as well.
				return server.CreateServerLink(netApiEasyDaClient, serverStatusChanged);
			}

		}

		/// <summary>
		/// Releases all resources used by this instance of the class.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Destroys the OPC server.
		/// </summary>
		/// <param name="server">The server.</param>
		private void DestroyOpcServer([NotNull] NetApiOpcDaServer server)
		{
			// Once disposal starts, the cache clears all servers itself, so individual removals
			// are skipped.
			if (_disposed)
				return;

			// Note that any locking in this class is coarse-grained, because it is often much cheaper then
			// managing a collection of fine-grained lock objects.
			lock (_servers)
			{
				if (_disposed)
					return;

				// The server is asked again under the lock because a new link may have been
				// created after it requested destruction.
				if (server.CanBeDestroyed(false))
				{
					_servers.Remove(server.ServerKey);
					server.Dispose();
				}
			}
		}

		#endregion

		#region Protect IDisposable

		/// <summary>
		/// This method causes this object instance to release all unmanaged and optionally managed resources.
		/// </summary>
		/// <param name="disposing"><c>true</c> if managed resources should be disposed; <c>false</c>
		/// if only unmanaged resources should be disposed.</param>
		protected virtual void Dispose(bool disposing)
		{
			// Turn "sequential" disposals to "exclusive-sequential" ones.
			if (Interlocked.Exchange(ref _disposeEntered, 1) != 0)
				return;

			// Set before taking the lock so concurrent create and destroy calls stop as soon as
			// they see it.
			_disposed = true;

			if (disposing)
			{
				// Note that any locking in this class is coarse-grained, because it is often much cheaper then
				// managing a collection of fine-grained lock objects.
				lock (_servers)
				{
					// Tell the servers that we are disposing them
					for (int i = 0; i < _servers.Count; i++)
					{
						// ElementAt walks the dictionary from the start each time, so this loop is
						// quadratic in the number of servers.
						NetApiOpcDaServer server = _servers.ElementAt(i).Value;
						server.Dispose();
					}

					// Cleared only after every server got its Dispose call.
					_servers.Clear();
				}
			}
		}

		#endregion
	}
}
