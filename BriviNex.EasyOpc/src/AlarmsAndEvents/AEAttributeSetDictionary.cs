namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Collections;
    using BriviNex.BaseLib.Collections.Generic;
    using BriviNex.BaseLib.Collections.Generic.Extensions;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Xml;
    using System.Diagnostics.CodeAnalysis;

    #endregion

    /// <summary>
    /// An equality comparer for <see cref="long"/>[].
    /// </summary>
    internal class Int64ArraySetEqualityComparer : IEqualityComparer<long[]>
    {
        /// <summary>Indicates whether two attribute ID sets are equal.</summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public bool Equals([NotNull] long[] x, [NotNull] long[] y)
        {
            // Order and duplicates are ignored: {1,2,2} equals {2,1}.
            HashSet<long> set1 = new HashSet<long>(x);
            HashSet<long> set2 = new HashSet<long>(y);
            return set1.SetEquals(set2);
        }

        /// <inheritdoc />
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public int GetHashCode([NotNull] long[] obj)
        {
            var hash = default(int);
            // XOR of the truncated IDs is order-independent, matching the set-based Equals, but
            // duplicates cancel: {5,5} hashes to 0, like an empty array, which is allowed because
            // it only causes collisions. IDs differing only above bit 31 hash alike.
            return obj.Aggregate(hash, (current, value) => current ^ (int)value);
        }
    }

    /// <summary>
    /// An equality comparer for <see cref="KeyValuePair{Int64,Int64[]}"/>.
    /// </summary>
    internal class AEAttributeSetKeyValuePairEqualityComparer : IEqualityComparer<KeyValuePair<long, long[]>>
    {
        #region Private Fields

        [NotNull]
        private readonly Int64ArraySetEqualityComparer _attributeIdSetEqualityComparer = new Int64ArraySetEqualityComparer();

        #endregion

        #region IEqualityComparer<KeyValuePair<long,long[]>> Implementation

        /// <inheritdoc />
        public bool Equals(KeyValuePair<long, long[]> x, KeyValuePair<long, long[]> y)
        {
            if (x.Key != y.Key)
                return false;
            // Covers two null arrays as equal before the null check below, so the array comparer
            // is never handed null.
            if (ReferenceEquals(x.Value, y.Value))
                return true;
            if (ReferenceEquals(x.Value, null) || ReferenceEquals(y.Value, null))
                return false;
            return _attributeIdSetEqualityComparer.Equals(x.Value, y.Value);
        }

        /// <inheritdoc />
        public int GetHashCode(KeyValuePair<long, long[]> obj)
        {
            // A null array contributes 0, so it hashes like an empty or self-cancelling array;
            // Equals still tells them apart.
            return obj.Key.GetHashCode() ^
                (obj.Value == null ? 0 : this._attributeIdSetEqualityComparer.GetHashCode(obj.Value));
        }

        #endregion
    }

    /// <summary>This is a dictionary where the key is category ID, and the value an array of event attribute IDs for that category.</summary>
    [Description(@"This is a dictionary where the key is category ID, and the value an array of event attribute IDs for that category.")]
    [Designable]
    [Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AEAttributeSetDictionaryInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(AEAttributeSetDictionary))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComDefaultInterface(typeof(_AEAttributeSetDictionary))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("8522EB62-93D2-41DA-A906-5C4A7CF39C4D")]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [System.Serializable]
    public class AEAttributeSetDictionary : Dictionary<long, long[]>, _AEAttributeSetDictionary, IXmlSerializable
    {
        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="AEAttributeSetDictionary"/> class.</summary>
        public AEAttributeSetDictionary()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="AEAttributeSetDictionary"/> class.</summary>
        /// <param name="dictionary">The dictionary to be copied.</param>
        public AEAttributeSetDictionary([NotNull] IDictionary<long, long[]> dictionary)
            : base(dictionary)
        {
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentNullException>(dictionary != null, "dictionary");
        }

        /// <summary>Initializes a new instance of the <see cref="AEAttributeSetDictionary"/> class.</summary>
        /// <param name="capacity">The initial number of elements that the <see cref="AEAttributeSetDictionary"/> can contain.</param>
        public AEAttributeSetDictionary(int capacity)
            : base(capacity)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AEAttributeSetDictionary"/> class
        /// with serialized data.
        /// </summary>
        /// <param name="info">SerializationInfo.</param>
        /// <param name="context">StreamingContext.</param>
        protected AEAttributeSetDictionary([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentNullException>(info != null, "info");
        }
        #endregion

        #region Public Static (Shared in VB) Properties
        /// <summary>Returns an empty dictionary.</summary>
        [NotNull]
        public static AEAttributeSetDictionary Empty
        {
            // Each access builds a new instance, so callers may modify the result without
            // affecting others.
            get { return new AEAttributeSetDictionary(); }
        }
        #endregion

        #region Public Static Operators

        /// <summary>Compares two attribute-set dictionaries for equality.</summary>
        /// <param name="attributeSetDictionary1">First attribute-set dictionary to compare.</param>
        /// <param name="attributeSetDictionary2">Second attribute-set dictionary to compare.</param>
        /// <returns><b>true</b> if the dictionaries are equal, otherwise <b>false</b>. </returns>
        public static bool operator ==([CanBeNull] AEAttributeSetDictionary attributeSetDictionary1, [CanBeNull] AEAttributeSetDictionary attributeSetDictionary2)
        {
            // Reference check first also makes null == null true without calling Equals on null.
            if (ReferenceEquals(attributeSetDictionary1, attributeSetDictionary2))
                return true;
            if (ReferenceEquals(attributeSetDictionary1, null) || ReferenceEquals(attributeSetDictionary2, null))
                return false;
            return attributeSetDictionary1.Equals(attributeSetDictionary2);
        }

        /// <summary>
        /// Compares two attribute-set dictionaries for inequality.
        /// </summary>
        /// <param name="attributeSetDictionary1">First attribute-set dictionary to compare.</param>
        /// <param name="attributeSetDictionary2">Second attribute-set dictionary to compare.</param>
        /// <returns><b>true</b> if the dictionaries are not equal, otherwise <b>false</b>. </returns>
        public static bool operator !=([CanBeNull] AEAttributeSetDictionary attributeSetDictionary1, [CanBeNull] AEAttributeSetDictionary attributeSetDictionary2)
        {
            return !(attributeSetDictionary1 == attributeSetDictionary2);
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object. </param>
        /// <returns><b>true</b> if the specified object is equal to the current object; otherwise, <b>false</b>.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // Exact type match, so a derived-class instance never equals a base instance even with
            // identical contents.
            if (obj == null || GetType() != obj.GetType())
                return false;
            var other = (AEAttributeSetDictionary)obj;
            // Entries are matched by key, so enumeration order does not matter. Arrays are compared
            // as sets through the pair comparer.
            var comparer = new AEAttributeSetKeyValuePairEqualityComparer();
            return Count == other.Count && this.All(pair =>
            {
                long[] otherValue;
                return other.TryGetValue(pair.Key, out otherValue) &&
                    comparer.Equals(pair, new KeyValuePair<long, long[]>(pair.Key, otherValue));
            });
        }

        /// <inheritdoc/>
        [SuppressMessage("BriviNex.Design", "CX1005:GetHashCodeOnBaseMembers", MessageId = "System.Collections.Generic.Dictionary`2<System.Int64,System.Int64[]>.Keys")]
        [SuppressMessage("BriviNex.Design", "CX1005:GetHashCodeOnBaseMembers", MessageId = "System.Collections.Generic.Dictionary`2<System.Int64,System.Int64[]>.Values")]
        public override int GetHashCode()
        {
            // Each pair is hashed with the same set semantics that Equals uses, and combined in an
            // order-independent way.
            var comparer = new AEAttributeSetKeyValuePairEqualityComparer();
            return this.Aggregate(0, (current, pair) => current ^ comparer.GetHashCode(pair));
        }

        #endregion

        #region _AEAttributeSetDictionary Interface Implementation

        /// <summary>
        /// Gets the attribute IDs at the specified key.
        /// </summary>
        object[] _AEAttributeSetDictionary.this[int key]
        {
            // The COM key is reinterpreted through uint and widened to long, so a negative int
            // such as -1 looks up 4294967295, not -1. Returned IDs are narrowed to int, dropping
            // the upper 32 bits.
            get { return this[(uint)key].Select(l => (int)l).Cast<object>().ToArray(); }
        }

        void _AEAttributeSetDictionary.Add(int key, object item)
        {
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentNullException>(item != null, "item");
            // The item must be a long[]; any other array type from COM fails the cast with
            // InvalidCastException.
            Add((uint)key, (long[])item);
        }

        bool _AEAttributeSetDictionary.ContainsKey(int key)
        {
            return ContainsKey((uint)key);
        }

        System.Collections.IEnumerator _AEAttributeSetDictionary.GetEnumerator()
        {
            // The non-generic IDictionary enumerator is wrapped so COM clients enumerate
            // DictionaryEntry-style items.
            return new DictionaryEnumerator2(((System.Collections.IDictionary)this).GetEnumerator());
        }

        bool _AEAttributeSetDictionary.Remove(int key)
        {
            return Remove((uint)key);
        }

        bool _AEAttributeSetDictionary.TryGetValue(int key, out object value)
        {
            long[] longAttributes;
            // Same uint reinterpretation as the indexer; value is null when the key is absent.
            bool result = TryGetValue((uint)key, out longAttributes);
            value = longAttributes;
            return result;
        }
        #endregion

        #region IXmlSerializable implementation
        /// <inheritdoc />
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            // No schema is supplied; IXmlSerializable allows null here.
            return null;
        }

        /// <inheritdoc />
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            // Must be read before ReadStartElement, because an empty element such as <x/> has no
            // end element and ReadEndElement would then fail.
            bool wasEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!wasEmpty)
            {
                // Each child element is one key/array pair; the loop stops at the closing tag. Add
                // throws on a duplicate key, so such XML is rejected.
                while (reader.IsStartElement())
                {
                    DictionaryEntry<long, long[]> pair = reader.DeserializeNotNull<DictionaryEntry<long, long[]>>();
                    Add(pair.Key, pair.Value);
                }
                reader.ReadEndElement();
            }
        }

        /// <inheritdoc />
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public void WriteXml(XmlWriter writer)
        {
            // Only the child entries are written; the enclosing element is written by the XML
            // serializer, matching what ReadXml consumes.
            foreach (DictionaryEntry<long, long[]> pair in this)
            {
                writer.Serialize(pair);
            }
        }

        #endregion
    }
}
