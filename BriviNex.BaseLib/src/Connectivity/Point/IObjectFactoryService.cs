using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Connectivity.Point
{
	/// <summary>
	/// Interface of an object that can provide objects of a specified list of types.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(false)]
	public interface IObjectFactoryService
	{
		#region Properties

		/// <summary>
		/// Provides access to a collection of all supported object types, which can be obtained by calling
		/// <see cref="CreateObject"/> method.
		/// </summary>
		[NotNull]
		IEnumerable<Type> Types { get; }

		#endregion // Properties
		#region Methods

		/// <summary>
		/// Creates an object of specified type.
		/// </summary>
		/// <param name="type">
		///    Object type; one of <see cref="Types"/>.
		/// </param>
		/// <returns>
		///    The created object.
		/// </returns>
		[NotNull]
		object CreateObject(
			[NotNull] Type type);

		#endregion // Methods
	}
}
