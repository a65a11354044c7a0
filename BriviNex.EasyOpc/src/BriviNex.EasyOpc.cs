/*
 * A keyed collection of ServerElement objects, where each element's key is its UrlString, exposed
 * to COM through _ServerElementCollection and to XmlSerializer through IXmlSerializable. The
 * copying constructor and ReadXml both feed elements into the ordinary Add path, so the
 * KeyedCollection key rules apply on every insertion path. The COM members turn a null key into an
 * empty string and then delegate to the KeyedCollection members. Equality compares the elements
 * one by one in order, while the operators handle null and same-reference cases before reaching
 * Equals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

// =====  CONTRACTS  =====
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

// =====  BRIVINEX  =====
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using Annotations = BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// A collection of server elements (ServerElement), keyed by their URI strings.
    /// </summary>
    [Serializable]
    [Annotations.DesignableAttribute]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_ServerElementCollection))]
    [Guid("1C575C8D-05E2-473B-8933-36F483858985")]
    [Description("A collection of server elements (ServerElement), keyed by their URI strings.")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, " + BriviNex.BaseLib.AssemblyNames.UnitTestLib)]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ServerElement")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    public class ServerElementCollection : KeyedCollection<string, ServerElement>, _ServerElementCollection, IXmlSerializable
    {
        // ----------------------------------------
        // Constructors
        // ----------------------------------------

        public ServerElementCollection()
        { }

        /// <summary>
        /// Each source element is copied with new ServerElement(element), so later changes to the
        /// source elements do not reach this collection; two elements with the same UrlString make
        /// Add throw partway through the copy.
        /// </summary>
        public ServerElementCollection([NotNull] IEnumerable<ServerElement> elements)
        {
            Contract.Requires<ArgumentNullException>(elements != null);

            elements.ForEach(element => Add(new ServerElement(element)));
        }


        // ----------------------------------------
        // Static properties
        // ----------------------------------------

        [NotNull]
        public static ServerElementCollection Empty
        {
            // A new instance is built on every get, so a caller that adds to Empty never affects
            // other callers.
            get { return new ServerElementCollection(); }
        }


        // ----------------------------------------
        // Operators
        // ----------------------------------------

        public static bool operator ==([CanBeNull] ServerElementCollection left, [CanBeNull] ServerElementCollection right)
        {
            // Covers the same instance and also both operands being null.
            if (ReferenceEquals(left, right))
                return true;

            // Only one side can be null here, so the two cannot be equal.
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;

            // Goes through the virtual Equals, so the element-by-element ordered comparison
            // decides the result.
            return left.Equals(right);
        }

        public static bool operator !=([CanBeNull] ServerElementCollection left, [CanBeNull] ServerElementCollection right)
        {
            return !(left == right);
        }


        // ----------------------------------------
        // Properties
        // ----------------------------------------

        [Description("A collection of server URIs that are keys to the server elements in the dictionary.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [XmlIgnore]
        [CanBeNull]
        [DefaultValue((string)null)]
        public ICollection<string> Keys
        {
            get
            {
                // KeyedCollection leaves Dictionary null until it builds its lookup table, so a
                // collection that has never had an element added yields null here rather than an
                // empty key set.
                if (Dictionary != null)
                    return Dictionary.Keys;
                return null;
            }
        }


        // ----------------------------------------
        // Object overrides
        // ----------------------------------------

        public override bool Equals([CanBeNull] object obj)
        {
            // Exact type match, so a derived collection never equals a base one even with
            // identical elements.
            if (obj == null || GetType() != obj.GetType())
                return false;

            var other = (ServerElementCollection)obj;
            // Order-sensitive: a collection holding A then B is not equal to one holding B then A.
            return this.SequenceEqual(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }


        // ----------------------------------------
        // IXmlSerializable implementation
        // ----------------------------------------

        public XmlSchema GetSchema()
        {
            // IXmlSerializable expects null here; no schema is supplied.
            return null;
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void ReadXml(XmlReader reader)
        {
            // Skips whitespace and the XML declaration so the reader sits on the wrapper element.
            reader.MoveToContent();
            // Read before ReadStartElement moves past the wrapper; a self-closing wrapper such as
            // <Servers/> has no end tag, and calling ReadEndElement for it would throw.
            bool isEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!isEmptyElement)
            {
                // Each child start element is one ServerElement, and the loop ends at the
                // wrapper's end tag; items are appended to any existing contents, and a repeated
                // UrlString makes Add throw.
                while (reader.IsStartElement())
                    Add(reader.DeserializeNotNull<ServerElement>());
                reader.ReadEndElement();
            }
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public void WriteXml(XmlWriter writer)
        {
            // Only the child elements are written, because the caller writes the wrapper element
            // that ReadXml later consumes.
            foreach (ServerElement element in this)
                writer.Serialize(element);
        }


        // ----------------------------------------
        // _ServerElementCollection implementation
        // ----------------------------------------

        ServerElement _ServerElementCollection.this[string key]
        {
            get
            {
                // KeyedCollection's indexer throws on a null key, so null is looked up as the
                // empty-string key, and an absent key throws KeyNotFoundException.
                ServerElement element = base[key ?? ""];
                return element;
            }
        }

        IEnumerator _ServerElementCollection.GetEnumerator()
        {
            return GetEnumerator();
        }

        void _ServerElementCollection.Add(object item)
        {
            Contract.Requires<ArgumentNullException>(item != null);

            // An item that is not a ServerElement fails this cast with InvalidCastException.
            Add((ServerElement)item);
        }

        bool _ServerElementCollection.Contains(string key)
        {
            // The same null-to-empty-string mapping as the indexer, so null never reaches the base
            // lookup.
            return Contains(key ?? "");
        }

        bool _ServerElementCollection.Remove(string key)
        {
            return Remove(key ?? "");
        }


        // ----------------------------------------
        // KeyedCollection overrides
        // ----------------------------------------

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [NotNull]
        protected override string GetKeyForItem([NotNull] ServerElement item)
        {
            // The URL string is the key, so two elements with equal UrlString values cannot both
            // be in the collection.
            return item.UrlString;
        }
    }
}
