/*
 * Flat lookup of feature nodes keyed by license code, read from and written to a list of feature
 * elements. Reading passes each element to FeatureNode.ReadXml and then consumes the end tag that
 * method stops on. Writing emits only the child elements and leaves the wrapper element to the
 * caller, which is how SoftwareFeatures uses it.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace EvlaRix.Model
{
    [XmlRoot(ElementName = NodeNameStatic)]
    public class FeatureLinear : IXmlSerializable
    {
        public const string NodeNameStatic = "featureLinear";

        private Dictionary<LicenseCode, FeatureNode> _features;

        public Dictionary<LicenseCode, FeatureNode> Features => _features;

        public FeatureLinear() => _features = new Dictionary<LicenseCode, FeatureNode>();

        public XmlSchema GetSchema() => null;

        public void ReadXml(XmlReader reader)
        {
            // Moves to the first feature child; with none, the dictionary is left as it was.
            if (!reader.ReadToDescendant(FeatureNode.NodeNameStatic))
            {
                return;
            }
            // Whitespace between features is skipped. The loop ends on the wrapper's end tag,
            // which the caller consumes.
            while (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == FeatureNode.NodeNameStatic)
            {
                FeatureNode featureNode = new FeatureNode();
                featureNode.ReadXml(reader);
                // Add throws ArgumentException when a code repeats, including a code kept from an
                // earlier read.
                _features.Add(featureNode.Code, featureNode);

                // Consumes the feature's closing tag, which FeatureNode.ReadXml leaves unread.
                if (XmlNodeType.EndElement == reader.NodeType)
                {
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            foreach (KeyValuePair<LicenseCode, FeatureNode> itm in _features)
            {
                writer.WriteStartElement(FeatureNode.NodeNameStatic);
                itm.Value.WriteXml(writer);
                writer.WriteEndElement();
            }
        }
    }
}
