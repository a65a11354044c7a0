using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.ComponentModel.Utilities
{
	/// <summary>
	/// <para>Provides utility methods related to <see cref="System.ComponentModel.LicenseManager" /> class.</para>
	/// </summary>
	[ComVisible(false)]
	public static class LicenseManagerUtilities
	{
		/// <summary>
		/// <para>Returns whether license manager usage mode is <see cref="System.ComponentModel.LicenseUsageMode.Designtime" />.</para>
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "Designtime")]
		public static bool IsDesigntimeMode()
		{
			// UsageMode is static on LicenseManager, so the result reflects the current licensing
			// context, not any one component.
			return System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime;
		}

		/// <summary>
		/// <para>Returns whether license manager usage mode is <see cref="System.ComponentModel.LicenseUsageMode.Runtime" />.</para>
		/// </summary>
		public static bool IsRuntimeMode()
		{
			// Both methods can be false only if UsageMode has some other value. Otherwise exactly
			// one of them is true.
			return System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Runtime;
		}
	}
}
