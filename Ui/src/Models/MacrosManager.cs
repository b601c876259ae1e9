/*
 * Reads a "macros" root element into two lists, sorting each Section by its Type attribute.
 * "TableModel" sections become MacroModel entries and "ProcessingModel" sections become
 * BgndOperationModel entries, and other types are skipped. Writing emits only one item:
 * ModifiedMacro if it is set, otherwise ModifiedBrain.
 */
namespace Ui.Models
{
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using Common.ExtensionMethods;
    using GalaSoft.MvvmLight;
    using Shared.Core;

    [XmlRoot("macros")]
    public partial class MacrosManager: ObservableObject, IXmlSerializable
    {
        /// <summary>
        /// The lists start empty; ReadXml adds the macros and background operations it reads.
        /// </summary>
        private List<MacroModel> _macrosList = new List<MacroModel>();
        /// <summary>
        /// Set by callers to choose what WriteXml emits; it takes precedence over ModifiedBrain.
        /// </summary>
        private MacroModel _modifiedMacro = default!;

        private List<BgndOperationModel> _brainsList = new List<BgndOperationModel>();

        /// <summary>
        /// Element of one macro or background operation definition, attribute of its class type
        /// and attribute of its name.
        /// </summary>
        private const string _section = "Section";
        private const string _classType = "Type";
        private const string _nameAttribute = "Name";
        /// <summary>
        /// Written only when ModifiedMacro is null.
        /// </summary>
        private BgndOperationModel _modifiedBrain = default!;

        /// <summary>
        /// Replacing a list through the setter changes which list ReadXml appends to.
        /// </summary>
        public List<MacroModel> MacrosList
        {
            get => _macrosList;
            set => _macrosList = value;
        }

        public MacroModel ModifiedMacro
        {
            get => _modifiedMacro;
            set => _modifiedMacro = value;
        }

        public List<BgndOperationModel> BrainsList
        {
            get => _brainsList;
            set => _brainsList = value;
        }

        public BgndOperationModel ModifiedBrain
        {
            get => _modifiedBrain;
            set => _modifiedBrain = value;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Appends without clearing, so reading twice into one instance duplicates entries. If an
        /// exception occurs partway, the sections already read stay in the lists and the rest are
        /// dropped.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            var rootElement = XElement.Load(reader);
            try
            {
                foreach (var element in rootElement.Elements(_section))
                {
                    var classType = element.AttributeValueOrEmpty(_classType);
                    // string.Equals is case-sensitive and ordinal, so "tablemodel" does not match.
                    // A missing attribute matches neither type.
                    if (classType.Equals("TableModel"))
                    {
                        var model = new MacroModel(element.AttributeValueOrEmpty(_nameAttribute));
                        // Each model reads only its own section, through that element's reader.
                        model.ReadXml(element.CreateReader());
                        MacrosList.Add(model);
                        // Skips the ProcessingModel check for this section.
                        continue;
                    }

                    if (classType.Equals("ProcessingModel"))
                    {
                        var brainsModel = new BgndOperationModel(
                            element.AttributeValueOrEmpty(_nameAttribute));
                        brainsModel.ReadXml(element.CreateReader());
                        BrainsList.Add(brainsModel);
                    }
                }
            }
            catch (System.Exception exception)
            {
                Logger.Log(exception, Logger.Level.Error, "");
            }
        }

        /// <summary>
        /// Writes only the chosen item's content under the root. If neither item is set, the root
        /// is empty.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            if (ModifiedMacro != null)
            {
                ModifiedMacro.WriteXml(writer);
            }
            else if (ModifiedBrain != null)
            {
                ModifiedBrain.WriteXml(writer);
            }
        }
    }
}
