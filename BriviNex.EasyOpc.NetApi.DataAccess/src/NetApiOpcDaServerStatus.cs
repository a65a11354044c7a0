using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Security;

using JetBrains.Annotations;


namespace BriviNex.EasyOpc.NetApi.DataAccess
{
	/// <summary>
	/// The OPC DA Server status, adapter to <see cref="Opc.Da.ServerStatus"/>.
	/// </summary>
	/// <remarks>
	/// The status provides type-safe information about the server state but also a supplementary string
	/// to prove human readable information.
	/// </remarks>
	[SecuritySafeCritical]
	[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Da")]
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Api")]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	internal class NetApiOpcDaServerStatus
	{
		#region Public static fields

		/// <summary>
		/// A constant status object containing <see cref="NetApiOpcDaServerState.Unrecognized"/> value.
		/// </summary>
		[NotNull]
		[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
		public static readonly NetApiOpcDaServerStatus Unrecognized = new NetApiOpcDaServerStatus();

		#endregion

		#region Private fields

		/// <summary>
		/// The exception that is the main cause of the status.
		/// </summary>
		[CanBeNull]
		private readonly Exception _exception;

		/// <summary>
		/// The human readable supplementary information about the status.
		/// Used only if more details are available than what ServerState value can prove.
		/// </summary>
		[CanBeNull]
		private readonly string _serverStatusInfo;

		#endregion

		#region Private constructors

		/// <summary>
		/// Standard constructor.
		/// </summary>
		private NetApiOpcDaServerStatus()
		{
			_exception = null;
			_serverStatusInfo = null;
			// Only the shared Unrecognized instance is built this way, so it is the sole status
			// with that state.
			ServerState = NetApiOpcDaServerState.Unrecognized;
		}

		#endregion

		#region Constructors and destructors

		/// <summary>
		/// Constructor creating shutdown status.
		/// </summary>
		/// <param name="shutdownInfo">If the server is shutting down, the reason of the shutdown; <c>null</c> otherwise.</param>
		public NetApiOpcDaServerStatus([CanBeNull] string shutdownInfo)
		{
			_exception = null;
			_serverStatusInfo = shutdownInfo;
			ServerState = NetApiOpcDaServerState.Shutdown;
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="serverStatus">Server status of which to create a deep copy.</param>
		public NetApiOpcDaServerStatus([NotNull] NetApiOpcDaServerStatus serverStatus)
		{
			// Exception and info are shared by reference; the copy is deep only for the state
			// value, which is a value type.
			_exception = serverStatus._exception;
			_serverStatusInfo = serverStatus._serverStatusInfo;
			ServerState = serverStatus.ServerState;
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="serverStatus">Server status of which to copy the status of supported items.</param>
		public NetApiOpcDaServerStatus([NotNull] Opc.Da.ServerStatus serverStatus)
		{
			_exception = null;
			_serverStatusInfo = serverStatus.StatusInfo;
			// Each known server state maps one to one; any value outside the listed ones becomes
			// UnexpectedValue instead of throwing.
			switch (serverStatus.ServerState)
			{
				case Opc.Da.serverState.commFault:
					ServerState = NetApiOpcDaServerState.CommFault;
					return;
				case Opc.Da.serverState.failed:
					ServerState = NetApiOpcDaServerState.Failed;
					return;
				case Opc.Da.serverState.noConfig:
					ServerState = NetApiOpcDaServerState.NoConfig;
					return;
				case Opc.Da.serverState.running:
					ServerState = NetApiOpcDaServerState.Running;
					return;
				case Opc.Da.serverState.suspended:
					ServerState = NetApiOpcDaServerState.Suspended;
					return;
				case Opc.Da.serverState.test:
					ServerState = NetApiOpcDaServerState.Test;
					return;
				case Opc.Da.serverState.unknown:
					ServerState = NetApiOpcDaServerState.Unknown;
					return;
				default:
					ServerState = NetApiOpcDaServerState.UnexpectedValue;
					return;
			}
		}

		/// <summary>
		/// Constructor creating a structure to represent an exception status.
		/// </summary>
		/// <param name="exception">Exception to store inside the status.</param>
		public NetApiOpcDaServerStatus([NotNull] Exception exception)
		{
			_exception = exception;
			_serverStatusInfo = null;
			ServerState = NetApiOpcDaServerState.Exception;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Returns true if the server state is OK, false otherwise.
		/// </summary>
		public bool IsOk
		{
			// Running alone is not enough: a status carrying an exception is never OK.
			get { return _exception == null && ServerState == NetApiOpcDaServerState.Running; }
		}

		/// <summary>
		/// Gets the server state.
		/// </summary>
		public NetApiOpcDaServerState ServerState { get; private set; }

		/// <summary>
		/// If the status is not in OK state, this property returns an exception describing the reason of the such state.
		/// </summary>
		[CanBeNull]
		public Exception StatusException
		{
			get
			{
				// Each call builds a new exception object, so callers should not compare results
				// by reference.
				if (IsOk)
					return null;

				// OPC.NET error
				if (_exception != null)
					return new NetApiException(Resource1.NetApiOpcDaServerStatus_CannotDetermineStatus_Text, _exception);

				// A non-recoverable error
				return new NetApiException(string.Format(CultureInfo.CurrentCulture,
					Resource1.NetApiOpcDaServerStatus_StatusIsBad_TextFormat, ServerState,
					_serverStatusInfo ?? "-"));
			}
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
			return Equals((NetApiOpcDaServerStatus)obj);
		}

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				int result = _exception != null ? _exception.GetHashCode() : 0;
				// The factor 397 mixes the three fields; unchecked lets the multiplication wrap on
				// overflow instead of throwing.
				result = (result * 397) ^ (_serverStatusInfo != null ? _serverStatusInfo.GetHashCode() : 0);
				result = (result * 397) ^ (int)ServerState;
				return result;
			}
		}

		/// <summary>
		/// Returns the textual representation of the value of this instance.
		/// </summary>
		[SecuritySafeCritical]
		public override string ToString()
		{
			return "State: " + ServerState +
				(_serverStatusInfo != null ? "," + _serverStatusInfo : "") +
				(_exception != null ? ", " + _exception.Message : "");
		}

		/// <summary>
		/// Compares to another <see cref="NetApiOpcDaServerStatus"/> and returns a value indicating whether the server status
		/// is logically the same.
		/// </summary>
		/// <param name="other">The other <see cref="NetApiOpcDaServerStatus"/>.</param>
		/// <returns><c>true</c> if the other object is equal to this one; <c>false</c> otherwise.</returns>
		/// <remarks>
		/// Note that this method cannot indicate "logical equality" in an ideal, "provably correct" way,
		/// therefore it may yield wrong <c>false</c> results on otherwise "logically equal" objects. It may, however,
		/// never produce wrong <c>true</c> results. It should, however, yield proper <c>false</c>
		/// in such cases where the objects are "obviously different" to a human evaluator.
		/// </remarks>
		public bool IsSame([CanBeNull] NetApiOpcDaServerStatus other)
		{
			if (ReferenceEquals(null, other))
				return false;
			if (ReferenceEquals(this, other))
				return true;

			// No less important part, after server state
			if (ServerState != other.ServerState)
				return false;

			// Ordinal comparison where null equals only null, so a missing info and an empty info
			// differ.
			if (!string.Equals(_serverStatusInfo, other._serverStatusInfo))
				return false;

			// Compare exceptions up to a reasonable depth
			Exception exception = _exception;
			Exception otherException = other._exception;
			// At most ten levels of inner exceptions are compared; chains that agree that far
			// count as the same even if deeper levels differ.
			for (int depth = 0; depth < 10; depth++)
			{
				if (exception == null)
					return otherException == null;

				if (otherException == null)
					return false;

				// Type, HResult and message must all match at each level; stack traces are
				// deliberately not part of the comparison.
				if (exception.GetType() != otherException.GetType())
					return false;

				if (exception.HResult != otherException.HResult)
					return false;

				if (!string.Equals(exception.Message, otherException.Message))
					return false;

				// Advance to the inner exceptions
				exception = exception.InnerException;
				otherException = otherException.InnerException;
			}

			return true;
		}

		#endregion

		#region Comparison

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		protected bool Equals([NotNull] NetApiOpcDaServerStatus other)
		{
			// Exceptions are compared with object Equals, normally reference identity, so two
			// statuses from equal but separate exceptions are unequal here though IsSame may call
			// them the same.
			return ServerState == other.ServerState && Equals(_exception, other._exception) && string.Equals(_serverStatusInfo, other._serverStatusInfo);
		}

		#endregion
	}
}
