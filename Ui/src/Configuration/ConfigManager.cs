/*
 * Checks, imports and exports server configuration XML files for the UI. The constructor takes the
 * view model, XmlConfig and PmControls from the SimpleIoc container and builds CNCSoftwarePath
 * from the working directory. A caller first passes a path to SelectTargetConfigurationFile, which
 * checks the XML structure. Only on success does it store the path and set ConfigurationIsCorrect.
 * Import then hands that stored path to XmlConfig and keeps the parsed ServerConfig, which
 * GetConfiguration exposes. Every public operation catches exceptions, logs them and reports
 * failure rather than throwing.
 */
using GalaSoft.MvvmLight.Ioc;
using Newtonsoft.Json;
using Shared.Constants;
using Shared.Core;
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using Ui.Abstract;
using Ui.Constants;
using Ui.Core;
using Ui.Models;
using Ui.ViewModels;
using Ui.XmlConfiguration;
using Ui.XmlConfiguration.Models;

namespace Ui.Configuration
{
    internal class ConfigManager : IConfigManager
    {
        ConfigurationDataViewModel configDataViewModel;
        XmlConfig xmlConfig;

        public string Name => SharedConstants.SoftwareName + "_Server_Config";

        private string _cNCSoftwarePath;
        public string CNCSoftwarePath
        {
            get { return _cNCSoftwarePath; }
            private set { _cNCSoftwarePath = value; }
        }

        private bool _configurationIsCorrect;
        public bool ConfigurationIsCorrect
        {
            get { return _configurationIsCorrect; }
            private set { _configurationIsCorrect = value; }
        }

        /// <summary>
        /// Null until an Import succeeds. It is cleared at the start of every import, so a failed
        /// import never leaves an earlier configuration visible.
        /// </summary>
        private ServerConfig importedConfiguration;
        public ServerConfig GetConfiguration => importedConfiguration;

        /// <summary>
        /// Set only by SelectTargetConfigurationFile after the file passes the structure check, and
        /// null otherwise. Import passes whatever value this holds straight to XmlConfig.
        /// </summary>
        private string targetConfigurationFilePath;

        public ConfigManager()
        {
            configDataViewModel = SimpleIoc.Default.GetInstance<ConfigurationDataViewModel>();
            xmlConfig = SimpleIoc.Default.GetInstance<XmlConfig>();

            var pm = SimpleIoc.Default.GetInstance<Core.PmControls>();
            CNCSoftwarePath = Path.Combine(pm.WorkingDirectory, PMConstants.ServerConfigRootFolder);
        }

        public bool Export(ServerConfig exportedConfiguration, string filePath)
        {
            try
            {
                // A null or empty path returns false without calling XmlConfig. Otherwise the
                // result is whatever ExportServerSettings reports.
                if (string.IsNullOrEmpty(filePath))
                    return false;
                else
                    return xmlConfig.ExportServerSettings(exportedConfiguration, filePath);
            }
            catch (Exception ex)
            {
                Logger.Log(ex, Logger.Level.ERROR, "");
                return false;
            }
        }

        public bool Import()
        {
            try
            {
                return ImportVisualizationFile();
            }
            catch (Exception ex)
            {
                Logger.Log(ex, Logger.Level.ERROR, "");
                return false;
            }
        }

        public void SelectTargetConfigurationFile(string targetConfigurationFilePath)
        {
            try
            {
                // Clearing the stored path and flag first means a rejected or failing selection
                // never leaves an earlier valid file selected.
                this.targetConfigurationFilePath = null;
                ConfigurationIsCorrect = false;

                if (string.IsNullOrWhiteSpace(targetConfigurationFilePath))
                {
                    Logger.LogMessage("Configuration file path is empty", Logger.Level.WARN, "");
                    return;
                }

                if (!ServerSettingsConfigCheck(targetConfigurationFilePath))
                {
                    Logger.LogMessage("Selected file is not a valid server configuration", Logger.Level.WARN, "");
                    return;
                }

                this.targetConfigurationFilePath = targetConfigurationFilePath;
                ConfigurationIsCorrect = true;
            }
            catch (Exception ex)
            {
                Logger.Log(ex, Logger.Level.ERROR, "");
            }
        }

        private bool ServerSettingsConfigCheck(string filePath)
        {
            try
            {
                if (filePath != null)
                {
                    using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                    {
                        // DTDs are ignored and no resolver is set, so probing the file does not
                        // fetch external DTDs or entities.
                        XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                        XDocument doc = XDocument.Load(XmlReader.Create(fs, readerSettings));

                        // On an XDocument, Element matches only the root, so this checks the root
                        // element's name. After that, any one of the three child elements below is
                        // enough to accept the file.
                        if (doc.Root != null && doc.Element(PMDeserializeData.ServerSettingsConfigRootName) != null)
                        {
                            if (doc.Root.Element(PMDeserializeData.SettingsName) != null)
                            {
                                return true;
                            }

                            if (doc.Root.Element("AppSettings") != null)
                            {
                                return true;
                            }

                            if (doc.Root.Element("NetworkStreams") != null)
                            {
                                return true;
                            }
                        }
                    }
                }

                // A null path, a wrong root name or no recognised child element all end here. An
                // unreadable file or malformed XML throws instead and is handled by the catch.
                return false;
            }
            catch (Exception ex)
            {
                Logger.Log(ex, Shared.Core.Logger.Level.ERROR, "ServerSettingsConfigCheck exception");
                return false;
            }
        }

        private bool ImportVisualizationFile()
        {
            importedConfiguration = null;

            try
            {
                // ImportServerSettings yields a path, and a null or empty result is treated as
                // failure. GetServerConfig reads the returned path, not the selected file's path.
                var configPath = xmlConfig.ImportServerSettings(targetConfigurationFilePath);
                if (string.IsNullOrEmpty(configPath))
                {
                    Logger.LogMessage("Importing from file failed", Shared.Core.Logger.Level.WARN, "");
                    return false;
                }

                importedConfiguration = xmlConfig.GetServerConfig(configPath);
            }
            catch (Exception ex)
            {
                Logger.Log(ex, Logger.Level.ERROR, "OnVisualizationFileLoaded exception");
                return false;
            }

            // Success only means nothing threw and a non-empty path came back. The value returned
            // by GetServerConfig is not checked for null.
            return true;
        }
    }
}
