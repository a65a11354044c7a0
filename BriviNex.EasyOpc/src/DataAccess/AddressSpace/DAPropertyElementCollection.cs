using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
    /// <summary>A collection of property elements (DAPropertyElement), keyed by their names.</summary>
    [ComDefaultInterface(typeof(_DAPropertyElementCollection))]
    [ClassInterface(ClassInterfaceType.None)]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAPropertyElement")]
    [Description("A collection of property elements (DAPropertyElement), keyed by their names.")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Designable]
    [Serializable]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [Guid("7621DE09-80DC-400B-807F-727B13E116AA")]
    [ComVisible(true)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1" +
        ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1" +
        ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1" +
        ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1" +
        ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]

    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.AddressSpace.DAPropertyElementCollectionInstances," +
        " BriviNex.EasyOpcClassicFactory, Version=5.35.442.1" +
        ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1" +
        ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public partial class DAPropertyElementCollection
        : System.Collections.ObjectModel.KeyedCollection<DAPropertyDescriptor, DAPropertyElement>,
            _DAPropertyElementCollection, System.Xml.Serialization.IXmlSerializable
    {
        /// <summary>A collection of property descriptors that are keys to the condition elements in the dictionary.</summary>
        [XmlIgnore]
        [DefaultValue(null)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [CanBeNull]
        [Description("A collection of property descriptors that are keys to the condition elements in the dictionary.")]
        public System.Collections.Generic.ICollection<DAPropertyDescriptor> Keys
        {
            // The base class creates its lookup dictionary only once the item count passes its
            // creation threshold, so this may be null even when the collection holds items.
            get { return Dictionary == null ? null : Dictionary.Keys; }
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to the current <see cref="System.Object"/>.
        /// </summary>
        /// <returns>
        /// True if the specified object is equal; otherwise, False.
        /// </returns>
        /// <param name="obj">The object to compare with the current object.</param>
        public override bool Equals([CanBeNull] object obj)
        {
            // Comparing exact runtime types makes a derived collection never equal to a base one,
            // which keeps Equals symmetric.
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;
            var other = (DAPropertyElementCollection)obj;
            // Equality depends on element order, so two collections holding the same elements in a
            // different order are not equal.
            return this.SequenceEqual(other);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // This keeps the base, reference-based hash, so two collections that Equals reports as
            // equal can still hash differently and may not be found as keys in a hash table.
            return base.GetHashCode();
        }

        #region _DAPropertyElementCollection interface (versions of indexed methods usable from non-generic callers)

        // COM and other non-generic callers pass the key as an object; a key that is not a
        // DAPropertyDescriptor throws InvalidCastException.
        DAPropertyElement _DAPropertyElementCollection.this[object key]
        {
            get
            {
                if (key == null) throw new ArgumentNullException("key");
                // A key with no matching element throws KeyNotFoundException from the base indexer
                // rather than returning null.
                var value = this[(DAPropertyDescriptor)key]; return value;
            }
        }

        void _DAPropertyElementCollection.Add(object item)
        {
            if (item == null) throw new ArgumentNullException("item");
            // Adding a second element whose descriptor equals an existing key throws
            // ArgumentException from the base collection.
            Add((DAPropertyElement)item);
        }

        bool _DAPropertyElementCollection.Contains(object key)
        {
            if (key == null) throw new ArgumentNullException("key");
            // Only a DAPropertyDescriptor is accepted here; this checks for a key, not for an
            // element instance.
            var value = Contains((DAPropertyDescriptor)key);
            return value;
        }

        // Returns the generic enumerator through its non-generic interface so callers without
        // generics can iterate.
        System.Collections.IEnumerator _DAPropertyElementCollection.GetEnumerator()
        {
            return GetEnumerator();
        }

        bool _DAPropertyElementCollection.Remove(object key)
        {
            if (key == null) throw new ArgumentNullException("key");
            // Returns false when no element has this key, instead of throwing.
            var value = Remove((DAPropertyDescriptor)key);
            return value;
        }

        #endregion

        /// <summary>
        /// When implemented in a derived class, extracts the key from the specified element.
        /// </summary>
        /// <returns>The key for the specified element.</returns>
        /// <param name="item">The element from which to extract the key.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [NotNull]
        protected override DAPropertyDescriptor GetKeyForItem([NotNull] DAPropertyElement item)
        {
            // A new descriptor is built from the element on each call, so key lookups rely on
            // descriptor equality rather than reference identity.
            return new DAPropertyDescriptor(item);
        }
    }
}
