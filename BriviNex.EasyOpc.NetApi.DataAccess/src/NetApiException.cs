using System;
using System.Diagnostics.CodeAnalysis;
using System.Security;

using JetBrains.Annotations;


namespace BriviNex.EasyOpc.NetApi.DataAccess
{
	/// <summary>
	/// An error of the OPC DA engine on the OPC .NET API, such as a failed connection or a result
	/// that the server did not return.
	/// </summary>
	[Serializable]
	[SecuritySafeCritical]
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Api")]
	public class NetApiException : Exception
	{
		/// <summary>
		/// Initializes a new instance with the given message.
		/// </summary>
		public NetApiException([CanBeNull] string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance with the given message and the exception that caused it.
		/// </summary>
		public NetApiException([CanBeNull] string message, [CanBeNull] Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance that wraps an exception of the OPC .NET API, keeping its
		/// message.
		/// </summary>
		public NetApiException([NotNull] Exception innerException)
			: base(innerException.Message, innerException)
		{
		}
	}
}
