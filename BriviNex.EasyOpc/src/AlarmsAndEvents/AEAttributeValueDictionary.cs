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

    /// <summary>This is a dictionary where the key is attribute ID, and the value is the actual value of that event attribute.</summary>
    [Description("This is a dictionary where the key is attribute ID, and the value is the actual value of that event attribute.")]
    [Designable]
    [Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AEAttributeValueDictionaryInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(AEAttributeValueDictionary))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComDefaultInterface(typeof(_AEAttributeValueDictionary))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B9B6AFEE-D98D-4D71-9FB6-F46AC668A070")]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [System.Serializable]
    public class AEAttributeValueDictionary : Dictionary<long, object>, _AEAttributeValueDictionary, IXmlSerializable
    {
        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="AEAttributeValueDictionary"/> class.</summary>
        public AEAttributeValueDictionary()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="AEAttributeValueDictionary"/> class.</summary>
        /// <param name="dictionary">The dictionary to be copied.</param>
        public AEAttributeValueDictionary([NotNull] IDictionary<long, object> dictionary)
            : base(dictionary)
        {
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentNullException>(dictionary != null, "dictionary");
        }

        /// <summary>Initializes a new instance of the <see cref="AEAttributeValueDictionary"/> class.</summary>
        /// <param name="capacity">The initial number of elements that the <see cref="AEAttributeValueDictionary"/> can contain.</param>
        public AEAttributeValueDictionary(int capacity)
            : base(capacity)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AEAttributeValueDictionary"/> class
        /// with serialized data.
        /// </summary>
        /// <param name="info">SerializationInfo.</param>
        /// <param name="context">StreamingContext.</param>
        protected AEAttributeValueDictionary([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentNullException>(info != null, "info");
        }
        #endregion

        #region Public Static Operators

        /// <summary>Compares two attribute-value dictionaries for equality.</summary>
        /// <param name="attributeValueDictionary1">First attribute-value dictionary to compare.</param>
        /// <param name="attributeValueDictionary2">Second attribute-value dictionary to compare.</param>
        /// <returns><b>true</b> if the dictionaries are equal, otherwise <b>false</b>. </returns>
        public static bool operator ==([CanBeNull] AEAttributeValueDictionary attributeValueDictionary1, [CanBeNull] AEAttributeValueDictionary attributeValueDictionary2)
        {
            if (ReferenceEquals(attributeValueDictionary1, attributeValueDictionary2))
                return true;
            if (ReferenceEquals(attributeValueDictionary1, null) || ReferenceEquals(attributeValueDictionary2, null))
                return false;
            return attributeValueDictionary1.Equals(attributeValueDictionary2);
        }

        /// <summary>
        /// Compares two attribute-values dictionaries for inequality.
        /// </summary>
        /// <param name="attributeValueDictionary1">First attribute-value dictionary to compare.</param>
        /// <param name="attributeValueDictionary2">Second attribute-value dictionary to compare.</param>
        /// <returns><b>true</b> if the dictionaries are not equal, otherwise <b>false</b>. </returns>
        public static bool operator !=([CanBeNull] AEAttributeValueDictionary attributeValueDictionary1, [CanBeNull] AEAttributeValueDictionary attributeValueDictionary2)
        {
            return !(attributeValueDictionary1 == attributeValueDictionary2);
        }

        #endregion

        #region Public Static (Shared in VB) Properties
        /// <summary>Returns an empty dictionary.</summary>
        [NotNull]
        public static AEAttributeValueDictionary Empty
        {
            get { return new AEAttributeValueDictionary(); }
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
            if (obj == null || GetType() != obj.GetType())
                return false;
            var other = (AEAttributeValueDictionary)obj;
            // Entries are compared in enumeration order with default equality of the boxed values,
            // so array values compare by reference and differently ordered dictionaries are
            // unequal.
            return this.SequenceEqual(other);
        }

        /// <inheritdoc/>
        [SuppressMessage("BriviNex.Design", "CX1005:GetHashCodeOnBaseMembers", MessageId = "System.Collections.Generic.Dictionary`2<System.Int64,System.Object>.Keys")]
        [SuppressMessage("BriviNex.Design", "CX1005:GetHashCodeOnBaseMembers", MessageId = "System.Collections.Generic.Dictionary`2<System.Int64,System.Object>.Values")]
        public override int GetHashCode()
        {
            // Null values in the dictionary must be handled by HashCodeOfElements, since they are
            // allowed here.
            return Keys.HashCodeOfElements() ^ Values.HashCodeOfElements();
        }

        #endregion

        #region _AEAttributeValueDictionary Interface Implementation

        /// <summary>
        /// Gets the attribute value at the specified key.
        /// </summary>
        object _AEAttributeValueDictionary.this[int key]
        {
            // The COM key goes through uint, so a negative int such as -1 maps to key 4294967295;
            // a missing key throws KeyNotFoundException.
            get { return this[(uint)key]; }
        }

        void _AEAttributeValueDictionary.Add(int key, object item)
        {
            // Unlike the attribute-set dictionary, a null item is accepted here.
            Add((uint)key, item);
        }

        bool _AEAttributeValueDictionary.ContainsKey(int key)
        {
            return ContainsKey((uint)key);
        }

        System.Collections.IEnumerator _AEAttributeValueDictionary.GetEnumerator()
        {
            // Wrapped for COM enumeration, as in the attribute-set dictionary.
            return new DictionaryEnumerator2(((System.Collections.IDictionary)this).GetEnumerator());
        }

        bool _AEAttributeValueDictionary.Remove(int key)
        {
            // Same uint mapping as the other COM members, so keys above int.MaxValue are reached
            // with negative ints.
            return Remove((uint)key);
        }

        bool _AEAttributeValueDictionary.TryGetValue(int key, out object value)
        {
            return TryGetValue((uint)key, out value);
        }
        #endregion

        #region IXmlSerializable implementation
        /// <inheritdoc />
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <inheritdoc />
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            // Captured before ReadStartElement, because an empty element has no end tag to
            // consume.
            bool wasEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!wasEmpty)
            {
                while (reader.IsStartElement())
                {
                    // Each child element holds one key/value pair; Add throws on a repeated key.
                    DictionaryEntry<long, object> pair = reader.DeserializeNotNull<DictionaryEntry<long, object>>();
                    Add(pair.Key, pair.Value);
                }
                reader.ReadEndElement();
            }
        }

        /// <inheritdoc />
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public void WriteXml(XmlWriter writer)
        {
            // Writes only the entries; the surrounding element belongs to the caller, matching
            // ReadXml.
            foreach (DictionaryEntry<long, object> pair in this)
            {
                writer.Serialize(pair);
            }
        }

        #endregion
    }
}
