using System.Diagnostics.CodeAnalysis;


namespace BriviNex.EasyOpc.NetApi.DataAccess
{
	/// <summary>
	/// The state of an item subscription (<see cref="NetApiDaItemSubscriptionArguments.SubscriptionState"/>).
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Api")]
	internal enum NetApiItemSubscriptionState
	{
		/// <summary>Not added to a server subscription yet; waiting to be added.</summary>
		None = 0,

		/// <summary>Added to a server subscription, and receiving changes.</summary>
		Active,

		/// <summary>Adding to a server subscription failed; waiting to be added again.</summary>
		AddingError,

		/// <summary>Being removed from its server subscription.</summary>
		WaitForRemove,

		/// <summary>Removing from its server subscription failed; still subscribed.</summary>
		RemoveError,

		/// <summary>Removed from its server subscription.</summary>
		Removed,

		/// <summary>No longer usable, e.g. after a failed removal.</summary>
		Invalid,

		/// <summary>Failed for good; its error was already reported.</summary>
		PermanentError,

		/// <summary>Failed for good; its error is still to be reported through an event.</summary>
		PermanentErrorToEvent,
	}
}
