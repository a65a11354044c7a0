using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Collections.Generic
{
    /// <summary>
    /// A key and value pair of a dictionary, with settable members so that it can be XML-serialized
    /// (unlike <see cref="KeyValuePair{TKey,TValue}"/>).
    /// </summary>
    [ComVisible(false)]
    [Serializable]
    public class DictionaryEntry<TKey, TValue>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DictionaryEntry{TKey,TValue}"/> class with default key and value.
        /// </summary>
        public DictionaryEntry()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DictionaryEntry{TKey,TValue}"/> class with the given key and value.
        /// </summary>
        public DictionaryEntry(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        public TKey Key { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public TValue Value { get; set; }

        /// <summary>
        /// Converts a key and value pair, as enumerated from a dictionary, to an entry.
        /// </summary>
        public static implicit operator DictionaryEntry<TKey, TValue>(KeyValuePair<TKey, TValue> pair)
        {
            return new DictionaryEntry<TKey, TValue>(pair.Key, pair.Value);
        }
    }
}
