/*
 * Keeps a macro template's name, a description and a hash. The description is looked up in the
 * application's resources under a key built from the name, and it is looked up again whenever the
 * LocalizationManager raises LanguageChanged. Its command passes the template to the
 * MacrosSettingsViewModel. XML reading fills only the hash, and writing emits nothing.
 */
namespace Ui.Models
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using Common.EventArgs;
    using Common.ExtensionMethods;
    using Common.Resources.Languages;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Ioc;
    using Ui.ViewModels;

    public partial class MacroTemplateModel: IXmlSerializable
    {
        /// <summary>
        /// Fixed at construction; it forms the resource key and is returned by Name.
        /// </summary>
        private readonly string _name;
        private string _descripion = default!;
        /// <summary>
        /// Filled only by ReadXml.
        /// </summary>
        private string _hash = default!;
        private string _command = default!;
        private string _parentName = default!;
        private readonly ICommand _macroChangeModelCommand = default!;

        /// <summary>
        /// Resource key of a template's description; {0} is the template name.
        /// </summary>
        private const string _k = "MacroTemplate_{0}_Description";

        /// <summary>
        /// Element of a template that holds its hash.
        /// </summary>
        private const string _g = "Hash";

        public string Name => _name;
        public string Descripion
        {
            get => _descripion;
            private set => _descripion = value;
        }

        public string Hash
        {
            get => _hash;
            private set => _hash = value;
        }
        public string Command
        {
            get => _command;
            set => _command = value;
        }

        public string ParentName
        {
            get => _parentName;
            set => _parentName = value;
        }

        public ICommand ChangeMacroCommand => _macroChangeModelCommand;

        /// <summary>
        /// The name must be stored before UpdateDescription runs, because the resource key is built
        /// from Name. LocalizationManager must already be registered in SimpleIoc.
        /// </summary>
        public MacroTemplateModel(string name)
        {
            _name = name;
            UpdateDescription(this);
            _macroChangeModelCommand = new RelayCommand(ChangeModelAction);
            SimpleIoc.Default.GetInstance<LocalizationManager>().LanguageChanged += UpdateDescription;
        }

        /// <summary>
        /// Resolves the view model when the command runs, not when the template is built.
        /// </summary>
        private void ChangeModelAction()
        {
            SimpleIoc.Default.GetInstance<MacrosSettingsViewModel>().ChangeMacro(this);
        }

        private void UpdateDescription(object sender, EventArgs<System.Globalization.CultureInfo> e) => UpdateDescription(this);
        /// <summary>
        /// For the name "Sum" the key is "MacroTemplate_Sum_Description". TryFindResource returns
        /// null for a missing key, so the description becomes null.
        /// </summary>
        private static void UpdateDescription(object a) => ((MacroTemplateModel)a).Descripion = (string)Application.Current.TryFindResource(string.Format(_k, ((MacroTemplateModel)a).Name));
        /// <summary>
        /// Writes no content, so serializing a template produces an empty element.
        /// </summary>
        public void WriteXml(XmlWriter writer) { }
        public XmlSchema GetSchema() => null;
        /// <summary>
        /// XElement.Load is outside the try, so malformed XML throws to the caller. A failure
        /// inside the try is logged and leaves Hash unchanged.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            var rootElement = XElement.Load(reader);
            try
            {
                Hash = rootElement.ElementValueOrEmpty(_g);
            }
            catch (System.Exception exception)
            {
                Shared.Core.Logger.Log(exception, Shared.Core.Logger.Level.Error, "");
            }
        }
    }
}
