using System.Diagnostics.CodeAnalysis;
using System.Security;

using JetBrains.Annotations;

using BriviNex.EasyOpc.DataAccess;


namespace BriviNex.EasyOpc.NetApi.DataAccess
{
	/// <summary>
	/// The parameters that a whole server subscription shares: its update rate and locale. Items with
	/// equal parameters go into the same server subscription, so instances are compared by value.
	/// </summary>
	[SecuritySafeCritical]
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Api")]
	internal class NetApiSubscriptionGlobalParameters
	{
		#region Construction

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="updateRate">The update rate, in milliseconds.</param>
		/// <param name="locale">The locale identifier (LCID).</param>
		public NetApiSubscriptionGlobalParameters(int updateRate, long locale)
		{
			UpdateRate = updateRate;
			Locale = locale;
		}

		/// <summary>
		/// Constructor taking the requested update rate and the locale of the item's group parameters.
		/// </summary>
		public NetApiSubscriptionGlobalParameters([NotNull] DAGroupParameters groupParameters)
			: this(groupParameters.RequestedUpdateRate, groupParameters.Locale)
		{
		}

		#endregion

		#region Public properties

		/// <summary>
		/// The update rate, in milliseconds.
		/// </summary>
		public int UpdateRate { get; private set; }

		/// <summary>
		/// The locale identifier (LCID).
		/// </summary>
		public long Locale { get; private set; }

		#endregion

		#region Public methods

		/// <summary>
		/// Writes the update rate and the locale into the given group parameters.
		/// </summary>
		public void SetToGroupParameters([NotNull] DAGroupParameters groupParameters)
		{
			groupParameters.RequestedUpdateRate = UpdateRate;
			groupParameters.Locale = (int)Locale;
		}

		/// <summary>
		/// Determines whether the specified object holds the same update rate and locale.
		/// </summary>
		public override bool Equals([CanBeNull] object obj)
		{
			var other = obj as NetApiSubscriptionGlobalParameters;
			return (other != null) && (other.UpdateRate == UpdateRate) && (other.Locale == Locale);
		}

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				return (UpdateRate * 397) ^ Locale.GetHashCode();
			}
		}

		#endregion
	}
}
