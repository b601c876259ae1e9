/*
 * Binds a block of integer settings in the preferences section to XML elements, giving each
 * numbered output an enabled flag, a pin, a port and an inverted flag. Property numbers and
 * element numbers differ by an offset that changes partway through, so the ElementName in each
 * attribute, not the property name, decides which element XmlSerializer reads and writes. Renaming
 * a property leaves the XML untouched, while editing an ElementName moves the value to a different
 * element.
 */
using System.Xml.Serialization;

namespace Ui.Models
{
    public partial class Mach3XMLConfiguration
    {
        public partial class PreferencesAttribute
        {
            /// <summary>
            /// Output3 is stored under element 9, an offset of six that holds for Output3 through
            /// Output6 (3 to 9, 4 to 10, 5 to 11, 6 to 12). An element missing from the XML leaves
            /// the int at 0, and text that does not parse as an integer makes deserialization
            /// throw.
            /// </summary>
            [XmlElement(ElementName = "Output9Active")] public int Output3Enabled { get; set; }

            [XmlElement(ElementName = "Output9Pin")] public int Output3Pin { get; set; }

            /// <summary>
            /// Port and pin are kept as raw integers with no range check here, so any integer found
            /// in the XML is accepted as it stands.
            /// </summary>
            [XmlElement(ElementName = "Output9Port")]
            public int Output3Port { get; set; }

            /// <summary>
            /// The Neg element backs the inverted flag as an int rather than a bool, so numeric
            /// values such as 0 and 1 are read and written back unchanged.
            /// </summary>
            [XmlElement(ElementName = "Output9Neg")]
            public int Output3Inverted { get; set; }

            [XmlElement(ElementName = "Output10Active")]
            public int Output4Enabled { get; set; }

            [XmlElement(ElementName = "Output10Pin")] public int Output4Pin { get; set; }

            [XmlElement(ElementName = "Output10Port")]
            public int Output4Port { get; set; }

            [XmlElement(ElementName = "Output10Neg")]
            public int Output4Inverted { get; set; }

            [XmlElement(ElementName = "Output11Active")]
            public int Output5Enabled { get; set; }

            [XmlElement(ElementName = "Output11Pin")] public int Output5Pin { get; set; }

            [XmlElement(ElementName = "Output11Port")]
            public int Output5Port { get; set; }

            [XmlElement(ElementName = "Output11Neg")]
            public int Output5Inverted { get; set; }

            [XmlElement(ElementName = "Output12Active")]
            public int Output6Enabled { get; set; }

            [XmlElement(ElementName = "Output12Pin")] public int Output6Pin { get; set; }

            [XmlElement(ElementName = "Output12Port")]
            public int Output6Port { get; set; }

            [XmlElement(ElementName = "Output12Neg")]
            public int Output6Inverted { get; set; }

            /// <summary>
            /// From Output7 the offset becomes nine: Output7 maps to element 16, Output8 to 17, and
            /// so on, so no property in this file binds elements 13 to 15.
            /// </summary>
            [XmlElement(ElementName = "Output16Active")]
            public int Output7Enabled { get; set; }

            [XmlElement(ElementName = "Output16Pin")] public int Output7Pin { get; set; }

            [XmlElement(ElementName = "Output16Port")]
            public int Output7Port { get; set; }

            [XmlElement(ElementName = "Output16Neg")]
            public int Output7Inverted { get; set; }

            [XmlElement(ElementName = "Output17Active")]
            public int Output8Enabled { get; set; }

            [XmlElement(ElementName = "Output17Pin")] public int Output8Pin { get; set; }

            [XmlElement(ElementName = "Output17Port")]
            public int Output8Port { get; set; }

            [XmlElement(ElementName = "Output17Neg")]
            public int Output8Inverted { get; set; }

            [XmlElement(ElementName = "Output18Active")]
            public int Output9Enabled { get; set; }

            [XmlElement(ElementName = "Output18Pin")] public int Output9Pin { get; set; }

            [XmlElement(ElementName = "Output18Port")]
            public int Output9Port { get; set; }

            [XmlElement(ElementName = "Output18Neg")]
            public int Output9Inverted { get; set; }

            [XmlElement(ElementName = "Output19Active")]
            public int Output10Enabled { get; set; }

            [XmlElement(ElementName = "Output19Pin")] public int Output10Pin { get; set; }

            [XmlElement(ElementName = "Output19Port")]
            public int Output10Port { get; set; }

            [XmlElement(ElementName = "Output19Neg")]
            public int Output10Inverted { get; set; }

            [XmlElement(ElementName = "Output20Active")]
            public int Output11Enabled { get; set; }

            [XmlElement(ElementName = "Output20Pin")] public int Output11Pin { get; set; }

            [XmlElement(ElementName = "Output20Port")]
            public int Output11Port { get; set; }

            [XmlElement(ElementName = "Output20Neg")]
            public int Output11Inverted { get; set; }

            [XmlElement(ElementName = "Output21Active")]
            public int Output12Enabled { get; set; }

            [XmlElement(ElementName = "Output21Pin")] public int Output12Pin { get; set; }

            [XmlElement(ElementName = "Output21Port")]
            public int Output12Port { get; set; }

            [XmlElement(ElementName = "Output21Neg")]
            public int Output12Inverted { get; set; }

            /// <summary>
            /// Last output bound in this block: Output13 reads element 22, which is 13 plus the
            /// offset of nine.
            /// </summary>
            [XmlElement(ElementName = "Output22Active")]
            public int Output13Enabled { get; set; }

            [XmlElement(ElementName = "Output22Pin")] public int Output13Pin { get; set; }

            [XmlElement(ElementName = "Output22Port")]
            public int Output13Port { get; set; }
        }
    }
}
