/*
 * Base for feature-tree nodes: an integer code plus display text keyed by language, with XML
 * reading and writing that subclasses extend. ReadXml leaves the node's closing tag unread for the
 * list reader to consume. ParseStringDictionary reads one language map. Convert turns the node
 * into a display item.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace EvlaRix.Model
{
    public class NodeBase : IXmlSerializable
    {
        public int Code { get; protected set; }

        public Dictionary<string, string> Text { get; }

        /// <summary>
        /// Subclasses set this in their constructors; ReadXml compares end-tag names against it to
        /// find where the node ends.
        /// </summary>
        public string NodeName { get; protected set; } = "node";

        public NodeBase() => Text = new Dictionary<string, string>();

        public NodeBase(int code, Dictionary<string, string> text)
        {
            Code = code;
            Text = text;
        }

        public virtual XmlSchema GetSchema() => null;

        public virtual void ReadXml(XmlReader reader)
        {
            if (int.TryParse(reader.GetAttribute("code"), out int result))
            {
                Code = result;
            }
            reader.MoveToContent();
            // A self-closing element has no children, so it is consumed whole and Code is the only
            // value read.
            if (reader.IsEmptyElement)
            {
                reader.ReadStartElement();
                return;
            }

            reader.ReadStartElement();
            // Only text children are read; the loop stops on the end tag named NodeName without
            // consuming it.
            while (!(reader.NodeType == XmlNodeType.EndElement && reader.Name.Equals(NodeName)))
            {
                switch (reader.Name)
                {
                    case "text":
                        foreach (KeyValuePair<string, string> itm in ParseStringDictionary(reader))
                        {
                            Text.Add(itm.Key, itm.Value);
                        }
                        break;
                }
            }
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("code", Code.ToString());
            writer.WriteStartElement("text");
            foreach (KeyValuePair<string, string> itm in Text)
            {
                writer.WriteStartElement(itm.Key);
                writer.WriteString(itm.Value);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes only the code attribute; PackageHierarchy uses this so the hierarchy stores
        /// structure and codes without text.
        /// </summary>
        public virtual void WriteXmlShort(XmlWriter writer) => writer.WriteAttributeString("code", Code.ToString());

        /// <summary>
        /// Reads one language map. It consumes the wrapper's start tag, skips non-element nodes
        /// such as whitespace, and for each child uses the element name as key and its text as
        /// value, then consumes the wrapper's end tag. A repeated key overwrites the earlier one.
        /// Example: &lt;text&gt;&lt;en&gt;Print&lt;/en&gt;&lt;de&gt;Drucken&lt;/de&gt;&lt;/text&gt;
        /// gives {en: Print, de: Drucken}.
        /// </summary>
        protected static Dictionary<string, string> ParseStringDictionary(XmlReader reader)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            reader.ReadStartElement();
            while (XmlNodeType.EndElement != reader.NodeType)
            {
                while (XmlNodeType.Element != reader.NodeType)
                {
                    if (XmlNodeType.EndElement == reader.NodeType)
                    {
                        reader.ReadEndElement();
                        return data;
                    }

                    reader.Read();
                }

                string key = reader.Name;
                // ReadElementString consumes the whole child element and returns its text; it
                // throws if the child contains elements.
                string value = reader.ReadElementString();

                if (!string.IsNullOrEmpty(key))
                {
                    data[key] = value;
                }
            }

            if (XmlNodeType.EndElement == reader.NodeType)
            {
                reader.ReadEndElement();
            }
            return data;
        }

        public virtual DisplayFeatureTreeItem Convert(string twoLetterIsoLanguageName)
        {
            // Looks up the requested language, then "en"; with neither, the text passed on is
            // null, along with an empty third argument.
            if (!Text.TryGetValue(twoLetterIsoLanguageName, out string value))
            {
                Text.TryGetValue("en", out value);
            }
            return new DisplayFeatureTreeItem(Code, value, string.Empty);
        }
    }
}
