/*
 * Holds the package tree: each top-level entry is a feature node whose children are nested feature
 * nodes, built from nested feature elements. Reading loads the element into an XElement tree and
 * maps it recursively. Writing emits the same nesting with only each node's code attribute, so
 * nodes read back carry just their code and empty text.
 */
using Common.ExtensionMethods;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace EvlaRix.Model
{
    [XmlRoot(ElementName = NodeNameStatic)]
    public class PackageHierarchy : IXmlSerializable
    {
        public const string NodeNameStatic = "packageHierarchy";

        private List<TreeModel<FeatureNode>> _packages;

        public List<TreeModel<FeatureNode>> Packages => _packages;

        public PackageHierarchy() => _packages = new List<TreeModel<FeatureNode>>();

        public PackageHierarchy(List<TreeModel<FeatureNode>> packages) => _packages = packages;

        public XmlSchema GetSchema() => null;

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader"><c>XmlReader</c> stream from which the object is deserialized.</param>
        public void ReadXml(XmlReader reader)
        {
            // Loads the whole element into memory, and replaces any existing packages instead of
            // adding to them.
            XElement root = XElement.Load(reader.ReadSubtree());
            _packages = LoadUnits(root.Elements());
        }

        /// <summary>
        /// Loads a set of child nodes.
        /// </summary>
        /// <param name="units">Child XML nodes.</param>
        /// <returns>A collection of nodes in a package hierarchy.</returns>
        private static List<TreeModel<FeatureNode>> LoadUnits(IEnumerable<XElement> units) => units.Select(NodeTypeSelector).ToList();

        private static TreeModel<FeatureNode> NodeTypeSelector(XElement x)
        {
            switch (x.Name.LocalName)
            {
                case FeatureNode.NodeNameStatic:
                    // Enum.TryParse accepts the numeric code written by WriteXmlShort, so
                    // code="12" gives (LicenseCode)12; on failure the code is the enum default.
                    System.Enum.TryParse(x.AttributeValueOrEmpty("code"), out LicenseCode result);
                    return new TreeModel<FeatureNode>(new FeatureNode(result))
                    {
                        Children = LoadUnits(x.Elements())
                    };
                // Any element other than feature becomes a null entry in the resulting list.
                default:
                    return null;
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            foreach (TreeModel<FeatureNode> package in Packages)
            {
                // Content.NodeName resolves to FeatureNode's "feature", the element name
                // NodeTypeSelector expects when reading.
                writer.WriteStartElement(package.Content.NodeName);
                package.Content.WriteXmlShort(writer);
                WriteTree(package.Children, writer);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes each node as a feature element that contains its descendants, recursing through
        /// WriteNode.
        /// </summary>
        private void WriteTree(IEnumerable<TreeModel<FeatureNode>> features, XmlWriter writer)
        {
            foreach (TreeModel<FeatureNode> feature in features)
            {
                writer.WriteStartElement(feature.Content.NodeName);
                WriteNode(feature, writer);
                writer.WriteEndElement();
            }
        }

        private void WriteNode(TreeModel<FeatureNode> node, XmlWriter writer)
        {
            node.Content.WriteXmlShort(writer);

            if (!node.Children.Any())
            {
                return;
            }
            WriteTree(node.Children, writer);
        }
    }
}
