using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Collections.Generic.Extensions
{
    /// <summary>
    /// Extension methods for enumerables, collections and dictionaries.
    /// </summary>
    [ComVisible(false)]
    public static class EnumerableExtension
    {
        /// <summary>
        /// Adds all elements of a sequence to the collection, in order.
        /// </summary>
        public static void AddRange<T>([NotNull] this ICollection<T> collection, [NotNull] IEnumerable<T> items)
        {
            if (collection == null)
                throw new ArgumentNullException(nameof(collection));
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            foreach (T item in items)
                collection.Add(item);
        }

        /// <summary>
        /// Gives the elements of the sequence followed by one more element.
        /// </summary>
        [NotNull]
        public static IEnumerable<T> Append<T>([NotNull] this IEnumerable<T> source, T element)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            return AppendIterator(source, element);
        }

        /// <summary>
        /// Gives the index of the first element that satisfies the predicate, or the number of
        /// elements when none does.
        /// </summary>
        public static int FindIndexOrCount<T>([NotNull] this IEnumerable<T> source, [NotNull] Func<T, bool> predicate)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            if (predicate == null)
                throw new ArgumentNullException(nameof(predicate));
            int index = 0;
            foreach (T element in source)
            {
                if (predicate(element))
                    break;
                index++;
            }
            return index;
        }

        /// <summary>
        /// Performs the action on each element of the sequence, in order.
        /// </summary>
        public static void ForEach<T>([NotNull] this IEnumerable<T> source, [NotNull] Action<T> action)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            foreach (T element in source)
                action(element);
        }

        /// <summary>
        /// Combines the hash codes of the elements, in order; a null element counts as 0. Sequences
        /// with equal elements in the same order give the same hash code.
        /// </summary>
        public static int HashCodeOfElements<T>([NotNull] this IEnumerable<T> source)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            int result = 17;
            foreach (T element in source)
                result = unchecked((result * 31) + ((element == null) ? 0 : element.GetHashCode()));
            return result;
        }

        /// <summary>
        /// Removes the element with the given key from the dictionary.
        /// </summary>
        /// <exception cref="KeyNotFoundException">The dictionary does not contain the key.</exception>
        public static void RemoveExisting<TKey, TValue>([NotNull] this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            if (dictionary == null)
                throw new ArgumentNullException(nameof(dictionary));
            if (!dictionary.Remove(key))
                throw new KeyNotFoundException(string.Format(CultureInfo.CurrentCulture,
                    "The dictionary does not contain the key \"{0}\".", key));
        }

        /// <summary>
        /// Removes the item from the collection.
        /// </summary>
        /// <exception cref="ArgumentException">The collection does not contain the item.</exception>
        public static void RemoveExisting<T>([NotNull] this ICollection<T> collection, T item)
        {
            if (collection == null)
                throw new ArgumentNullException(nameof(collection));
            if (!collection.Remove(item))
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    "The collection does not contain the item \"{0}\".", item), nameof(item));
        }

        /// <summary>
        /// Removes each element of a sequence from the collection; elements that are not in the
        /// collection are skipped.
        /// </summary>
        public static void RemoveRange<T>([NotNull] this ICollection<T> collection, [NotNull] IEnumerable<T> items)
        {
            if (collection == null)
                throw new ArgumentNullException(nameof(collection));
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            // A copy, so that removing a collection's elements from itself works.
            foreach (T item in new List<T>(items))
                collection.Remove(item);
        }

        /// <summary>
        /// Gives the only element of the sequence, or the default value when the sequence is empty
        /// or has more than one element.
        /// </summary>
        public static T SoloElementOrDefault<T>([NotNull] this IEnumerable<T> source)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            using (IEnumerator<T> enumerator = source.GetEnumerator())
            {
                if (!enumerator.MoveNext())
                    return default(T);
                T result = enumerator.Current;
                return enumerator.MoveNext() ? default(T) : result;
            }
        }

        /// <summary>
        /// Gets the value associated with the key, as <see cref="IDictionary{TKey,TValue}.TryGetValue"/> does.
        /// </summary>
        public static bool TryGetValueWithContract<TKey, TValue>([NotNull] this IDictionary<TKey, TValue> dictionary,
            [NotNull] TKey key, out TValue value)
        {
            if (dictionary == null)
                throw new ArgumentNullException(nameof(dictionary));
            return dictionary.TryGetValue(key, out value);
        }

        private static IEnumerable<T> AppendIterator<T>([NotNull] IEnumerable<T> source, T element)
        {
            foreach (T item in source)
                yield return item;
            yield return element;
        }
    }
}
