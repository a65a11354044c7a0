using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Xml
{
    /// <summary>
    /// Extension methods for writing and reading typed element content and serialized objects
    /// with <see cref="XmlWriter"/> and <see cref="XmlReader"/>, as done in implementations of
    /// <see cref="IXmlSerializable"/>.
    /// </summary>
    [ComVisible(false)]
    public static class XmlExtension
    {
        /// <summary>
        /// Serializers by type, element name and namespace; creating an <see cref="XmlSerializer"/>
        /// with a root override is expensive, so each one is made once.
        /// </summary>
        [NotNull]
        private static readonly ConcurrentDictionary<Tuple<Type, string, string>, XmlSerializer> Serializers =
            new ConcurrentDictionary<Tuple<Type, string, string>, XmlSerializer>();

        /// <summary>
        /// Deserializes an object of the given type from the element the reader is positioned at,
        /// when it has the given name and namespace. The result may be null.
        /// </summary>
        [CanBeNull]
        public static T Deserialize<T>([NotNull] this XmlReader reader, [NotNull] string localName, [CanBeNull] string ns)
        {
            if (reader == null)
                throw new ArgumentNullException(nameof(reader));
            return (T)GetSerializer(typeof(T), localName, ns).Deserialize(reader);
        }

        /// <summary>
        /// Deserializes an object of the given type from the element the reader is positioned at,
        /// which has the type's default element name.
        /// </summary>
        /// <exception cref="XmlException">The element gives a null object.</exception>
        [NotNull]
        public static T DeserializeNotNull<T>([NotNull] this XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException(nameof(reader));
            reader.MoveToContent();
            string localName = reader.LocalName;
            return NotNull((T)GetSerializer(typeof(T), null, null).Deserialize(reader), localName);
        }

        /// <summary>
        /// Deserializes an object of the given type from the element with the given name and namespace.
        /// </summary>
        /// <exception cref="XmlException">The element gives a null object.</exception>
        [NotNull]
        public static T DeserializeNotNull<T>([NotNull] this XmlReader reader, [NotNull] string localName, [CanBeNull] string ns)
        {
            return NotNull(Deserialize<T>(reader, localName, ns), localName);
        }

        /// <summary>
        /// Reads the content of the element with the given name and namespace as an enumeration value.
        /// </summary>
        public static T ReadElementContentAsEnum<T>([NotNull] this XmlReader reader, [NotNull] string localName, [CanBeNull] string ns)
        {
            if (reader == null)
                throw new ArgumentNullException(nameof(reader));
            return (T)Enum.Parse(typeof(T), reader.ReadElementContentAsString(localName, ns ?? ""));
        }

        /// <summary>
        /// Reads the content of the element with the given name and namespace as a GUID.
        /// </summary>
        public static Guid ReadElementContentAsGuid([NotNull] this XmlReader reader, [NotNull] string localName, [CanBeNull] string ns)
        {
            if (reader == null)
                throw new ArgumentNullException(nameof(reader));
            return XmlConvert.ToGuid(reader.ReadElementContentAsString(localName, ns ?? ""));
        }

        /// <summary>
        /// Serializes the object as an element with the type's default element name.
        /// </summary>
        public static void Serialize<T>([NotNull] this XmlWriter writer, [CanBeNull] T value)
        {
            if (writer == null)
                throw new ArgumentNullException(nameof(writer));
            GetSerializer(typeof(T), null, null).Serialize(writer, value);
        }

        /// <summary>
        /// Serializes the object as an element with the given name and namespace.
        /// </summary>
        public static void Serialize<T>([NotNull] this XmlWriter writer, [NotNull] string localName, [CanBeNull] string ns, [CanBeNull] T value)
        {
            if (writer == null)
                throw new ArgumentNullException(nameof(writer));
            GetSerializer(typeof(T), localName, ns).Serialize(writer, value);
        }

        /// <summary>
        /// Writes an element with the given name and namespace holding a Boolean value.
        /// </summary>
        public static void WriteElementStringAsBoolean([NotNull] this XmlWriter writer, [NotNull] string localName, [CanBeNull] string ns, bool value)
        {
            WriteElement(writer, localName, ns, XmlConvert.ToString(value));
        }

        /// <summary>
        /// Writes an element with the given name and namespace holding a date and time value, in the given serialization mode.
        /// </summary>
        public static void WriteElementStringAsDateTime([NotNull] this XmlWriter writer, [NotNull] string localName, [CanBeNull] string ns,
            DateTime value, XmlDateTimeSerializationMode dateTimeOption)
        {
            WriteElement(writer, localName, ns, XmlConvert.ToString(value, dateTimeOption));
        }

        /// <summary>
        /// Writes an element with the given name and namespace holding the name of an enumeration value.
        /// </summary>
        public static void WriteElementStringAsEnum<T>([NotNull] this XmlWriter writer, [NotNull] string localName, [CanBeNull] string ns, T value)
        {
            WriteElement(writer, localName, ns, Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Writes an element with the given name and namespace holding a single-precision floating point value.
        /// </summary>
        public static void WriteElementStringAsFloat([NotNull] this XmlWriter writer, [NotNull] string localName, [CanBeNull] string ns, float value)
        {
            WriteElement(writer, localName, ns, XmlConvert.ToString(value));
        }

        /// <summary>
        /// Writes an element with the given name and namespace holding a GUID.
        /// </summary>
        public static void WriteElementStringAsGuid([NotNull] this XmlWriter writer, [NotNull] string localName, [CanBeNull] string ns, Guid value)
        {
            WriteElement(writer, localName, ns, XmlConvert.ToString(value));
        }

        /// <summary>
        /// Writes an element with the given name and namespace holding a 32-bit integer.
        /// </summary>
        public static void WriteElementStringAsInt([NotNull] this XmlWriter writer, [NotNull] string localName, [CanBeNull] string ns, int value)
        {
            WriteElement(writer, localName, ns, XmlConvert.ToString(value));
        }

        /// <summary>
        /// Writes an element with the given name and namespace holding a 64-bit integer.
        /// </summary>
        public static void WriteElementStringAsLong([NotNull] this XmlWriter writer, [NotNull] string localName, [CanBeNull] string ns, long value)
        {
            WriteElement(writer, localName, ns, XmlConvert.ToString(value));
        }

        [NotNull]
        private static XmlSerializer GetSerializer([NotNull] Type type, [CanBeNull] string localName, [CanBeNull] string ns)
        {
            return Serializers.GetOrAdd(Tuple.Create(type, localName, ns), key => (key.Item2 == null)
                ? new XmlSerializer(key.Item1)
                : new XmlSerializer(key.Item1, new XmlRootAttribute(key.Item2) { Namespace = key.Item3 }));
        }

        [NotNull]
        private static T NotNull<T>([CanBeNull] T value, [CanBeNull] string localName)
        {
            if (value == null)
                throw new XmlException(string.Format(CultureInfo.CurrentCulture,
                    "The XML element \"{0}\" gives a null object.", localName));
            return value;
        }

        private static void WriteElement([NotNull] XmlWriter writer, [NotNull] string localName, [CanBeNull] string ns, [NotNull] string value)
        {
            if (writer == null)
                throw new ArgumentNullException(nameof(writer));
            writer.WriteElementString(localName, ns, value);
        }
    }
}
