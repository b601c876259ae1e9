using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Common.Configurations
{
    /// <summary>
    /// Reads and writes objects as XML with the <see cref="XmlSerializer"/>.
    /// </summary>
    /// <typeparam name="T">The type of the objects.</typeparam>
    public static class SerializationOperations<T>
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(T));

        /// <summary>
        /// Reads an object from an XML string.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <returns>The object, or the default value when the XML cannot be read.</returns>
        public static T DeserializeFromXMLString(string xml)
        {
            if (string.IsNullOrWhiteSpace(xml))
            {
                return default(T);
            }

            using (var reader = new StringReader(xml))
            {
                return Deserialize(reader);
            }
        }

        /// <summary>
        /// Reads an object from an XML element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>The object, or the default value when the element cannot be read.</returns>
        public static T DeserializeFromXElement(XElement element)
        {
            if (element == null)
            {
                return default(T);
            }

            using (var reader = element.CreateReader())
            {
                return Deserialize(reader);
            }
        }

        /// <summary>
        /// Writes an object as an XML string with a UTF-8 declaration.
        /// </summary>
        /// <param name="value">The object.</param>
        /// <param name="indent">Whether to indent the elements.</param>
        /// <returns>The XML.</returns>
        public static string SerializeToXMLString(T value, bool indent = true)
        {
            using (var stringWriter = new Utf8StringWriter())
            {
                using (var writer = XmlWriter.Create(stringWriter, new XmlWriterSettings { Indent = indent }))
                {
                    Serializer.Serialize(writer, value, EmptyNamespaces());
                }

                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Serializes a value into an XML element.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The element.</returns>
        public static XElement SerializeToXElement(T value)
        {
            var document = new XDocument();
            using (var writer = document.CreateWriter())
            {
                Serializer.Serialize(writer, value, EmptyNamespaces());
            }

            return document.Root;
        }

        /// <summary>
        /// Writes an object to an XML file.
        /// </summary>
        /// <param name="value">The object.</param>
        /// <param name="path">The file path.</param>
        /// <returns>False when the file cannot be written.</returns>
        public static bool SerializeToFile(T value, string path)
        {
            try
            {
                File.WriteAllText(path, SerializeToXMLString(value));
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is InvalidOperationException || e is ArgumentException || e is NotSupportedException)
            {
                return false;
            }
        }

        private static T Deserialize(TextReader reader)
        {
            using (var xmlReader = XmlReader.Create(reader))
            {
                return Deserialize(xmlReader);
            }
        }

        private static T Deserialize(XmlReader reader)
        {
            try
            {
                return (T)Serializer.Deserialize(reader);
            }
            catch (InvalidOperationException)
            {
                return default(T);
            }
            catch (XmlException)
            {
                return default(T);
            }
        }

        private static XmlSerializerNamespaces EmptyNamespaces()
        {
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);
            return namespaces;
        }
    }
}
