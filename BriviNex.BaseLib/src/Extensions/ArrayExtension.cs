using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Extensions
{
    /// <summary>
    /// Extension methods for arrays.
    /// </summary>
    [ComVisible(false)]
    public static class ArrayExtension
    {
        /// <summary>
        /// Converts each element of the array, giving an array of the same length, as <see cref="Array.ConvertAll{TInput,TOutput}"/> does.
        /// </summary>
        [NotNull]
        public static TOutput[] ConvertAllWithContract<TInput, TOutput>([NotNull] this TInput[] array,
            [NotNull] Converter<TInput, TOutput> converter)
        {
            return Array.ConvertAll(array, converter);
        }
    }
}
