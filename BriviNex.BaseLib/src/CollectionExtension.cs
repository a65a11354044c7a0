using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Extension methods that add elements to collections and dictionaries that must not hold them yet.
    /// </summary>
    [ComVisible(false)]
    public static class CollectionExtension
    {
        /// <summary>
        /// Adds an element with the given key and value to the dictionary.
        /// </summary>
        /// <exception cref="ArgumentException">The dictionary already contains the key.</exception>
        public static void AddNew<TKey, TValue>([NotNull] this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            if (dictionary == null)
                throw new ArgumentNullException(nameof(dictionary));
            if (dictionary.ContainsKey(key))
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    "The dictionary already contains the key \"{0}\".", key), nameof(key));
            dictionary.Add(key, value);
        }

        /// <summary>
        /// Adds an item to the collection.
        /// </summary>
        /// <exception cref="ArgumentException">The collection already contains the item.</exception>
        public static void AddNew<T>([NotNull] this ICollection<T> collection, T item)
        {
            if (collection == null)
                throw new ArgumentNullException(nameof(collection));
            if (collection.Contains(item))
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    "The collection already contains the item \"{0}\".", item), nameof(item));
            collection.Add(item);
        }
    }
}
