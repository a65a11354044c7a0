using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Security;

using JetBrains.Annotations;


namespace BriviNex.EasyOpc.NetApi.DataAccess
{
	/// <summary>
	/// .NET OPC Subscription adapter.
	/// </summary>
	[SecuritySafeCritical]
	internal class NetApiOpcDaSubscription
	{
		#region Private fields

		/// <summary>
		/// Validity status.
		/// </summary>
		private volatile bool _isValid;

		/// <summary>
		/// Unique subscription ID, used to uniquely identify a subscription instance even if the same subscription
		/// gets multiple handles assigned.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Guid _subscriptionId = Guid.NewGuid();

		#endregion

		#region Construction and destruction

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parameters">Subscription-global parameters.</param>
		/// <param name="subscription">Encapsulated OPC Subscription object.</param>
		public NetApiOpcDaSubscription([NotNull] NetApiSubscriptionGlobalParameters parameters,
			[NotNull] Opc.Da.ISubscription subscription)
		{
			Parameters = parameters;
			Subscription = subscription;
			// A new wrapper starts valid; once invalidated it never becomes valid again, and a
			// fresh wrapper must be created.
			_isValid = true;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Subscription-global parameters.
		/// </summary>
		[NotNull]
		public NetApiSubscriptionGlobalParameters Parameters { get; private set; }

		/// <summary>
		/// Contained OPC subscription.
		/// </summary>
		// Note that accessing the subscription may throw an exception when the connection to the server is not ready etc.
		[NotNull]
		public Opc.Da.ISubscription Subscription { get; private set; }

		/// <summary>
		/// Returns true if the subscription is valid, false otherwise (if the .NET subscription object needs to be re-created).
		/// </summary>
		public bool IsValid
		{
			// The flag is volatile so an invalidation on one thread is seen by readers on others
			// without a lock.
			get { return _isValid; }
		}

		/// <summary>
		/// Unique subscription ID, used to uniquely identify a subscription instance even if the same subscription
		/// gets multiple handles assigned.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public Guid SubscriptionId
		{
			get { return _subscriptionId; }
		}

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
			// Equality and hash rest on the per-instance GUID only, so replacing the parameters
			// never changes identity or position in a hash set.
			return Equals((NetApiOpcDaSubscription)obj);
		}

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		public override int GetHashCode()
		{
			return _subscriptionId.GetHashCode();
		}

		/// <summary>Set the subscription parameters.</summary>
		public void SetParameters([NotNull] NetApiSubscriptionGlobalParameters parameters)
		{
			// Parameters can be replaced at any time while the identity stays the same.
			Parameters = parameters;
		}

		/// <summary>
		/// Invalidate the subscription.
		/// </summary>
		public void InvalidateSubscription()
		{
			// Only marks the wrapper; the contained OPC subscription is not released here.
			_isValid = false;
		}

		#endregion

		#region Comparison

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		protected bool Equals([NotNull] NetApiOpcDaSubscription other)
		{
			return _subscriptionId == other._subscriptionId;
		}

		#endregion
	}
}
