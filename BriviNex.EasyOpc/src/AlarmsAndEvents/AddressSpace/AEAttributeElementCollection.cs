using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    /// <summary>
    /// A collection of attribute elements (AEAttributeElement), keyed by their Attribute Ids.
    /// </summary>
    [Serializable]
    [ComVisible(true), ComDefaultInterface(typeof(_AEAttributeElementCollection))]
    [ClassInterface(ClassInterfaceType.None)]
    [Description("A collection of attribute elements (AEAttributeElement), keyed by their Attribute Ids.")]
    public class AEAttributeElementCollection :
        KeyedCollection<long, AEAttributeElement>, _AEAttributeElementCollection, IXmlSerializable
    {
        /// <summary>
        /// Creates an empty collection.
        /// </summary>
        public AEAttributeElementCollection()
        {
        }

        /// <summary>
        /// Creates a collection of copies of the given elements.
        /// </summary>
        /// <param name="elements">Sequence of attribute elements.</param>
        public AEAttributeElementCollection([NotNull] IEnumerable<AEAttributeElement> elements)
        {
            Contract.Requires<ArgumentNullException>(elements != null, nameof(elements));

            foreach (AEAttributeElement element in elements)
                Add(new AEAttributeElement(element));
        }

        /// <summary>
        /// Compares two <see cref="AEAttributeElementCollection"/> objects for "equal-to" relation.
        /// </summary>
        public static bool operator ==([CanBeNull] AEAttributeElementCollection attributeElementCollection1,
            [CanBeNull] AEAttributeElementCollection attributeElementCollection2)
        {
            if (ReferenceEquals(attributeElementCollection1, attributeElementCollection2))
                return true;
            if (ReferenceEquals(attributeElementCollection1, null) || ReferenceEquals(attributeElementCollection2, null))
                return false;
            return attributeElementCollection1.Equals(attributeElementCollection2);
        }

        /// <summary>
        /// Compares two <see cref="AEAttributeElementCollection"/> objects for "not equal-to" relation.
        /// </summary>
        public static bool operator !=([CanBeNull] AEAttributeElementCollection attributeElementCollection1,
            [CanBeNull] AEAttributeElementCollection attributeElementCollection2)
        {
            return !(attributeElementCollection1 == attributeElementCollection2);
        }

        /// <summary>
        /// Equal when the other object is of the same type and holds equal elements in the same order.
        /// </summary>
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;
            return this.SequenceEqual((AEAttributeElementCollection)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #region IXmlSerializable

        /// <inheritdoc />
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <inheritdoc />
        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            bool isEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (isEmptyElement)
                return;
            while (reader.IsStartElement())
                Add(reader.DeserializeNotNull<AEAttributeElement>());
            reader.ReadEndElement();
        }

        /// <inheritdoc />
        public void WriteXml(XmlWriter writer)
        {
            foreach (AEAttributeElement attributeElement in this)
                writer.Serialize(attributeElement);
        }

        #endregion

        /// <summary>
        /// The key of an element is its attribute ID.
        /// </summary>
        protected override long GetKeyForItem([NotNull] AEAttributeElement item)
        {
            return item.AttributeId;
        }

        #region _AEAttributeElementCollection

        // COM keys are signed; they map to the unsigned ID range as the element's COM AttributeId does.
        AEAttributeElement _AEAttributeElementCollection.this[int key] => this[unchecked((uint)key)];

        IEnumerator _AEAttributeElementCollection.GetEnumerator() => GetEnumerator();

        void _AEAttributeElementCollection.Add(object item)
        {
            Contract.Requires<ArgumentNullException>(item != null, nameof(item));

            Add((AEAttributeElement)item);
        }

        bool _AEAttributeElementCollection.Contains(int key) => Contains(unchecked((uint)key));

        bool _AEAttributeElementCollection.Remove(int key) => Remove(unchecked((uint)key));

        #endregion
    }
}
