using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;

namespace BriviNex.BaseLib.Utilities
{
    /// <summary>
    /// Utilities for comparing, hashing, converting and cloning objects of any type.
    /// </summary>
    [ComVisible(false)]
    public static class ObjectUtilities
    {
        /// <summary>
        /// Gives a copy of the object, as the instance stores do: null for null; the result of
        /// <see cref="ICloneable.Clone"/> for a cloneable object; else a new object made by the
        /// type's public copy constructor (one that takes an object of the type itself); else the
        /// object itself (for a value type, a copy of the value).
        /// </summary>
        [CanBeNull]
        public static object Clone([CanBeNull] object value)
        {
            return Clone(value, BindingFlags.Instance | BindingFlags.Public);
        }

        /// <summary>
        /// Converts the value to the destination type when it already is of that type, or when
        /// <see cref="Convert.ChangeType(object, Type, IFormatProvider)"/> can convert it (with the
        /// invariant culture). Null converts to any reference or nullable type.
        /// </summary>
        /// <returns><c>true</c> when the value was converted.</returns>
        public static bool ConvertTo([CanBeNull] object value, [NotNull] Type destinationType, [CanBeNull] out object convertedValue)
        {
            if (destinationType == null)
                throw new ArgumentNullException(nameof(destinationType));
            convertedValue = null;
            if (value == null)
                return !destinationType.IsValueType || (Nullable.GetUnderlyingType(destinationType) != null);
            if (destinationType.IsInstanceOfType(value))
            {
                convertedValue = value;
                return true;
            }
            Type conversionType = Nullable.GetUnderlyingType(destinationType) ?? destinationType;
            if (!(value is IConvertible) || !typeof(IConvertible).IsAssignableFrom(conversionType))
                return false;
            try
            {
                convertedValue = conversionType.IsEnum
                    ? Enum.ToObject(conversionType, value)
                    : Convert.ChangeType(value, conversionType, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception exception) when ((exception is InvalidCastException) || (exception is FormatException)
                                              || (exception is OverflowException) || (exception is ArgumentException))
            {
                convertedValue = null;
                return false;
            }
        }

        /// <summary>
        /// Gives a hash code that agrees with <see cref="ValueEquals"/>: 0 for null, a hash of the
        /// elements for an array, the object's own hash code otherwise.
        /// </summary>
        public static int GetHashCode([CanBeNull] object value)
        {
            if (value == null)
                return 0;
            var array = value as Array;
            return (array == null) ? value.GetHashCode() : array.Cast<object>().Select(GetHashCode).HashCodeOfElements();
        }

        /// <summary>
        /// Determines whether the two values are equal: arrays when they have the same dimensions
        /// and equal elements (compared in the same way), other objects by their virtual Equals.
        /// </summary>
        public static bool ValueEquals([CanBeNull] object value1, [CanBeNull] object value2)
        {
            var array1 = value1 as Array;
            var array2 = value2 as Array;
            if ((array1 == null) || (array2 == null))
                return VirtualEquals(value1, value2);
            if ((array1.Rank != array2.Rank) || (array1.GetType().GetElementType() != array2.GetType().GetElementType()))
                return false;
            for (int dimension = 0; dimension < array1.Rank; dimension++)
                if (array1.GetLength(dimension) != array2.GetLength(dimension))
                    return false;
            return array1.Cast<object>().SequenceEqual(array2.Cast<object>(), ValueEqualityComparer.Instance);
        }

        /// <summary>
        /// Determines whether the two values are equal by the virtual Equals of the first one; two nulls are equal.
        /// </summary>
        public static bool VirtualEquals([CanBeNull] object value1, [CanBeNull] object value2)
        {
            return (value1 == null) ? (value2 == null) : value1.Equals(value2);
        }

        /// <summary>
        /// Gives a copy of the object as <see cref="Clone(object)"/> does, but uses a non-public
        /// copy constructor as well.
        /// </summary>
        [CanBeNull]
        public static object WeakClone([CanBeNull] object value)
        {
            return Clone(value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        [CanBeNull]
        private static object Clone([CanBeNull] object value, BindingFlags copyConstructorBindingAttr)
        {
            if (value == null)
                return null;
            var cloneable = value as ICloneable;
            if (cloneable != null)
                return cloneable.Clone();
            Type type = value.GetType();
            ConstructorInfo copyConstructor = type.GetConstructor(copyConstructorBindingAttr, null, new[] { type }, null);
            return (copyConstructor == null) ? value : copyConstructor.Invoke(new[] { value });
        }

        private sealed class ValueEqualityComparer : System.Collections.Generic.IEqualityComparer<object>
        {
            public static readonly ValueEqualityComparer Instance = new ValueEqualityComparer();

            public new bool Equals(object x, object y)
            {
                return ValueEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return ObjectUtilities.GetHashCode(obj);
            }
        }
    }
}
