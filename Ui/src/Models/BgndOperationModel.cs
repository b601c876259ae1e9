using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using Microsoft.Win32;
using Ui.Helpers;

namespace Ui.Models
{
    /// <summary>
    /// A background operation the controller runs beside the program, kept like a macro: its
    /// name, its text and the command sent with it, and the state the controller reports.
    /// </summary>
    public class BgndOperationModel : ObservableObject, IXmlSerializable
    {
        private readonly string _name;
        private bool _isRunning;
        private bool _hasError;

        public BgndOperationModel(string name)
        {
            _name = name;
        }

        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// The operation's text as the hex form of its UTF-8 bytes.
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// What the controller is asked to do with the operation ("start", "update", "cancel").
        /// </summary>
        public string Command { get; set; }

        public bool IsRunning
        {
            get { return _isRunning; }
            set { Set(() => IsRunning, ref _isRunning, value); }
        }

        public bool HasError
        {
            get { return _hasError; }
            set { Set(() => HasError, ref _hasError, value); }
        }

        /// <summary>
        /// Returns null when the dialog is cancelled. Otherwise it returns a new operation named
        /// after the chosen file without its extension.
        /// </summary>
        internal static BgndOperationModel Import()
        {
            var fileDialog = new OpenFileDialog();
            fileDialog.DefaultExt = ".txt";
            fileDialog.Filter = "Text Files (.txt)|*.txt|Normal Files(*.*)|*.*";
            var response = fileDialog.ShowDialog();
            if (response != true)
            {
                return null;
            }

            var sourceName = Path.GetFileNameWithoutExtension(fileDialog.FileName);
            return new BgndOperationModel(sourceName) { Content = UtilityMethods.ByteArrayToHex(Encoding.UTF8.GetBytes(File.ReadAllText(fileDialog.FileName))) };
        }

        /// <summary>
        /// Reads one entry of the controller's operation list: name, running flag and error flag,
        /// separated by commas, e.g. "Cooling,true,false". Missing flags read as false.
        /// </summary>
        internal static BgndOperationModel GetBgndFromString(string state)
        {
            var parts = state.Split(',');
            return new BgndOperationModel(parts[0].Trim())
            {
                IsRunning = parts.Length > 1 && HelperMethods.StringToBoolean(parts[1]),
                HasError = parts.Length > 2 && HelperMethods.StringToBoolean(parts[2])
            };
        }

        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            var element = XElement.Load(reader);
            Content = element.ElementValueOrEmpty("Content");
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Macro");
            writer.WriteAttributeString("Type", nameof(BgndOperationModel));
            writer.WriteAttributeString("Command", Command);
            writer.WriteAttributeString("Name", Name);

            // Only an operation with text carries it; start and cancel name the operation alone.
            if (!string.IsNullOrEmpty(Content))
                writer.WriteElementString("Content", Content);

            writer.WriteEndElement();
        }

        #endregion
    }
}
