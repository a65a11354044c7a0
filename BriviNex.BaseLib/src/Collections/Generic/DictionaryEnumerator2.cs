using System;
using System.Collections;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Collections.Generic
{
    /// <summary>
    /// Wraps a dictionary enumerator so that its items are <see cref="DictionaryEntry{TKey,TValue}"/>
    /// objects with a settable key and value, rather than boxed <see cref="System.Collections.DictionaryEntry"/>
    /// structures; used where a dictionary is enumerated through a COM interface.
    /// </summary>
    [ComVisible(false)]
    public class DictionaryEnumerator2 : IDictionaryEnumerator
    {
        [NotNull] private readonly IDictionaryEnumerator _enumerator;

        /// <summary>
        /// Initializes a new instance that enumerates through the given dictionary enumerator.
        /// </summary>
        /// <param name="enumerator">The dictionary enumerator to wrap.</param>
        public DictionaryEnumerator2([NotNull] IDictionaryEnumerator enumerator)
        {
            Contract.Requires<ArgumentNullException>(enumerator != null, nameof(enumerator));
            _enumerator = enumerator;
        }

        /// <summary>
        /// The current item, as a key and value object.
        /// </summary>
        public object Current => new DictionaryEntry<object, object>(Key, Value);

        /// <inheritdoc />
        public System.Collections.DictionaryEntry Entry => _enumerator.Entry;

        /// <inheritdoc />
        public object Key => _enumerator.Key;

        /// <inheritdoc />
        public object Value => _enumerator.Value;

        /// <inheritdoc />
        public bool MoveNext()
        {
            return _enumerator.MoveNext();
        }

        /// <inheritdoc />
        public void Reset()
        {
            _enumerator.Reset();
        }
    }
}
