/*
 * Holds subcondition elements in insertion order and indexes them by their Name through the
 * KeyedCollection base, which calls GetKeyForItem on each insert. The enumerable constructor
 * copies every source element, while the COM Add stores the given instance itself. The COM-facing
 * members map a null key to "" before reaching the base lookup, so COM callers can address the
 * element whose Name is empty. Equality compares contents in order, and the operators route
 * through it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Testing;


namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace {
    /// <summary>
    /// A collection of subcondition elements (AESubconditionElement), keyed by their names.
    /// </summary>
    /// <seealso cref="AESubconditionElement"/>
    [Serializable]
    [ComVisible(true)]
    [Guid("EADBF866-8071-4C44-A102-2CBE1E59BEFC")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AESubconditionElementCollection))]
    [Description("A collection of subcondition elements (AESubconditionElement), keyed by their names.")]
    [Designable]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AESubconditionElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_AESubconditionElement")]
    public sealed class AESubconditionElementCollection
        : KeyedCollection<string, AESubconditionElement>, _AESubconditionElementCollection
    {
        #region Construction and Destruction

        // ------------------------------------------------------------------------
        public AESubconditionElementCollection() {
        }

        // ------------------------------------------------------------------------
        public AESubconditionElementCollection([NotNull] IEnumerable<AESubconditionElement> elements) {
            // Each element in the source sequence is copied, so later edits to the source elements
            // do not show up in this collection.
            Contract.Requires<ArgumentNullException>(elements != null, "elements");
            // Add goes through the base, which rejects a second element with the same Name with an
            // ArgumentException; a source holding two elements named "A" makes this constructor
            // throw.
            elements.ForEach(element => Add(new AESubconditionElement(element)));
        }

        #endregion Construction and Destruction

        #region Overloaded Operators

        // ------------------------------------------------------------------------
        /// <summary>
        ///  Equality check.
        /// </summary>
        public static bool operator ==([CanBeNull] AESubconditionElementCollection subconditionElementCollection1, [CanBeNull] AESubconditionElementCollection subconditionElementCollection2) {
            // The same reference, including both null, counts as equal without looking at the
            // contents.
            if (ReferenceEquals(subconditionElementCollection1, subconditionElementCollection2))
                return true;
            // Exactly one side is null here, since the both-null case already returned.
            if (ReferenceEquals(subconditionElementCollection1, null) || ReferenceEquals(subconditionElementCollection2, null))
                return false;
            // Both sides are non-null, so this uses the order-sensitive content comparison in
            // Equals.
            return subconditionElementCollection1.Equals(subconditionElementCollection2);
        }

        // ------------------------------------------------------------------------
        /// <summary>
        ///  Non-equality check.
        /// </summary>
        public static bool operator !=([CanBeNull] AESubconditionElementCollection subconditionElementCollection1, [CanBeNull] AESubconditionElementCollection subconditionElementCollection2) {
            return !(subconditionElementCollection1 == subconditionElementCollection2);
        }

        #endregion Overloaded Operators

        #region Public Properties

        /// ------------------------------------------------------------------------
        [CanBeNull]
        [XmlIgnore]
        [DefaultValue(null)]
        [Description("A collection of subcondition names that are keys to the subcondition elements in the dictionary.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public ICollection<string> Keys {
            // With the base's default threshold, the lookup dictionary is only built when the
            // first element is added, so this returns null for a collection that has never held an
            // element.
            get {
                if (Dictionary != null)
                    return Dictionary.Keys;
                return null;
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// ------------------------------------------------------------------------
        public override bool Equals([CanBeNull] object obj) {
            // Only another AESubconditionElementCollection can be equal; any other type, or null,
            // gives false.
            if (obj == null || GetType() != obj.GetType())
                return false;

            var cc = (AESubconditionElementCollection) obj;

            // Elements are compared pairwise in order with their Equals override, so [A, B] and
            // [B, A] are not equal, and neither are collections of different counts.
            return this.SequenceEqual(cc);
        }

        /// ------------------------------------------------------------------------
        public override int GetHashCode() {
            // The hash comes from the object identity, not from the elements.
            return base.GetHashCode();
        }

        #endregion Public Methods

        #region Protected Methods

        /// ------------------------------------------------------------------------
        /// <seealso cref="KeyedCollection{TKey,TItem}.GetKeyForItem"/>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [NotNull]
        protected override string GetKeyForItem([NotNull] AESubconditionElement item) {
            // The key is read when an element is inserted; changing that element's Name afterwards
            // does not update the key the collection has already stored for it.
            return item.Name;
        }

        #endregion Protected Methods

        #region Implementation of _AESubconditionElementCollection interface

        /// <summary>
        /// Gets the element with the specified key.
        /// </summary>
        /// <value></value>
        AESubconditionElement _AESubconditionElementCollection.this[string key] {
            get {
                // A null key is mapped to "", so a COM caller passing null gets the element with
                // an empty Name; a key that is absent makes the base indexer throw
                // KeyNotFoundException.
                var result = this[key ?? ""];
                return result;
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        IEnumerator _AESubconditionElementCollection.GetEnumerator() {
            // Hands COM the enumerator of the base list, so iteration follows insertion order.
            return GetEnumerator();
        }

        /// <summary>
        /// Adds an object to the end of the collection.
        /// </summary>
        /// <param name="item">The subcondition element to add.</param>
        void _AESubconditionElementCollection.Add(object item) {
            // A null item is rejected before the cast.
            Contract.Requires<ArgumentNullException>(item != null, "item");
            // An item that is not an AESubconditionElement fails this cast with
            // InvalidCastException, and a duplicate Name makes the base Add throw. The instance is
            // stored as given, not copied.
            Add((AESubconditionElement) item);
        }

        /// <summary>
        /// Determines whether the storage contains an element with the specified key.
        /// </summary>
        /// <param name="key">The key of the element to locate.</param>
        /// <returns>
        /// True if the element is found; false otherwise.
        /// </returns>
        bool _AESubconditionElementCollection.Contains(string key) {
            // Mapping null to "" keeps a null from reaching the base Contains; the lookup then
            // tests for an element whose Name is empty.
            return Contains(key ?? "");
        }

        /// <summary>
        /// Removes the item with the specified key (if it is contained in the collection).
        /// </summary>
        /// <param name="key">The key of the item to remove.</param>
        /// <returns>
        /// true if the item was a member of the collection before removal.
        /// </returns>
        bool _AESubconditionElementCollection.Remove(string key) {
            // The same null-to-"" mapping applies; the result is false when no element has that
            // key, and the collection is left unchanged.
            return Remove(key ?? "");
        }

        #endregion Implementation of _AESubconditionElementCollection interface
    }
}
