using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComInterop
{
    /// <summary>
    /// Conversions of values to types of the Common Language Specification.
    /// </summary>
    [ComVisible(false)]
    public static class Cls
    {
        /// <summary>
        /// Converts a value of a type that is not CLS-compliant to the nearest CLS-compliant type
        /// that holds all its values: <see cref="sbyte"/> to <see cref="short"/>,
        /// <see cref="ushort"/> to <see cref="int"/>, <see cref="uint"/> to <see cref="long"/> and
        /// <see cref="ulong"/> to <see cref="decimal"/>; an array of such values element by element.
        /// Other values are given back as they are.
        /// </summary>
        [CanBeNull]
        public static object ConvertToClsType([CanBeNull] object value)
        {
            if (value is sbyte)
                return (short)(sbyte)value;
            if (value is ushort)
                return (int)(ushort)value;
            if (value is uint)
                return (long)(uint)value;
            if (value is ulong)
                return (decimal)(ulong)value;

            var array = value as Array;
            if (array == null)
                return value;
            Type elementType = array.GetType().GetElementType();
            Type clsElementType = ConvertToClsType(elementType);
            if (clsElementType == elementType)
                return value;
            int[] lengths = new int[array.Rank];
            int[] lowerBounds = new int[array.Rank];
            for (int dimension = 0; dimension < array.Rank; dimension++)
            {
                lengths[dimension] = array.GetLength(dimension);
                lowerBounds[dimension] = array.GetLowerBound(dimension);
            }
            Array result = Array.CreateInstance(clsElementType, lengths, lowerBounds);
            int[] indices = (int[])lowerBounds.Clone();
            for (int i = 0; i < array.Length; i++)
            {
                result.SetValue(ConvertToClsType(array.GetValue(indices)), indices);
                // Advance the indices, the last dimension fastest.
                for (int dimension = array.Rank - 1; dimension >= 0; dimension--)
                {
                    if (++indices[dimension] < lowerBounds[dimension] + lengths[dimension])
                        break;
                    indices[dimension] = lowerBounds[dimension];
                }
            }
            return result;
        }

        [NotNull]
        private static Type ConvertToClsType([NotNull] Type type)
        {
            if (type == typeof(sbyte))
                return typeof(short);
            if (type == typeof(ushort))
                return typeof(int);
            if (type == typeof(uint))
                return typeof(long);
            if (type == typeof(ulong))
                return typeof(decimal);
            return type;
        }
    }
}
