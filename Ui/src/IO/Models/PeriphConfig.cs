using System;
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
	///     Represents the configuration file for the peripherals.
	/// </summary>
	[SuppressMessage("ReSharper", "RedundantNameQualifier")]
    [XmlRoot("periph_config")]
    public class PeriphConfig : IXmlSerializable
    {
        // ==================================================
        // FIELDS

        #region

        private readonly Periphs _periphDictionary;

        /// <summary>
        /// The collections are created once in the constructor and never replaced; ReadXml fills
        /// them in place.
        /// </summary>
        private readonly MotorPeriphs _motorPeriphs;

        private readonly SpindlePeriphs _spindlePeriphs;

        #endregion

        // ==================================================
        // PROPERTIES

        #region

        /// <summary>
        ///     Gets all peripheral's configuration.
        /// </summary>
        public Periphs Periphs
        {
            get { return _periphDictionary; }
        }

        /// <summary>
        ///     Gets all motor peripheral's configuration.
        /// </summary>
        public MotorPeriphs MotorPeriphs
        {
            get { return _motorPeriphs; }
        }

        /// <summary>
        ///     Gets all spindle peripheral's configuration.
        /// </summary>
        public SpindlePeriphs SpindlePeriphs
        {
            get { return _spindlePeriphs; }
        }

        #endregion

        // ==================================================
        // METHODS

        #region

        /// <summary>
        ///     Initializes a new instance of the <see cref="PeriphConfig" /> class.
        /// </summary>
        public PeriphConfig()
        {
            _periphDictionary = new Periphs();
            _motorPeriphs = new MotorPeriphs();
            _spindlePeriphs = new SpindlePeriphs();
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
            // The whole document is loaded and every descendant is searched, so the periphs and
            // motor config elements are found at any depth; the first match by case-insensitive
            // local name wins and namespaces are ignored.
            XElement[] elements = XDocument.Load(reader).Descendants().ToArray();
            XElement periphsElement = elements.FirstOrDefault(x => x.Name.LocalName.Equals(periph_ConfigConstants.PERIPHS, StringComparison.OrdinalIgnoreCase));
            XElement motorConfigElement = elements.FirstOrDefault(x => x.Name.LocalName.Equals(periph_ConfigConstants.MOTOR_CONFIG, StringComparison.OrdinalIgnoreCase));

            // If either element is absent, FirstOrDefault yields null and the call below
            // dereferences it, so both sections are required in the file.
            PeriphsReadXML(periphsElement);

            // Spindle peripherals are never read here, so SpindlePeriphs stays empty after
            // loading.
            MotorPeriphsReadXML(motorConfigElement);
        }

        /// <summary>
        ///     Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="T:System.Xml.XmlWriter" /> stream to which the object is serialized.</param>
        public void WriteXml(XmlWriter writer)
        {
            // Configuration is read-only; serializing this object with XmlSerializer throws.
            throw new NotSupportedException();
        }

        #endregion

        #region

        /// <summary>
        /// Each section gets its own reader over just that element, so the child reader cannot move
        /// past the section's end.
        /// </summary>
        private void PeriphsReadXML(XElement periphsXML)
        {
            // Reading appends to the existing dictionary, so loading twice into the same instance
            // fails on duplicate keys.
            Periphs.ReadXml(periphsXML.CreateReader());
        }

        private void MotorPeriphsReadXML(XElement motorPeriphsXML)
        {
            MotorPeriphs.ReadXml(motorPeriphsXML.CreateReader());
        }

        /// <summary>
        /// Shown for symmetry with the other sections; ReadXml never calls it.
        /// </summary>
        private void SpindlePeriphsReadXML(XElement spindlePeriphsXML)
        {
            SpindlePeriphs.ReadXml(spindlePeriphsXML.CreateReader());
        }
        #endregion
    }
}
