namespace BriviNex.EasyOpc.DataAccess.Utilities
{
	using System;
	using System.Diagnostics.Contracts;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.InteropServices;
	using JetBrains.Annotations;

	/// <summary>
	/// Utility methods for VTQ objects.
	/// </summary>
	[ComVisible(false)]
	public static class DAVtqUtilities
	{
		/// <summary>
		/// Determines whether the specified VTQ contains typed value and its type matches the expected type.
		/// </summary>
		/// <typeparam name="T">Expected type of the value.</typeparam>
		/// <param name="vtq">VTQ object to check.</param>
		/// <returns>
		/// True when the VTQ value is not typed or when the value is of type <typeparamref name="T"/>.
		/// </returns>
		/// <seealso cref="DAVtq.Value"/>
		[System.Diagnostics.Contracts.Pure]
		[JetBrains.Annotations.Pure]
		[SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public static bool IsValid<T>([NotNull] DAVtq vtq)
		{
			// A null vtq is rejected here rather than being treated as untyped.
			Contract.Requires<ArgumentNullException>(vtq != null, "vtq");

			// A null value always counts as valid whatever T is. Otherwise the is check also
			// accepts values whose type derives from T or implements it, and boxed values of the
			// matching value type.
			return vtq.Value == null ||
				vtq.Value is T;
		}
	}
}
