using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Common.ExtensionMethods;

namespace Ui.IO.Models
{
	/// <summary>
	///     Represents the configuration of the peripherals, keyed by peripheral type name.
	/// </summary>
	[SuppressMessage("ReSharper", "RedundantNameQualifier")]
    [XmlRoot("periphs")]
    public class Periphs : IXmlSerializable
    {
        // ==================================================
        // FIELDS

        #region

        private readonly Dictionary<string, Periph> _periphDictionary;

        #endregion

        // ==================================================
        // PROPERTIES

        #region

        /// <summary>
        ///     Gets the map with the configuration data for each peripheral.
        /// </summary>
        public Dictionary<string, Periph> PeriphDictionary
        {
            get { return _periphDictionary; }
        }

        /// <summary>
        ///     Indexer for the <see cref="PeriphDictionary" />
        /// </summary>
        /// <param name="index">The key to index in <see cref="PeriphDictionary" />.</param>
        /// <returns>The peripheral configuration on the requested index.</returns>
        public Periph this[string index]
        {
            // Throws KeyNotFoundException for an unknown type name; use
            // PeriphDictionary.TryGetValue when the peripheral may be absent.
            get { return PeriphDictionary[index]; }
        }
        #endregion

        // ==================================================
        // METHODS

        #region

        /// <summary>
        ///     Initializes a new instance of the <see cref="Periphs" /> class.
        /// </summary>
        public Periphs()
        {
            _periphDictionary = new Dictionary<string, Periph>();
        }

        /// <summary>
        ///     This method is reserved and should not be used. When implementing the <see cref="T:System.Xml.Serialization.IXmlSerializable" />
        ///     interface, you should return <see langword="null" /> (<see langword="Nothing" /> in Visual Basic) from this method, and instead, if
        ///     specifying a custom schema is required, apply the
        ///     <see cref="T:System.Xml.Serialization.XmlSchemaProviderAttribute" /> to the class.
        /// </summary>
        /// <returns>
        ///     An <see cref="T:System.Xml.Schema.XmlSchema" /> that describes the XML representation of the object that is produced
        ///     by the
        ///     <see
        ///         cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)" />
        ///     method and consumed by the
        ///     <see
        ///         cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)" />
        ///     method.
        /// </returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        ///     Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">The <see cref="T:System.Xml.XmlReader" /> stream from which the object is deserialized.</param>
        public void ReadXml(XmlReader reader)
        {
            XElement x = XElement.Load(reader);
            string key = null;
            Periph periph = null;
            // Descendants matches periph elements at any depth, but only by the exact name with no
            // namespace, unlike the case-insensitive lookup in PeriphConfig.
            foreach (XElement periphXML in x.Descendants((XName)periph_ConfigConstants.PERIPH))
            {
                // Elements without a type name attribute, or with an empty one, are skipped rather
                // than rejected.
                key = periphXML.AttributeValueOrEmpty(periph_ConfigConstants.PERIPH_TYPE_NAME_ATTRIBUTE);

                if (String.IsNullOrEmpty(key))
                {
                    continue;
                }

                periph = new Periph(key);

                // The key is passed to the constructor and the element is also given to the new
                // entry to read its own settings.
                periph.ReadXml(periphXML.CreateReader());

                // Add throws ArgumentException if two peripherals share a type name, which stops
                // the load partway with the earlier entries kept.
                PeriphDictionary.Add(key, periph);
            }
        }

        /// <summary>
        ///     Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="T:System.Xml.XmlWriter" /> stream to which the object is serialized.</param>
        public void WriteXml(XmlWriter writer)
        {
            throw new NotSupportedException();
        }

        #endregion

    }
}
