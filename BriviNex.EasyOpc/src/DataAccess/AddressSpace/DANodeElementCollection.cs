/*
 * Holds browsed node elements so they can be looked up by name: KeyedCollection asks GetKeyForItem
 * for each added element's key, and the COM-facing enumeration and add members forward to the base
 * collection.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
    /// <summary>
    /// A collection of node elements (<see cref="DANodeElement"/>), keyed by their names.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_DANodeElementCollection))]
    [CLSCompliant(true)]
    [Description("A collection of node elements (DANodeElement), keyed by their names.")]
    public class DANodeElementCollection : KeyedCollection<string, DANodeElement>, _DANodeElementCollection
    {
        IEnumerator _DANodeElementCollection.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// Adding an object that is not a DANodeElement fails the cast with InvalidCastException.
        /// </summary>
        void _DANodeElementCollection.Add(object item) => Add((DANodeElement)item);

        /// <inheritdoc />
        [NotNull]
        protected override string GetKeyForItem([NotNull] DANodeElement item)
        {
            // Because the key is the name, adding a second element with an equal name throws
            // ArgumentException.
            return item.Name;
        }
    }
}
