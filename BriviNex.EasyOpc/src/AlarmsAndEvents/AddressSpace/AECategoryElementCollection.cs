/*
 * Keeps AECategoryElement objects in insertion order and indexes them by their CategoryId, which
 * the KeyedCollection base reads through GetKeyForItem whenever an item is added. Two collections
 * are equal only when they hold equal elements in the same order. XML serialization writes the
 * elements one after another and reads them back the same way. The COM interface members take an
 * int key and turn it into the unsigned 32-bit range that category IDs use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Linq;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    [Serializable]
    [ComVisible(true), ComDefaultInterface(typeof(_AECategoryElementCollection))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("D4383639-C033-4A56-8731-7A18CABDE5BE")]
    [Description("A collection of category elements (AECategoryElement), keyed by their Category Ids.")]
    [Designable]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_AECategoryElement")]
    [Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AECategoryElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class AECategoryElementCollection :
        KeyedCollection<long, AECategoryElement>, _AECategoryElementCollection, IXmlSerializable
    {
        #region Constructors and Destructors

        /// <summary>
        /// Class constructor.
        /// </summary>
        public AECategoryElementCollection()
        {
        }

        /// <summary>
        /// Class constructor from a sequence of elements.
        /// </summary>
        /// <param name="elements">Sequence of category elements.</param>
        public AECategoryElementCollection([NotNull] IEnumerable<AECategoryElement> elements)
        {
            Contract.Requires<ArgumentNullException>(elements != null, "elements");

            // Each element is added as a copy made by the AECategoryElement copy constructor, so
            // this collection does not share element instances with the source sequence; a
            // repeated CategoryId makes Add throw ArgumentException.
            elements.ForEach(element => Add(new AECategoryElement(element)));
        }
        #endregion
        #region Public Members

        /// <summary>
        /// Compares two <see cref="AECategoryElementCollection"/> objects for "equal-to" relation.
        /// </summary>
        public static bool operator ==
            ([CanBeNull] AECategoryElementCollection categoryElementCollection1,
            [CanBeNull] AECategoryElementCollection categoryElementCollection2)
        {
            // A shared reference, including two nulls, is equal without calling Equals; the null
            // test that follows keeps Equals from being called on a null operand.
            if (object.ReferenceEquals(categoryElementCollection1, categoryElementCollection2))
                return true;
            if (object.ReferenceEquals(categoryElementCollection1, null)
                || object.ReferenceEquals(categoryElementCollection2, null))
            {
                return false;
            }
            return categoryElementCollection1.Equals(categoryElementCollection2);
        }

        /// <summary>
        /// Compares two <see cref="AECategoryElementCollection"/> objects for "not equal-to" relation.
        /// </summary>
        public static bool operator !=([CanBeNull] AECategoryElementCollection categoryElementCollection1,
            [CanBeNull] AECategoryElementCollection categoryElementCollection2)
        {
            return (!(categoryElementCollection1 == categoryElementCollection2));
        }

        /// <summary>
        /// Gets a collection of Category Ids that are the keys in the dictionary.
        /// </summary>
        [Description("A collection of Category Ids that are keys to the category elements in the dictionary.")]
        [XmlIgnore, DefaultValue(null)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [CanBeNull]
        public ICollection<long> Keys
        {
            get
            {
                var dictionary = Dictionary;
	            // The base class builds its lookup dictionary only when the first item is added,
	            // so an empty collection reports null Keys rather than an empty collection.
	            return (dictionary != null) ? dictionary.Keys : null;
            }
        }

        /// <summary>
        /// Compares the object to another object.
        /// </summary>
        /// <param name="obj">
        /// The other object.
        /// </param>
        /// <returns>
        /// <b>true</b> if other object is of the same type and contains the same set of category elements,
        /// <b>false</b> otherwise.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null)
                return false;
            // Comparing exact runtime types keeps an instance of a derived class from being equal
            // to a plain collection, because this class is not sealed.
            if (GetType() != obj.GetType())
                return false;

            AECategoryElementCollection other = (AECategoryElementCollection) obj;
            // SequenceEqual uses AECategoryElement.Equals position by position, so order matters:
            // collections holding IDs 1,2 and 2,1 are not equal.
            return this.SequenceEqual(other);
        }

        /// <summary>
        /// Returns the hashcode for this instance.
        /// </summary>
        /// <returns>
        /// Hashcode.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash comes from the base type and does not take the elements into account.
            return base.GetHashCode();
        }
        #endregion

        #region IXmlSerializable Members

        /// <summary>
        /// Returns a schema that describes the XML representation of the object.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Initializes object from its XML representation.
        /// </summary>
        /// <param name="reader">XML reader.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public void ReadXml(XmlReader reader)
        {
            // Skips whitespace and the XML declaration so the reader sits on the wrapper element.
            reader.MoveToContent();
            // Read before ReadStartElement moves the reader; an empty wrapper such as <X/> has no
            // end tag, so ReadEndElement must not be called for it.
            bool isEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!isEmptyElement)
            {
                // Each child element is read as one AECategoryElement until the wrapper's end tag;
                // the items are appended to whatever the collection already holds, and a repeated
                // CategoryId throws.
                while (reader.IsStartElement())
                {
                    Add(reader.DeserializeNotNull<AECategoryElement>());
                }
                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// Converts the object to its XML representation.
        /// </summary>
        /// <param name="writer">XML Writer.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public void WriteXml(XmlWriter writer)
        {
            // Only the child elements are written here; the enclosing wrapper element is written
            // by the caller, and the elements come out in insertion order.
            foreach (AECategoryElement categoryElement in this)
            {
                writer.Serialize(categoryElement);
            }
        }
        #endregion
        #region Explicitly Implemented Methods

        void _AECategoryElementCollection.Add(object item)
        {
            Contract.Requires<ArgumentNullException>(item != null, "item");

            // An item that is not an AECategoryElement makes this cast throw InvalidCastException.
            Add((AECategoryElement) item);
        }

        bool _AECategoryElementCollection.Contains(int key)
        {
            Contract.Requires<ArgumentNullException>(key != null, "key");

            // The unchecked cast reads the COM int as unsigned before widening it to the long key,
            // so -2 becomes 0xFFFFFFFE (4294967294) and 5 stays 5.
            return Contains(unchecked((uint) key));
        }

        IEnumerator _AECategoryElementCollection.GetEnumerator()
        {
            // Hands the collection's enumerator to COM callers through the non-generic interface.
            return GetEnumerator();
        }

        bool _AECategoryElementCollection.Remove(int key)
        {
            Contract.Requires<ArgumentNullException>(key != null, "key");

            // Uses the same int-to-unsigned mapping as Contains and returns false when no element
            // has that key.
            return Remove(unchecked((uint) key));
        }
        #endregion

        #region Protected Members

        /// <summary>
        /// Extracts the key from the specified element.
        /// </summary>
        /// <param name="item">element.</param>
        /// <returns>
        /// Extracted key.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override long GetKeyForItem([NotNull] AECategoryElement item)
        {
            // The key is read only on insertion, so changing an element's CategoryId after it is
            // added leaves it filed under the old key.
            return item.CategoryId;
        }

        #endregion
    }
}
