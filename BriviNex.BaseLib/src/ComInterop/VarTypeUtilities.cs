using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComInterop
{
	/// <summary>
	/// Provides utility methods for VT (VARIANT type).
	/// </summary>
	[ComVisible(false)]
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Var")]
	public static class VarTypeUtilities
	{
		/// <summary>
		/// Finds the VT (VARIANT type) designated by the specified type.
		/// </summary>
		/// <param name="type">Type to get the associated <see cref="VarType"/> for.</param>
		/// <param name="varType">Output. Returned <see cref="VarType"/> if found, or null if not. Can be null.</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="type"/> is a structure that can hold more than one value, e.g. a <see cref="System.Collections.ArrayList"/> type instead of an array type.</exception>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Var")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "var")]
		public static bool FindVarType([NotNull] Type type, [CanBeNull] out VarType varType)
		{
			if (type == null)
				throw new ArgumentNullException("type");

			varType = null;

			// Only one level of array nesting is resolved element by element. Anything deeper is
			// handled by the jagged-array branch below.
			if (type.IsArray)
			{
				// Handle array
				Type elementType = type.GetElementType();
				if (elementType == null)
				{
					// It cannot be a array type, it looks like it should, but GetElementType() does not agree
					return false;
				}

				// A jagged array such as int[][] does not recurse. It always yields
				// ArrayOfVariant, whatever the inner element type is.
				if (elementType.IsArray)
				{
					// Array of arrays handled by VT_VARIANT; elements themselves are SAFEARRAYs
					varType = VarTypes.ArrayOfVariant;
					return true;
				}

				// Get a VarType for the element; fail if does not exist
				VarType elementVarType;
				if (!FindVarTypePrimitive(elementType, out elementVarType))
					return false;

				// Make an array type from the element var type (this validates, throws if needed)
				varType = elementVarType.MakeArrayType();
				return true;
			}
			else
			{
				// Handle non-array
				return FindVarTypePrimitive(type, out varType);
			}
		}

		/// <summary>
		/// Gets the VT (VARIANT type) for the specified type.
		/// </summary>
		/// <param name="type">System type.</param>
		/// <returns>VT (VARIANT type).</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Var")]
		[NotNull]
		public static VarType VarTypeFromType([NotNull] Type type)
		{
			if (type == null)
				throw new ArgumentNullException("type");

			VarType varType;
			// A type with no mapping gives Empty instead of null. TypeFromVarType turns Empty back
			// into object.
			if (!FindVarType(type, out varType))
				return VarTypes.Empty;

			return varType;
		}

		/// <summary>
		/// Gets the .NET type for the specified VT (VARIANT type).
		/// </summary>
		/// <param name="varType">VT (VARIANT type).</param>
		/// <returns><see cref="Type" />.</returns>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "var")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Var")]
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public static Type TypeFromVarType([NotNull] VarType varType)
		{
			if (varType == null)
				throw new ArgumentNullException("varType");

			if (varType.IsArray)
			{
				// Handle array
				VarType primitiveVarType = varType.GetElementType();
				Type primitiveType = TypeFromPrimitiveVarType(primitiveVarType);
				// MakeArrayType() builds a plain vector type, which compares equal to a type such
				// as int[].
				return primitiveType.MakeArrayType();
			}
			else
			{
				// Handle non-array
				return TypeFromPrimitiveVarType(varType);
			}
		}

		/// <summary>
		/// Each check below is an independent if rather than else-if, so when two checks matched
		/// the same type the later one would win. As written no type is listed twice, and any type
		/// not listed leaves varType null and the method returns false.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		private static bool FindVarTypePrimitive([NotNull] Type type, [CanBeNull] out VarType varType)
		{
			varType = null;

			// char and sbyte both map to I1, so a round trip through TypeFromVarType turns a char
			// back into sbyte.
			if (type == typeof(char))
				varType = VarTypes.I1;
			if (type == typeof(sbyte))
				varType = VarTypes.I1;
			if (type == typeof(short))
				varType = VarTypes.I2;
			if (type == typeof(int))
				varType = VarTypes.I4;
			// nint maps to the IntPtr entry, while the reverse mapping returns nint only for
			// VarTypes.Int. So a round trip depends on how those two VarTypes entries compare.
			if (type == typeof(nint))
				varType = VarTypes.IntPtr;
			if (type == typeof(float))
				varType = VarTypes.R4;
			if (type == typeof(double))
				varType = VarTypes.R8;
			if (type == typeof(DateTime))
				varType = VarTypes.Date;
			if (type == typeof(string))
				varType = VarTypes.BStr;
			if (type == typeof(bool))
				varType = VarTypes.Bool;
			if (type == typeof(decimal))
				varType = VarTypes.Decimal;
			if (type == typeof(byte))
				varType = VarTypes.UI1;
			if (type == typeof(ushort))
				varType = VarTypes.UI2;
			if (type == typeof(uint))
				varType = VarTypes.UI4;
			if (type == typeof(long))
				varType = VarTypes.I8;
			if (type == typeof(ulong))
				varType = VarTypes.UI8;
			if (type == typeof(DBNull))
				varType = VarTypes.Null;
			// Exception is the one reference type besides string and DBNull that gets a VT here,
			// namely HResult. Derived exception types do not match, because the comparison is
			// exact type equality.
			if (type == typeof(Exception))
				varType = VarTypes.HResult;

			if (varType == null)
				return false;

			return true;
		}

		/// <summary>
		/// Several VTs (Empty, Dispatch, Variant, Unknown, and any VT not listed) all collapse to
		/// object, so this mapping cannot be inverted for them. Both Cy and Decimal map to decimal.
		/// </summary>
		[NotNull]
		private static Type TypeFromPrimitiveVarType([NotNull] VarType varType)
		{
			// Handle primitive types

			// Null is used in recordsets
			if (varType == VarTypes.Empty)
				return typeof(object);
			if (varType == VarTypes.Null)
				return typeof(DBNull);

			if (varType == VarTypes.I2)
				return typeof(short);
			if (varType == VarTypes.I4)
				return typeof(int);
			if (varType == VarTypes.R4)
				return typeof(float);
			if (varType == VarTypes.R8)
				return typeof(double);
			// Cy comes back as decimal, but FindVarTypePrimitive maps decimal to Decimal, never to
			// Cy.
			if (varType == VarTypes.Cy)
				return typeof(decimal);
			if (varType == VarTypes.Date)
				return typeof(DateTime);
			if (varType == VarTypes.BStr)
				return typeof(string);
			if (varType == VarTypes.Dispatch)
				return typeof(object);
			if (varType == VarTypes.Bool)
				return typeof(bool);
			if (varType == VarTypes.Variant)
				return typeof(object);
			if (varType == VarTypes.Unknown)
				return typeof(object);
			if (varType == VarTypes.Decimal)
				return typeof(decimal);
			if (varType == VarTypes.I1)
				return typeof(sbyte);
			if (varType == VarTypes.UI1)
				return typeof(byte);
			if (varType == VarTypes.UI2)
				return typeof(ushort);
			if (varType == VarTypes.UI4)
				return typeof(uint);
			if (varType == VarTypes.I8)
				return typeof(long);
			if (varType == VarTypes.UI8)
				return typeof(ulong);
			if (varType == VarTypes.Int)
				return typeof(nint);
			if (varType == VarTypes.UInt)
				return typeof(nuint);

			return typeof(object);
		}
	}
}
