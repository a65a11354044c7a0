using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// This is a dictionary where the key is attribute ID, and the value is the actual value of that event attribute.
    /// </summary>
    [Guid("FA4ED2CC-C266-4DCD-9AB8-FB64E75629A0")]
    [InterfaceKind(ComInterfaceKind.Dictionary)]
    [Dictionary(typeof(int), typeof(object))]
    [ComVisible(true)]
    [Description("This is a dictionary where the key is attribute ID, and the value is the actual value of that event attribute.")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [CLSCompliant(false)]
    public interface _AEAttributeValueDictionary
    {
        /// <summary>
        /// Gets the element with the specified key.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        [CanBeNull]
        object this[int key] { [Description("Gets the element with the specified key.")] get; }

        /// <summary>
        /// Gets the number of elements actually contained in the collection.
        /// </summary>
        int Count { [Description("Gets the number of elements actually contained in the collection.")] get; }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
        /// </returns>
        [NotNull]
        [Description("Returns an enumerator that iterates through a collection.")]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Adds an element with the provided key and value to the dictionary.
        /// </summary>
        /// <exception cref="ArgumentException">An element with the same key already exists in the dictionary.</exception>
        /// <param name="key">A value, which is a key of the element.</param>
        /// <param name="item">An object that represents the actual value of the event attribute.</param>
        [Description("Adds an element with the provided key and value to the dictionary.")]
        void Add(int key, [CanBeNull] object item);

        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        [Description("Removes all elements from the collection.")]
        void Clear();

        /// <summary>
        /// Determines whether the dictionary contains an element with the specified key.
        /// </summary>
        /// <param name="key">The key to locate in the dictionary.</param>
        /// <returns>
        /// true if the <see cref="IDictionary"/> contains an element with the key; otherwise, false.
        /// </returns>
        [Description("Determines whether the dictionary contains an element with the specified key.")]
        bool ContainsKey(int key);

        /// <summary>
        /// Removes the element with the specified key from the collection.
        /// </summary>
        /// <param name="key">The key of the element to remove.</param>
        /// <returns>
        /// true if the element is successfully removed; otherwise, false. This method also returns false if key is not found in the dictionary.
        /// </returns>
        [Description("Removes the element with the specified key from the collection.")]
        bool Remove(int key);

        /// <summary>
        /// Gets the value associated with the specified key.
        /// </summary>
        /// <param name="key">The key whose value to get.</param>
        /// <param name="value">When this method returns, the value associated with the specified key, if the key is found;
        /// otherwise, null. This parameter is passed uninitialized.</param>
        /// <returns>
        /// true if the <see cref="IDictionary"/> contains an element with the specified key; otherwise, false.
        ///</returns>
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        [Description("Gets the value associated with the specified key.")]
        bool TryGetValue(int key, [CanBeNull] out object value);
    }
}
