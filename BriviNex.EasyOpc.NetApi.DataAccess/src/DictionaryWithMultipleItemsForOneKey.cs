using System;
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.NetApi.DataAccess
{
    /// <summary>
    /// <see cref="Dictionary{TKey,TValue}"/> which also allows holding multiple items of the same value for one key.
    /// </summary>
    internal class DictionaryWithMultipleItemsForOneKey<TKey, TValue> : Dictionary<TKey, List<TValue>>
    {
        // --- Constructor ---

        /// <summary>
        /// Initializes a new instance of the <see cref="DictionaryWithMultipleItemsForOneKey{TKey,TValue}"/> class.
        /// </summary>
        public DictionaryWithMultipleItemsForOneKey()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DictionaryWithMultipleItemsForOneKey{TKey,TValue}"/> class.
        /// </summary>
        /// <param name="comparer"> The comparer. </param>
        public DictionaryWithMultipleItemsForOneKey([NotNull] IEqualityComparer<TKey> comparer)
            : base(comparer)
        {
        }

        // --- Methods ---

        /// <summary>
        /// Adds a value to an item of the dictionary (possibly adding also the item).
        /// </summary>
        /// <param name="key"> The key. </param>
        /// <param name="value"> The value. </param>
        public void Add([NotNull] TKey key, [CanBeNull] TValue value)
        {
            // A key can map to a null list, since the base indexer accepts one; both branches
            // below leave item as a live list stored under the key.
            List<TValue> item;
            if (TryGetValue(key, out item))
            {
                // The item may be null.
                if (item == null)
                {
                    // Replace a stored null with an empty list so later adds and removes work on
                    // that key.
                    item = new List<TValue>();
                    this[key] = item;
                }
            }
            else
            {
                item = new List<TValue>();
                // Calls the base Add with a list argument, not this overload, so it does not
                // recurse.
                Add(key, item);
            }
            // A null value still creates the key with an empty list, so Add(key, null) registers
            // the key without adding a value.
            if (!Equals(value, null))
            {
                item.Add(value);
            }
        }

        /// <summary>
        /// Removes a value from an item of the dictionary.
        /// </summary>
        /// <param name="key"> The key. </param>
        /// <param name="value"> The value. </param>
        public void Remove([NotNull] TKey key, [NotNull] TValue value)
        {
            List<TValue> item;
            // A missing key or a null list is a no-op; no exception is thrown.
            if (TryGetValue(key, out item) && (item != null))
            {
                // Only the first equal value is removed, so duplicates added earlier stay until
                // removed one at a time. The list stays under the key even when empty.
                int index = item.IndexOf(value);
                if (index >= 0)
                {
                    item.RemoveAt(index);
                }
            }
        }
    }
}
