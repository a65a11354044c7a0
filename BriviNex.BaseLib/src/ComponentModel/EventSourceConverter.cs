using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.ComponentModel
{
	/// <summary>
	/// Converts <see cref="EventSource"/> class for display in the property grid.
	/// </summary>
	internal class EventSourceConverter : ExpandableObjectConverter
	{
		/// <summary>
		/// Provides a custom conversion from a instance of <see cref="EventSource"/> object to string.
		/// </summary>
		/// <returns>A string to be displayed in a property grid.</returns>
		[CanBeNull]
		private static object ConvertToString([NotNull] EventSource eventSource)
		{
			// A missing source component leaves the site name null. string.Format renders that
			// null as empty text, so the output reads ".Member".
			string sourceComponentSiteName =
				eventSource.SourceComponent == null ? null : eventSource.SourceComponent.GetSiteName();

			// Example: site "button1" and member "Click" give "button1.Click". When both are empty
			// the result is "".
			string result = string.IsNullOrEmpty(sourceComponentSiteName) && string.IsNullOrEmpty(eventSource.SourceMember)
				? ""
				: string.Format(CultureInfo.CurrentCulture, "{0}.{1}", sourceComponentSiteName, eventSource.SourceMember);

			if (eventSource.ExtenderEventProvider != null)
			{
				var extenderEventProviderComponent = eventSource.ExtenderEventProvider as IComponent;
				// Example: with an extender provider sited as "toolTip1" the text becomes
				// "button1.Click on toolTip1". A provider that is not an IComponent shows as "?".
				result = string.Format(CultureInfo.CurrentCulture, "{0} on {1}", result,
					extenderEventProviderComponent == null ? "?" : extenderEventProviderComponent.GetSiteName());
			}

			return result;
		}

		/// <summary>
		/// Converts the given value object to the specified type, using the specified context and culture information.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="culture">A <see cref="CultureInfo"/>. If <c>null</c> is passed, the current culture is assumed.</param>
		/// <param name="value">The <see cref="Object"/> to convert.</param>
		/// <param name="destinationType">The type to convert the value parameter to.</param>
		/// <returns>If successful, returns the converted value.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value,
			Type destinationType)
		{
			PublicNoContract.RequiresNotNull(destinationType, "destinationType");

			// Only EventSource to string is custom. Every other case goes to
			// ExpandableObjectConverter, which keeps the entry expandable in the grid.
			if ((destinationType == typeof(string)) && (value is EventSource))
			{
				var eventSource = (EventSource)value;
				return ConvertToString(eventSource);
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
