/*
 * A feature-tree node whose integer code is viewed as a CategoryCode; it reads and writes through
 * NodeBase and marks its display item as a category.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EvlaRix.Model
{
    [XmlRoot(ElementName = NodeNameStatic)]
    public class CategoryNode : NodeBase
    {
        public const string NodeNameStatic = "category";

        /// <summary>
        /// Hides the base integer code with a typed view of the same stored value.
        /// </summary>
        public new CategoryCode Code => (CategoryCode)base.Code;

        public CategoryNode() => base.NodeName = NodeNameStatic;

        public CategoryNode(CategoryCode code) : base((int)code, new Dictionary<string, string>())
        {
        }

        public CategoryNode(CategoryCode code, Dictionary<string, string> text) : base((int)code, text)
        {
            base.NodeName = NodeNameStatic;
        }

        public new string NodeName { get; } = NodeNameStatic;

        /// <summary>
        /// The base conversion already picks the localised text with an English fallback; this adds
        /// only the category flag.
        /// </summary>
        public override DisplayFeatureTreeItem Convert(string twoLetterIsoLanguageName)
        {
            DisplayFeatureTreeItem convert = base.Convert(twoLetterIsoLanguageName);
            convert.IsCategory = true;
            return convert;
        }
    }
}
