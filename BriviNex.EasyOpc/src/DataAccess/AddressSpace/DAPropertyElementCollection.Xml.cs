#region Using Directives

using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using BriviNex.BaseLib.Xml;
using JetBrains.Annotations;

#endregion

namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
    partial class DAPropertyElementCollection
    {
        /// <summary>
        /// Gets an XML schema for this class type.
        /// This method is reserved and should not be used.
        /// </summary>
        /// <returns>Typically, null.</returns>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            // Returning null is what IXmlSerializable expects when the schema is not supplied by
            // the class.
            return null;
        }

        /// <summary>
        /// Deserializes an object from XML.
        /// This member overrides the method from the class <see cref="System.Xml.Serialization.IXmlSerializable"/>.
        /// </summary>
        /// <param name="reader">The <see cref="System.Xml.XmlReader"/>
        /// to use during deserialization.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Move to the content, skip processing instructions, CRs and other stuff
            reader.MoveToContent();

            // Remember if the element was empty
            bool isEmptyElement = reader.IsEmptyElement;

            // Read the start element tag
            reader.ReadStartElement();
            // An empty element such as <X/> has no separate end tag, so reading one here would
            // fail on the next sibling.
            if (!isEmptyElement)
            {
                // Repeat on each element we encounter
                while (reader.IsStartElement())
                    Add(reader.DeserializeNotNull<DAPropertyElement>());
                // Read the end element tag
                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// Serializes an object to XML.
        /// This member overrides the method from the class <see cref="System.Xml.Serialization.IXmlSerializable"/>.
        /// </summary>
        /// <param name="writer">The <see cref="System.Xml.XmlWriter"/>
        /// to use during serialization.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // Writes only the elements; the key of each one comes from the element itself and is
            // rebuilt through GetKeyForItem on read.
            foreach (var element in this)
                writer.Serialize(element);
        }
    }
}
