using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Collections.Generic
{
    /// <summary>
    /// Extension methods for dictionaries.
    /// </summary>
    [ComVisible(false)]
    public static class DictionaryExtension
    {
        /// <summary>
        /// Replaces the value of an element that the dictionary already holds.
        /// </summary>
        /// <exception cref="KeyNotFoundException">The dictionary does not contain the key.</exception>
        public static void ReplaceExisting<TKey, TValue>([NotNull] this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            if (dictionary == null)
                throw new ArgumentNullException(nameof(dictionary));
            if (!dictionary.ContainsKey(key))
                throw new KeyNotFoundException(string.Format(CultureInfo.CurrentCulture,
                    "The dictionary does not contain the key \"{0}\".", key));
            dictionary[key] = value;
        }
    }
}
