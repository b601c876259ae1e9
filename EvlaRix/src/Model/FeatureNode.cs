/*
 * Describes one licensable feature: its code, package flag, state, code name, code1C value, and
 * per-language display names and descriptions. ReadXml takes the scalars from attributes and the
 * two language maps from text and descr children. WriteXml produces the same layout with numeric
 * code and state, so a written node reads back with the same values. Convert builds the display
 * item, choosing the requested language with English as the fallback.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace EvlaRix.Model
{
    [XmlRoot(ElementName = NodeNameStatic)]
    public class FeatureNode : NodeBase
    {
        public const string NodeNameStatic = "feature";

        private bool _isPackage;
        private string _codeName;
        private FeatureState _featureState;
        private string _code1C;
        public new string NodeName { get; } = NodeNameStatic;

        public string DisplayName { get; set; }

        public string Descr { get; set; }

        public Dictionary<string, string> Descriptions { get; }

        public bool IsPackage => _isPackage;

        public new LicenseCode Code => (LicenseCode)base.Code;

        public string CodeName => _codeName;

        public FeatureState FeatureState => _featureState;

        public string Code1C => _code1C;

        public FeatureNode()
        {
            base.NodeName = NodeNameStatic;
            Descriptions = new Dictionary<string, string>();
        }

        /// <summary>
        /// Sets only the code and empty maps; PackageHierarchy builds its code-only nodes with
        /// this.
        /// </summary>
        public FeatureNode(LicenseCode code) : base((int)code, new Dictionary<string, string>())
        {
            base.NodeName = NodeNameStatic;
            Descriptions = new Dictionary<string, string>();
        }

        public FeatureNode(LicenseCode code, bool isPackage, FeatureState state, string codeName, string code1C,
                           Dictionary<string, string> displayNames, Dictionary<string, string> descriptions)
                           : base((int)code, displayNames)
        {
            base.NodeName = NodeNameStatic;
            _isPackage = isPackage;
            _featureState = state;
            _codeName = codeName;
            _code1C = code1C;
            Descriptions = descriptions;
        }

        public override XmlSchema GetSchema() => null;

        public override void ReadXml(XmlReader reader)
        {
            // A missing or non-numeric code leaves the current code unchanged.
            if (int.TryParse(reader.GetAttribute("code"), out int code))
            {
                base.Code = code;
            }
            // bool.TryParse accepts True or False in any letter case, which is what WriteXml
            // writes; a missing or invalid value gives false.
            bool.TryParse(reader.GetAttribute("isPackage"), out _isPackage);
            _codeName = reader.GetAttribute("codeName") ?? string.Empty;
            // Accepts the numeric form that WriteXml writes, for example state="2", as well as a
            // member name; on failure the state becomes the enum's default value.
            Enum.TryParse(reader.GetAttribute("state"), out _featureState);
            _code1C = reader.GetAttribute("code1C") ?? string.Empty;

            reader.MoveToContent();

            // An empty element has no text or descr children, so it is consumed whole and both
            // language maps stay as they are.
            if (reader.IsEmptyElement)
            {
                reader.ReadStartElement();
                return;
            }
            reader.ReadStartElement();
            // The loop ends on this node's own end tag, which is left unread for
            // FeatureLinear.ReadXml to consume.
            while (!(reader.NodeType == XmlNodeType.EndElement && reader.Name.Equals(NodeNameStatic)))
            {
                switch (reader.Name)
                {
                    case "text":
                        foreach (KeyValuePair<string, string> itm in ParseStringDictionary(reader))
                        {
                            // Add throws if the language key already exists, for example when
                            // reading into a node that already holds text.
                            Text.Add(itm.Key, itm.Value);
                        }
                        break;
                    case "descr":
                        foreach (KeyValuePair<string, string> itm in ParseStringDictionary(reader))
                        {
                            Descriptions.Add(itm.Key, itm.Value);
                        }
                        break;
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            // "D" writes the numeric value, e.g. code="17", which both the int parse above and
            // Enum.TryParse in PackageHierarchy read back.
            writer.WriteAttributeString("code", Code.ToString("D"));
            writer.WriteAttributeString("isPackage", IsPackage.ToString());
            writer.WriteAttributeString("codeName", CodeName);
            writer.WriteAttributeString("state", FeatureState.ToString("D"));
            writer.WriteAttributeString("code1C", Code1C);
            // Each language becomes a child element named by its key; Text {en: "Export"} gives
            // <text><en>Export</en></text>.
            writer.WriteStartElement("text");
            foreach (KeyValuePair<string, string> itm in Text)
            {
                writer.WriteStartElement(itm.Key);
                writer.WriteString(itm.Value);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("descr");
            foreach (KeyValuePair<string, string> itm in Descriptions)
            {
                writer.WriteStartElement(itm.Key);
                writer.WriteString(itm.Value);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        public override DisplayFeatureTreeItem Convert(string twoLetterIsoLanguageName)
        {
            DisplayFeatureTreeItem convert = base.Convert(twoLetterIsoLanguageName);
            // Asked for "de" when descriptions hold only "en", this uses the English description;
            // if neither exists, Desc is null.
            if (!Descriptions.TryGetValue(twoLetterIsoLanguageName, out string value))
            {
                Descriptions.TryGetValue("en", out value);
            }

            convert.Desc = value;
            convert.IsCategory = false;
            convert.State = _featureState;
            return convert;
        }
    }
}
