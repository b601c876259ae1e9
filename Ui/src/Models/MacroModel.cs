/*
 * Represents one macro as a bindable item: a name fixed at construction, flags, text content, and
 * commands a view binds to. The commands pass work to the registered MacrosSettingsViewModel, or
 * for selection they check licence features through PmControls and open the macro's text file in
 * the configured external editor. Import builds a new macro from a text file the user picks.
 * Custom XML serialization reads flags, templates and content, and writes a shorter form whose
 * shape depends on Command. Equality compares the name without regard to case, plus the custom and
 * modified flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Common.Collections;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Win32;
using EvlaRix.Model;
using Shared.Core;
using Shared.Models;
using Ui.Core;
using Ui.Helpers;
using Ui.ViewModels;

namespace Ui.Models
{
    public partial class MacroModel : ObservableObject, IEquatable<MacroModel>, IXmlSerializable
    {
        private string _description;
        private string _content;
        private string _command;
        private readonly string _name;
        private bool _isCustom;
        private bool _isModified;
        private bool _hasTemplates;
        private bool _isEditable;
        /// <summary>
        /// Template list read from XML when HasTemplates is set. It starts empty in the constructor
        /// so ReadXml can add to it directly.
        /// </summary>
        private List<MacroTemplateModel> _macroTemlates;
        private readonly ICommand _editCommand;
        private readonly ICommand _resetToDefaultCommand;
        private readonly ICommand _deleteCommand;
        private readonly ICommand _selectMacroCommand;

        /// <summary>
        /// Each command is created once and bound to this instance's private method, so every
        /// binding to the same macro runs the same delegate.
        /// </summary>
        public MacroModel(string name)
        {
            _name = name;
            _macroTemlates = new List<MacroTemplateModel>();
            _editCommand = new RelayCommand(Edit);
            _resetToDefaultCommand = new RelayCommand(ResetToDefault);
            _deleteCommand = new RelayCommand(Delete);
            _selectMacroCommand = new RelayCommand(SelectMacro);
        }

        public string Name
        {
            get { return _name; }
        }

        public bool IsCustom
        {
            get { return _isCustom; }
            private set { _isCustom = value; }
        }

        public bool IsModified
        {
            get { return _isModified; }
            private set { _isModified = value; }
        }

        public string Description
        {
            get { return _description; }
            // MvvmLight's Set raises PropertyChanged only when the value actually changes. Content
            // and Command below write their fields directly, so bound views are not told when
            // those change.
            set { Set(() => Description, ref _description, value); }
        }

        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }
        
        public string Command
        {
            get { return _command; }
            set
            {
                _command = value;
            }
        }

        public bool HasTemplates
        {
            get { return _hasTemplates; }
            private set { _hasTemplates = value; }
        }

        public bool IsEditable
        {
            get { return _isEditable; }
            private set { _isEditable = value; }
        }

        public List<MacroTemplateModel> MacroTemlateList
        {
            get { return _macroTemlates; }
            // Replacing the whole list notifies bindings, but adding items to it does not, because
            // List<T> raises no change events.
            set { Set(() => MacroTemlateList, ref _macroTemlates, value); }
        }

        public ICommand EditCommand
        {
            get { return _editCommand; }
        }

        public ICommand ResetToDefaultCommand
        {
            get { return _resetToDefaultCommand; }
        }

        public ICommand DeleteCommand
        {
            get { return _deleteCommand; }
        }

        public ICommand SelectMacroCommand
        {
            get { return _selectMacroCommand; }
        }

        private void Edit()
        {
            // Makes this macro the current item of the settings view's collection view. The view
            // model must already be registered in SimpleIoc.
            SimpleIoc.Default.GetInstance<MacrosSettingsViewModel>().MacrosCollectionView.MoveCurrentTo(this);
        }
        
        internal static MacroModel Import()
        {
            var fileDialog = new OpenFileDialog();
            fileDialog.DefaultExt = ".txt";
            fileDialog.Filter = "Text Files (.txt)|*.txt|Normal Files(*.*)|*.*";
            var response = fileDialog.ShowDialog();
            // ShowDialog returns bool?, and both false and null mean no file was chosen, so the
            // caller gets null.
            if (response == false || response == null)
            {
                return null;
            }

            // The macro takes the file name without its extension, so "Foo.txt" becomes a macro
            // named "Foo".
            var sourceName = Path.GetFileNameWithoutExtension(fileDialog.FileName);
            using (var streamReader = new StreamReader(fileDialog.FileName))
            {
                // The whole text is UTF-8 encoded and the bytes are passed through
                // UtilityMethods.ByteArrayToHex. That result, not the raw text, becomes Content.
                return new MacroModel(sourceName) { Content = UtilityMethods.ByteArrayToHex(Encoding.UTF8.GetBytes(streamReader.ReadToEnd())) };
            }
        }

        private void SelectMacro()
        {
            var PM = SimpleIoc.Default.GetInstance<PmControls>();

            // TubeEnd is gated by the automatic tool change licence, and every other macro by the
            // macros licence. The service licence unlocks either one.
            if (Name.Equals("TubeEnd"))
            {
                if (!PM.FeatureIsActive(LicenseCode.LicFeatureToolChangeAuto) && !PM.FeatureIsActive(LicenseCode.LicFeatureService))
                {
                    HelperMethods.ShowMessageDialog(Application.Current.TryFindResource("R_LicenseToolChangeAuto") as string, Application.Current.TryFindResource("R_Warning") as string, MessageButtons.OK, MessageBoxImage.Warning);
                    return;
                }
            }
            else if (!PM.FeatureIsActive(LicenseCode.LicFeatureMacros) && !PM.FeatureIsActive(LicenseCode.LicFeatureService))
            {
                HelperMethods.ShowMessageDialog((string)Application.Current.TryFindResource("R_LicenseMacros"), (string)Application.Current.TryFindResource("R_Warning"), MessageButtons.OK, MessageBoxImage.Warning);
                return;
            }

            // Name and ".txt" are appended straight to the stored folder string, so that setting
            // must end with a separator, e.g. "D:\Macros\" gives "D:\Macros\Foo.txt".
            var existingMacroFilePath = Path.Combine(PM.GetStringValue(PMID.MacrosCurrentPath) + Name + ".txt");
            if (!File.Exists(existingMacroFilePath))
            {
                HelperMethods.ShowMessageDialog((string)Application.Current.TryFindResource("M_FileDoesNotExists"), (string)Application.Current.TryFindResource("R_Error"), MessageButtons.OK, MessageBoxImage.Error);
            }

            // With no external editor configured, the method returns without a message.
            var macroFilePath = PM.ClientSettings.File.EditorPath;
            if (string.IsNullOrEmpty(macroFilePath))
            {
                return;
            }

            // Quoted, so a macros folder with spaces reaches the editor as one argument.
            Process.Start(macroFilePath, "\"" + existingMacroFilePath + "\"");
            // The log line is written only after the editor process has been started.
            Logger.LogInfo(string.Format("See macro {0}", Name));
        }

        private void ResetToDefault()
        {
            // Resetting and deleting are both handled by the settings view model, which receives
            // this instance.
            SimpleIoc.Default.GetInstance<MacrosSettingsViewModel>().ResetToDefault(this);
        }

        private void Delete()
        {
            SimpleIoc.Default.GetInstance<MacrosSettingsViewModel>().DeleteMacro(this);
        }

        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Loads the current element into an XElement and reads attributes from it. Name is not
            // read here; it comes only from the constructor.
            var elements = XElement.Load(reader);

            IsModified = HelperMethods.StringToBoolean(elements.AttributeValueOrEmpty("IsModified"));

            IsCustom = HelperMethods.StringToBoolean(elements.AttributeValueOrEmpty("IsCustom"));

            IsEditable = HelperMethods.StringToBoolean(elements.AttributeValueOrEmpty("IsEditable"));

            HasTemplates = HelperMethods.StringToBoolean(elements.AttributeValueOrEmpty("HasTemplates"));

            // Template entries are Macro children under MacroList. Each is named from its Name
            // attribute, then reads its own subtree.
            if (HasTemplates)
            {
                var macroList = elements.ElementOrEmpty("MacroList").Elements(XName.Get("Macro"));
                foreach (var item in macroList)
                {
                    var macro = new MacroTemplateModel(item.AttributeValueOrEmpty("Name"));
                    macro.ReadXml(item.CreateReader());
                    // Appends to the existing list without clearing it first.
                    MacroTemlateList.Add(macro);
                }
            }

            // Command and Description are not restored by this method.
            Content = elements.ElementValueOrEmpty("Content");
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Macro");

            // Command must be set before writing, since Equals is called on it. A MacroTool entry
            // writes only its Command attribute, with no Type or Name.
            if (Command.Equals("MacroTool"))
            {
                writer.WriteAttributeString("Command", Command);
                writer.WriteEndElement();
                return;
            }
            
            // Every command other than MacroTool gets the Type, Command and Name attributes.
            writer.WriteAttributeString("Type", "MacroModel");
            writer.WriteAttributeString("Command", Command);
            writer.WriteAttributeString("Name", Name);

            // Custom macros and updates (an imported file's text, a chosen template's hash) carry
            // their Content in the XML. Every other command writes just its attributes.
            if (Command.Equals("Custom") || Command.Equals("update"))
                writer.WriteElementString("Content", Content);

            writer.WriteEndElement();
        }

        #endregion

        #region IEquatable

        /// <summary>
        /// Equal when the names match ignoring case and both IsCustom and IsModified match. For
        /// example, "TubeEnd" and "tubeend", both non-custom and unmodified, are equal. Content,
        /// Command and Description are ignored.
        /// </summary>
        public bool Equals(MacroModel other)
        {
            bool isCustom;
            bool isModified;

            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;

            isCustom = IsCustom;
            if (!string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase) || !isCustom.Equals(other.IsCustom)) return false;

            isModified = IsModified;
            return isModified.Equals(other.IsModified);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The runtime types must match exactly, so an instance of a derived type never equals
            // a plain MacroModel.
            return obj.GetType() == GetType() && Equals((MacroModel)obj);
        }

        public override int GetHashCode()
        {
            // The hash uses Name only, so edits to content or flags leave it unchanged.
            return (Name == null ? 0 : Name.GetHashCode());
        }

        public static bool operator ==(MacroModel left, MacroModel right)
        {
            // The static object.Equals returns true for two nulls and false when only one side is
            // null; otherwise it calls the override above.
            return Equals(left, right);
        }

        public static bool operator !=(MacroModel left, MacroModel right)
        {
            return !Equals(left, right);
        }
        
        #endregion
    }
}
