using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Extensions
{
	/// <summary>
	/// <para>Provides extensions for <see cref="Component" />.</para>
	/// </summary>
	[ComVisible(false)]
	public static class ComponentExtension
	{
		/// <summary>
		/// <para>Returns whether design mode is active for the host of the specified component.</para>
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public static bool GetHostDesignMode([NotNull] this Component component)
		{
			if (component == null)
				throw new ArgumentNullException("component");

			// Design mode is read from the designer host's root component, not from this
			// component's own site. The result is false when the component has no site, no
			// IDesignerHost service, or no root site.
			return (component.Site?.GetService(typeof(System.ComponentModel.Design.IDesignerHost)) as System.ComponentModel.Design.IDesignerHost)
					?.RootComponent?.Site?.DesignMode ?? false;
		}
	}
}
