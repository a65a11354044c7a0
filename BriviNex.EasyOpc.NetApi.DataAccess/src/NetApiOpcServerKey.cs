using System;

using JetBrains.Annotations;


namespace BriviNex.EasyOpc.NetApi.DataAccess
{
	/// <summary>
	/// Full initialization data for .NET API OPC servers.
	/// </summary>
	/// <remarks>
	/// Used as a reference for OPC server lookup in the <see cref="NetApiOpcServerCache"/> collection.
	/// </remarks>
	internal class NetApiOpcServerKey
	{
		#region Construction and destruction

		/// <summary>
		/// Constructor.
		/// </summary>
		public NetApiOpcServerKey([NotNull] NetApiOpcServerKey key): this(new ServerDescriptor(key.ServerDescriptor), key.IsolatedGuid)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public NetApiOpcServerKey([NotNull] ServerDescriptor serverDescriptor, Guid isolatedGuid)
		{
			// Kept by reference; the copy constructor builds a new descriptor for callers that
			// need a detached key.
			ServerDescriptor = serverDescriptor;
			IsolatedGuid = isolatedGuid;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// If connecting to an isolated server, the isolated server GUID; otherwise an empty GUID.
		/// </summary>
		public Guid IsolatedGuid { get; private set; }

		/// <summary>
		/// Gets the server descriptor.
		/// </summary>
		[NotNull]
		public ServerDescriptor ServerDescriptor { get; private set; }

		#endregion

		#region Public methods

		/// <summary>
		/// Determines whether the specified System.Object is equal to the current object.
		/// </summary>
		public override bool Equals([CanBeNull] object obj)
		{
			if (ReferenceEquals(null, obj))
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			if (obj.GetType() != GetType())
				return false;
			return Equals((NetApiOpcServerKey)obj);
		}

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		public override int GetHashCode()
		{
			// It is important to return the same hash code for the same server name, for Dictionary to work properly

			// Note that there may be overlaps, but it is not likely; ProgID alone is enough
			return IsolatedGuid.GetHashCode() * 397 ^ ServerDescriptor.GetHashCode();
		}

		/// <summary>
		/// Returns the textual representation of the value of this instance.
		/// </summary>
		public override string ToString()
		{
			return ServerDescriptor + "(IsolatedGuid: " + IsolatedGuid + ")";
		}

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		protected bool Equals([NotNull] NetApiOpcServerKey other)
		{
			// Both parts must match; an empty GUID is matched like any other value.
			return IsolatedGuid.Equals(other.IsolatedGuid) && ServerDescriptor.Equals(other.ServerDescriptor);
		}

		#endregion
	}
}
