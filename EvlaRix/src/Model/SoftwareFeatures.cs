/*
 * Root XML document for the feature catalogue: a fallback culture plus four sections, which are
 * flat features, flat categories, the visual hierarchy and the package hierarchy. WriteXml writes
 * each section's wrapper element and lets the section write its content. ReadXml walks the stream
 * and hands the reader to a section when it reaches that section's element. Each section reader
 * leaves the section's closing tag on the reader, and the loop here consumes it before moving on.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace EvlaRix.Model
{
    [XmlRoot(ElementName = ElementName)]
    public class SoftwareFeatures : IXmlSerializable
    {
        public const string ElementName = "renbetecFeatures";

        /// <summary>
        /// English until a fallbackCulture element is read.
        /// </summary>
        private CultureInfo _fallbackCulture = new CultureInfo("en");
        private FeatureLinear _featureLinear;
        private CategoryLinear _categoryLinear;
        private VisualHierarchy _visualHierarchy;
        private PackageHierarchy _packageHierarchy;
        public CultureInfo FallbackCulture => _fallbackCulture;

        public FeatureLinear FeatureLinear => _featureLinear;

        public CategoryLinear CategoryLinear => _categoryLinear;

        public VisualHierarchy VisualHierarchy => _visualHierarchy;

        public PackageHierarchy PackageHierarchy => _packageHierarchy;

        #region Constructors

        /// <summary>
        /// Uses the given sections as they are; ReadXml then fills these same instances.
        /// </summary>
        public SoftwareFeatures(FeatureLinear featureLinear, CategoryLinear categoryLinear, VisualHierarchy visualHierarchy, PackageHierarchy packageHierarchy)
        {
            _featureLinear = featureLinear;
            _categoryLinear = categoryLinear;
            _visualHierarchy = visualHierarchy;
            _packageHierarchy = packageHierarchy;
        }

        public SoftwareFeatures()
        {
            _featureLinear = new FeatureLinear();
            _categoryLinear = new CategoryLinear();
            _visualHierarchy = new VisualHierarchy();
            _packageHierarchy = new PackageHierarchy();
        }
        #endregion

        #region Xml Serializer

        public XmlSchema GetSchema() => null;

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader"><c>XmlReader</c> stream from which the object is deserialized.</param>
        public void ReadXml(XmlReader reader)
        {
            // Runs to the end of the stream instead of stopping at the root's end tag, so the root
            // start and end tags go through the default branch or the end-tag check below.
            while (!reader.EOF)
            {
                switch (reader.Name)
                {
                    case "fallbackCulture":
                        var cultureString = reader.ReadElementString();
                        // Picks the first culture, among all cultures, whose two-letter name
                        // equals the element text exactly; text that matches none, e.g. "xx",
                        // falls back to English.
                        var culture = CultureInfo.GetCultures(CultureTypes.AllCultures).FirstOrDefault(c => c.TwoLetterISOLanguageName.Equals(cultureString));
                        _fallbackCulture = culture ?? new CultureInfo("en");
                        break;
                    case "featureLinear":
                        // The linear readers add to their existing dictionaries, so reading twice
                        // into one instance throws on the repeated codes.
                        _featureLinear.ReadXml(reader);
                        break;
                    case "categoryLinear":
                        _categoryLinear.ReadXml(reader);
                        break;
                    case "visualHierarchy":
                        _visualHierarchy.ReadXml(reader);
                        break;
                    case "packageHierarchy":
                        _packageHierarchy.ReadXml(reader);
                        break;
                    default:
                        // Unrecognised nodes, including the root start tag and whitespace, are
                        // stepped over one node at a time.
                        if (!reader.EOF)
                        {
                            reader.Read();
                        }
                        break;
                }
                // Consumes the closing tag a section reader stops on, e.g. </featureLinear> after
                // its last feature.
                if (XmlNodeType.EndElement == reader.NodeType)
                {
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer"><c>XmlWriter</c> stream to which the object is serialized.</param>
        public void WriteXml(XmlWriter writer)
        {
            // Only the two-letter name is written, e.g. "en" for en-GB, and ReadXml matches only
            // on that name.
            writer.WriteElementString("fallbackCulture", _fallbackCulture.TwoLetterISOLanguageName);

            // The section order is fixed here, while ReadXml accepts the sections in any order
            // because it dispatches by element name.
            writer.WriteStartElement(FeatureLinear.NodeNameStatic);
            FeatureLinear?.WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(CategoryLinear.NodeNameStatic);
            CategoryLinear?.WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement("visualHierarchy");
            VisualHierarchy?.WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(PackageHierarchy.NodeNameStatic);
            PackageHierarchy?.WriteXml(writer);
            writer.WriteEndElement();
        }
        #endregion
    }
}
