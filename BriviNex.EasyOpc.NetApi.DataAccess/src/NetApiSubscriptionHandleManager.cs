using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib;


namespace BriviNex.EasyOpc.NetApi.DataAccess
{
	/// <summary>
	/// Encapsulates handling of OPC subscription handles, but NOT subscription objects associated with them
	/// (and thus not responsible for disposing of those objects).
	/// This class is used in two capacities: for a server, but also to descend to EasyOPC//COM API via NetApiItemAdapter.
	/// </summary>
	[SecuritySafeCritical]
	internal class NetApiSubscriptionHandleManager
	{
		#region Public constants

		/// <summary>The value of an invalid (unassigned) handle.</summary>
		public const int InvalidHandle = 0;

		#endregion

		#region Private fields

		/// <summary>
		/// Handle manager.
		/// </summary>
		[NotNull]
		private readonly HandleManager<object> _handleManager;

		/// <summary>
		/// Assigned handles container.
		/// </summary>
		[NotNull]
		private readonly Dictionary<int, NetApiSubscription> _assignedHandles = new Dictionary<int, NetApiSubscription>();

		#endregion

		#region Construction and destruction

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="offset">The handles offset.</param>
		public NetApiSubscriptionHandleManager(int offset)
		{
			// The offset shifts where allocated handles start, so managers created with different
			// offsets can keep their ranges apart.
			_handleManager = new HandleManager<object>(offset);
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Allocates the handle.
		/// </summary>
		/// <returns>A new handle value.</returns>
		public int AllocateHandle()
		{
			// We use the same comparer in all API's, so it doesn't matter what type of object to use
			return _handleManager.AllocateHandle(this);
		}

		/// <summary>
		/// Assigns the handle to a specified .NET API subscription.
		/// </summary>
		/// <param name="handle">The handle.</param>
		/// <param name="subscription">The subscription.</param>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public void AssignHandle(int handle, [NotNull] NetApiSubscription subscription)
		{
			// Synchronize access to the assigned handles
			lock (_assignedHandles)
			{
				// Reassigning an existing handle replaces its subscription rather than throwing on
				// a duplicate key.
				if (_assignedHandles.ContainsKey(handle))
				{
					_assignedHandles[handle] = subscription;
				}
				else
				{
					_assignedHandles.Add(handle, subscription);
				}
			}
		}

		/// <summary>
		/// Assigns the handles to a specified .NET API subscription.
		/// </summary>
		/// <param name="handles">The handles.</param>
		/// <param name="subscription">The subscription.</param>
		public void AssignHandles([NotNull] int[] handles, [NotNull] NetApiSubscription subscription)
		{
			// Synchronize access to the assigned handles
			lock (_assignedHandles)
			{
				// All handles go in under one lock, so other threads see either none or all of
				// them.
				foreach (int handle in handles)
				{
					if (_assignedHandles.ContainsKey(handle))
					{
						_assignedHandles[handle] = subscription;
					}
					else
					{
						_assignedHandles.Add(handle, subscription);
					}
				}
			}
		}

		/// <summary>
		/// Frees the handle.
		/// </summary>
		/// <param name="handle">The handle.</param>
		public void FreeHandle(int handle)
		{
			// Remove it from the list
			UnassignHandle(handle);

			// The return value is ignored.
			bool result = _handleManager.FreeHandle(handle);
		}

		/// <summary>
		/// Unassigns the handles from a specified .NET API subscription.
		/// </summary>
		/// <param name="handles">The handles.</param>
		public void UnassignHandles([NotNull] int[] handles)
		{
			lock (_assignedHandles)
			{
				foreach (int key in handles)
				{
					// Unknown handles are ignored; Remove returns false instead of throwing.
					_assignedHandles.Remove(key);
				}
			}
		}

		/// <summary>
		/// Unassigns the handle from a specified .NET API subscription.
		/// </summary>
		/// <param name="handle">The handle.</param>
		public void UnassignHandle(int handle)
		{
			lock (_assignedHandles)
			{
				// Remove the handle
				_assignedHandles.Remove(handle);
			}
		}

		/// <summary>
		/// Checks whether a handle is known to this subscription handle manager.
		/// </summary>
		/// <param name="handle">The handle.</param>
		/// <returns><c>true</c> if the handle is known; <c>false</c> otherwise.</returns>
		public bool IsKnownItemSubscriptionHandle(int handle)
		{
			bool result;
			lock (_assignedHandles)
			{
				result = _assignedHandles.ContainsKey(handle);
			}
			return result;
		}

		/// <summary>
		/// Gets a snapshot of assigned handles, assigned to corresponding subscriptions.
		/// </summary>
		/// <returns>A snapshot of assigned handles.</returns>
		[NotNull]
		public Dictionary<int, NetApiSubscription> GetAssignedHandlesSnapshot()
		{
			// Synchronize generating the copy
			lock (_assignedHandles)
			{
				// Copy the collection
				return new Dictionary<int, NetApiSubscription>(_assignedHandles);
			}
		}

		#endregion
	}
}
