using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Collections.Generic
{
    /// <summary>
    /// A list of key and value pairs kept sorted by key, in which several elements may have equal keys.
    /// </summary>
    /// <remarks>
    /// Keys are ordered by <see cref="Comparer{T}.Default"/>. Keys must not change their order while in the list.
    /// </remarks>
    [ComVisible(false)]
    public class SortedListWithSameKey<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        private readonly List<KeyValuePair<TKey, TValue>> _list = new List<KeyValuePair<TKey, TValue>>();

        private readonly IComparer<TKey> _comparer = Comparer<TKey>.Default;

        /// <summary>
        /// Gets the number of elements.
        /// </summary>
        public int Count
        {
            get { return _list.Count; }
        }

        /// <summary>
        /// Inserts an element at its sorted position: before the elements with an equal key when
        /// <paramref name="ifSameKeyInsertBefore"/> is <c>true</c>, after them otherwise.
        /// </summary>
        public void Add(TKey key, TValue value, bool ifSameKeyInsertBefore)
        {
            // Binary search for the first element greater than the key (or not less, when inserting before).
            int low = 0, high = _list.Count;
            while (low < high)
            {
                int middle = low + ((high - low) / 2);
                int comparison = _comparer.Compare(_list[middle].Key, key);
                if ((comparison < 0) || ((comparison == 0) && !ifSameKeyInsertBefore))
                    low = middle + 1;
                else
                    high = middle;
            }
            _list.Insert(low, new KeyValuePair<TKey, TValue>(key, value));
        }

        /// <summary>
        /// Removes all elements.
        /// </summary>
        public void Clear()
        {
            _list.Clear();
        }

        /// <summary>
        /// Removes the element at the given position.
        /// </summary>
        public void RemoveAt(int index)
        {
            _list.RemoveAt(index);
        }

        /// <summary>
        /// Enumerates the elements in key order.
        /// </summary>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
