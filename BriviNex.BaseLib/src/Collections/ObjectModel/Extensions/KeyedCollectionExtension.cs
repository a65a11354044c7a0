using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Collections.ObjectModel.Extensions
{
    /// <summary>
    /// Extension methods for keyed collections.
    /// </summary>
    [ComVisible(false)]
    public static class KeyedCollectionExtension
    {
        /// <summary>
        /// Gets the item with the given key.
        /// </summary>
        /// <returns><c>true</c> when the collection contains an item with the key.</returns>
        public static bool TryGetValue<TKey, TItem>([NotNull] this KeyedCollection<TKey, TItem> collection, [NotNull] TKey key,
            [CanBeNull] out TItem item)
        {
            if (collection == null)
                throw new ArgumentNullException(nameof(collection));
            bool found = collection.Contains(key);
            item = found ? collection[key] : default(TItem);
            return found;
        }
    }
}
