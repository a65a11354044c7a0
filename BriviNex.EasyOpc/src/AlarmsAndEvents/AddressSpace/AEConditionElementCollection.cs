/*
 * Keeps condition elements in insertion order and lets them be looked up by name, with
 * KeyedCollection taking each element's Name as its key. The enumerable constructor adds a copy of
 * each source element, so the collection does not share element objects with its source.
 * Collection equality is an ordered, element-by-element comparison that relies on
 * AEConditionElement equality. The explicit interface members serve COM callers and map a null key
 * to an empty string before lookup, contains or remove.
 */
#define CODE_ANALYSIS

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    #region Using directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Collections.Generic.Extensions;
    using BriviNex.BaseLib.Testing;

    #endregion

    /// <summary>
    /// A collection of condition elements (AEConditionElement), keyed by their names.
    /// </summary>
    [System.Serializable, ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    [Guid("9562BDBC-D3AB-48A1-870E-E89F2DCBEBF0")]
    [ComDefaultInterface(typeof(_AEConditionElementCollection))]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_AEConditionElement")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Description("A collection of condition elements (AEConditionElement), keyed by their names.")]
    [Designable]
    [Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AEConditionElementCollectionInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class AEConditionElementCollection : KeyedCollection<string, AEConditionElement>,
        _AEConditionElementCollection
    {
        /// <summary>
        /// A collection of condition names that are keys to the condition elements in the dictionary.
        /// </summary>
        [DefaultValue(null)]
        [Description("A collection of condition names that are keys to the condition elements in the dictionary.")]
        [XmlIgnore]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [CanBeNull]
        public ICollection<string> Keys
        {
            // With the default constructor, KeyedCollection creates its lookup dictionary on the
            // first Add, so a new, empty collection returns null here; after one Add, the result
            // holds that element's name.
            get { return Dictionary == null ? null : Dictionary.Keys; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AEConditionElementCollection()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="elements">Elements.</param>
        public AEConditionElementCollection([NotNull] IEnumerable<AEConditionElement> elements)
        {
            Contract.Requires<ArgumentNullException>(elements != null, "elements");

            // Each element is added as a copy made by the copy constructor; two source elements
            // with the same name make Add throw ArgumentException, because KeyedCollection rejects
            // duplicate keys.
            elements.ForEach(element => Add(new AEConditionElement(element)));
        }

        /// <summary>
        /// Equality comparison operator.
        /// </summary>
        public static bool operator ==([CanBeNull] AEConditionElementCollection conditionElementCollection1,
            [CanBeNull] AEConditionElementCollection conditionElementCollection2)
        {
            // Quick referential comparisons.
            if (ReferenceEquals(conditionElementCollection1, conditionElementCollection2))
                return true;
            if (ReferenceEquals(conditionElementCollection1, null) || ReferenceEquals(conditionElementCollection2, null))
                return false;

            // Falls through to Equals only when both sides are non-null and distinct objects.
            return conditionElementCollection1.Equals(conditionElementCollection2);
        }

        /// <summary>
        /// Inequality comparison operator.
        /// </summary>
        public static bool operator !=([CanBeNull] AEConditionElementCollection conditionElementCollection1,
            [CanBeNull] AEConditionElementCollection conditionElementCollection2)
        {
            return !(conditionElementCollection1 == conditionElementCollection2);
        }

        /// <summary>
        /// Determines whether this instance of AEConditionElementCollection class is equal to another instance.
        /// </summary>
        public override bool Equals([CanBeNull] object obj)
        {
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;

            var other = (AEConditionElementCollection)obj;
            // SequenceEqual compares with AEConditionElement equality, so two collections are
            // equal only if they hold equal elements in the same order; the same elements added in
            // a different order compare unequal.
            return this.SequenceEqual(other);
        }

        /// <summary>
        /// Returns the hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        AEConditionElement _AEConditionElementCollection.this[string key]
        {
            get
            {
                // Null is mapped to an empty string because the KeyedCollection indexer rejects a
                // null key; a name that is not present still throws KeyNotFoundException.
                AEConditionElement result = this[key ?? ""];
                return result;
            }
        }

        IEnumerator _AEConditionElementCollection.GetEnumerator()
        {
            return GetEnumerator();
        }

        void _AEConditionElementCollection.Add(object item)
        {
            Contract.Requires<ArgumentNullException>(item != null, "item");

            // An object that is not an AEConditionElement fails the cast with
            // InvalidCastException; an element whose name is already present makes Add throw
            // ArgumentException.
            Add((AEConditionElement)item);
        }

        bool _AEConditionElementCollection.Contains(string key)
        {
            // A null key is treated as the empty name, which is also the default name of a new
            // element.
            return Contains(key ?? "");
        }

        bool _AEConditionElementCollection.Remove(string key)
        {
            // Uses the same null-to-empty mapping as Contains, so Remove(null) removes an element
            // with an empty name if there is one.
            return Remove(key ?? "");
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override string GetKeyForItem([NotNull] AEConditionElement item)
        {
            // The key is taken when an item is inserted; renaming an element afterwards leaves it
            // stored under its old name in the lookup.
            return item.Name;
        }
    }
}
