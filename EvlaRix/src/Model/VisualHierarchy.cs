/*
 * Holds the feature trees shown in the licence UI and reads and writes them as XML through
 * IXmlSerializable. Reading turns each feature or category element into a TreeModel node and
 * recurses into its child elements. Writing walks each tree depth first, emitting each node's
 * element name and its short attributes. ReadXml appends to the existing list, so reading twice
 * into one instance adds the trees twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Common.ExtensionMethods;

namespace EvlaRix.Model
{
    [XmlRoot(ElementName = "visualHierarchy")]
    public class VisualHierarchy : IXmlSerializable
    {
        public const string NodeNameStatic = "visualHierarchy";
        private readonly List<TreeModel<NodeBase>> _featureTrees;

        public VisualHierarchy(List<TreeModel<NodeBase>> featureTrees)
        {
            _featureTrees = featureTrees;
        }

        public VisualHierarchy()
        {
            _featureTrees = new List<TreeModel<NodeBase>>();
        }

        public List<TreeModel<NodeBase>> FeatureTrees
        {
            get { return _featureTrees; }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // ReadSubtree limits loading to the current element, and its direct child elements
            // become the root trees.
            foreach (var feature in LoadUnits(System.Xml.Linq.XElement.Load(reader.ReadSubtree()).Elements()))
            {
                _featureTrees.Add(feature);
            }
        }

        private static IEnumerable<TreeModel<NodeBase>> LoadUnits(IEnumerable<System.Xml.Linq.XElement> units)
        {
            return units.Select(NodeTypeSelector).ToList();
        }

        private static TreeModel<NodeBase> NodeTypeSelector(System.Xml.Linq.XElement x)
        {
            switch (x.Name.LocalName)
            {
                case "feature":
                    LicenseCode code;
                    // The TryParse result is ignored, so a missing or unknown name leaves code at
                    // 0 (LicFeatureUnused); numeric strings are accepted as numbers.
                    Enum.TryParse(x.AttributeValueOrEmpty("code"), out code);
                    return new TreeModel<NodeBase>(new FeatureNode(code))
                    {
                        Children = LoadUnits(x.Elements())
                    };
                case "category":
                    CategoryCode categoryCode;
                    Enum.TryParse(x.AttributeValueOrEmpty("code"), out categoryCode);
                    return new TreeModel<NodeBase>(new CategoryNode(categoryCode))
                    {
                        Children = LoadUnits(x.Elements())
                    };
                // Any other element name yields a null entry, which stays in the list next to the
                // real nodes.
                default: return null;
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            foreach (var node in _featureTrees)
            {
                // A root writes its own element and attributes, then its children through
                // WriteTree, and WriteNode repeats this for each lower level.
                writer.WriteStartElement(node.Content.NodeName);
                node.Content.WriteXmlShort(writer);
                WriteTree(node.Children, writer);
                writer.WriteEndElement();
            }
        }

        private void WriteTree(IEnumerable<TreeModel<NodeBase>> features, XmlWriter writer)
        {
            foreach (var featureNode in features)
            {
                writer.WriteStartElement(featureNode.Content.NodeName);

                WriteNode(featureNode, writer);

                writer.WriteEndElement();
            }
        }

        private void WriteNode(TreeModel<NodeBase> node, XmlWriter writer)
        {
            node.Content.WriteXmlShort(writer);
            // A leaf gets no child elements; WriteTree would emit none for it anyway.
            if (!node.Children.Any())
            {
                return;
            }
            WriteTree(node.Children, writer);
        }
    }
}
