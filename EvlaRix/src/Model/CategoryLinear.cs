/*
 * Keeps categories in a dictionary keyed by category code, and reads or writes them as a flat list
 * of category elements. ReadXml hands each element to CategoryNode.ReadXml and then consumes the
 * closing tag that reader leaves behind. WriteXml emits only the child elements, so the caller
 * writes the enclosing element around them.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace EvlaRix.Model
{
    [XmlRoot(ElementName = NodeNameStatic)]
    public class CategoryLinear : IXmlSerializable
    {
        public const string NodeNameStatic = "categoryLinear";

        public Dictionary<CategoryCode, CategoryNode> Categories { get; }

        public CategoryLinear() => Categories = new Dictionary<CategoryCode, CategoryNode>();

        public XmlSchema GetSchema() => null;

        public void ReadXml(XmlReader reader)
        {
            // Jumps to the first category child; when there is none, nothing is added.
            if (!reader.ReadToDescendant(CategoryNode.NodeNameStatic))
            {
                return;
            }
            // MoveToContent skips whitespace between siblings. The loop stops on the enclosing end
            // tag and leaves it for the caller to consume.
            while (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == CategoryNode.NodeNameStatic)
            {
                CategoryNode categoryNode = new CategoryNode();
                categoryNode.ReadXml(reader);
                // Dictionary.Add throws on a repeated code, so each code may appear only once,
                // counting codes already present from an earlier read into this instance.
                Categories.Add(categoryNode.Code, categoryNode);

                // NodeBase.ReadXml stops on the node's own end tag without reading it; consuming
                // it here moves the reader on to the next sibling.
                if (XmlNodeType.EndElement == reader.NodeType)
                {
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            foreach (KeyValuePair<CategoryCode, CategoryNode> itm in Categories)
            {
                writer.WriteStartElement(CategoryNode.NodeNameStatic);
                itm.Value.WriteXml(writer);
                writer.WriteEndElement();
            }
        }
    }
}
