namespace BriviNex.BaseLib.Extensions
{
	#region Using directives

	using System.Reflection;
	using System.Runtime.InteropServices;

	using JetBrains.Annotations;

	#endregion

	/// <summary>
	/// Provides extension methods related to the <c>EventInfo</c> .NET type.
	/// </summary>
	/// <exclude />
	[ComVisible(false)]
	public static class EventInfoExtensionR
	{
		/// <summary>
		/// Returns the <c>ParameterInfo</c> objects containing the event handler's signature.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="eventInfo"/> is <c>null</c>.
		/// </exception>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[CanBeNull]
		public static ParameterInfo[] GetDelegateParameters([NotNull] this EventInfo eventInfo) 
		{
			Contracts.Requires<System.ArgumentNullException>(eventInfo != null, "eventInfo");
			// The work is passed on to the handler delegate type; EventHandlerType can be null for
			// unusual events, and in that case the receiving extension gets null.
			return eventInfo.EventHandlerType.GetDelegateParameters();
		}
	}
}
