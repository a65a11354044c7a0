using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Threading.Tasks;

namespace BriviNex.BaseLib.Utilities
{
    /// <summary>
    /// Runs an action on every element, or on every group of elements, at the same time.
    /// </summary>
    /// <remarks>
    /// The calls run in parallel through <see cref="ParallelUtilities.OptimizedInvoke"/>: a single
    /// call runs on the calling thread and its exception is thrown as it is; with several calls,
    /// exceptions are thrown as an <see cref="AggregateException"/>. The methods return when all
    /// calls have finished.
    /// </remarks>
    [ComVisible(false)]
    public static class FullyParallel
    {
        /// <summary>
        /// Performs the action on each element.
        /// </summary>
        public static void ForEach<T>([NotNull] IEnumerable<T> source, [NotNull] Action<T> action)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            ParallelUtilities.OptimizedInvoke(source.Select(element => (Action)(() => action(element))).ToArray());
        }

        /// <summary>
        /// Groups the elements by key and performs the action once for each group, with the key and
        /// the elements of the group in their original order.
        /// </summary>
        public static void GroupForEach<TSource, TKey>([NotNull] this IEnumerable<TSource> source,
            [NotNull] Func<TSource, TKey> keySelector, [NotNull] Action<TKey, IEnumerable<TSource>> action)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            if (keySelector == null)
                throw new ArgumentNullException(nameof(keySelector));
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            ParallelUtilities.OptimizedInvoke(source.GroupBy(keySelector)
                .Select(group => (Action)(() => action(group.Key, group.ToArray()))).ToArray());
        }

        /// <summary>
        /// Groups the elements by key, calls the function once for each group, with the key and the
        /// elements of the group in their original order, and gives the results in the order of the
        /// elements: the function gives one result for each element of its group, in the group's order.
        /// </summary>
        /// <exception cref="InvalidOperationException">The function gives a number of results other than the number of elements of its group.</exception>
        [NotNull]
        public static TResult[] GroupSelect<TSource, TKey, TResult>([NotNull] this IEnumerable<TSource> source,
            [NotNull] Func<TSource, TKey> keySelector, [NotNull] Func<TKey, IEnumerable<TSource>, TResult[]> action)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            if (keySelector == null)
                throw new ArgumentNullException(nameof(keySelector));
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            TSource[] sourceArray = source.ToArray();
            var results = new TResult[sourceArray.Length];
            var groups = Enumerable.Range(0, sourceArray.Length).GroupBy(index => keySelector(sourceArray[index]));
            ParallelUtilities.OptimizedInvoke(groups.Select(group => (Action)(() =>
            {
                int[] indexes = group.ToArray();
                TResult[] groupResults = action(group.Key, indexes.Select(index => sourceArray[index]).ToArray());
                if ((groupResults == null) || (groupResults.Length != indexes.Length))
                    throw new InvalidOperationException("A group operation gave a number of results other than the number of its arguments.");
                for (int i = 0; i < indexes.Length; i++)
                    results[indexes[i]] = groupResults[i];
            })).ToArray());
            return results;
        }

        /// <summary>
        /// Calls the function on each element and gives the results in the order of the elements.
        /// </summary>
        [NotNull]
        public static TResult[] Select<TSource, TResult>([NotNull] IEnumerable<TSource> source, [NotNull] Func<TSource, TResult> selector)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            if (selector == null)
                throw new ArgumentNullException(nameof(selector));
            TSource[] sourceArray = source.ToArray();
            var results = new TResult[sourceArray.Length];
            ParallelUtilities.OptimizedInvoke(Enumerable.Range(0, sourceArray.Length)
                .Select(index => (Action)(() => results[index] = selector(sourceArray[index]))).ToArray());
            return results;
        }
    }
}
