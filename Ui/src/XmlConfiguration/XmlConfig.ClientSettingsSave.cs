/*
 * Turns a ClientConfig object into an XML document for saving, builds a default list of user
 * macros, and flattens an XDocument into a single-line string. SaveClientSettings copies each
 * config section (system, file, network, visual, shortcuts, macros, plugins, known modules) into
 * its own child element under one root while holding m_objLock. It then passes the finished
 * document to another SaveClientSettings overload. GetDefaultUserMacros and SerializeToXML are
 * static helpers that do not touch the lock or the config.
 */
namespace Ui.XmlConfiguration
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using Common.Configurations;
    using Shared;
    using Shared.Enumerations;
    using Ui.Constants;
    using Ui.Models;
    using PmConstants = Ui.Constants.PMConstants;

    /// <summary>
    /// Class for loads/saves client`s settings.
    /// </summary>
    public partial class XmlConfig
    {
        /// <summary>
        /// Saves client`s settings to xml file.
        /// </summary>
        /// <returns>Returns true if settings are saved successfully otherwise false.</returns>
        public bool SaveClientSettings(ClientConfig config)
        {
            // All reads of the config and the handoff to the save overload happen inside this
            // lock, so any other code that locks m_objLock cannot run partway through a save. The
            // XElement constructor enumerates each Select right away, so the collections are read
            // here, under the lock, and not later.
            lock (m_objLock)
            {
                // A null standalone argument means no standalone attribute is written in the
                // declaration.
                var xmlDeclaration = new XDeclaration("1.0", "UTF-8", null);

                // Bool values become "true"/"false" and enum values become their names, except
                // TabPosition, VisualizationQuality and ExpandedParts, which are cast to numbers.
                // A null element value gives an empty element. A null attribute value throws, so
                // EditorPath, BugReportPath, GCodeExtensions, shortcut, macro and plugin fields
                // must be non-null. When LastSelectedJogStep is null,
                // PMConstants.DoubleDefaultValue is written as its id. Recent files store CutName
                // under "Path", and macros store Caption as "Name" and Action as "MacroHexCode".
                var xml = new XDocument(
                    xmlDeclaration,
                    new XElement(
                        PMClientConfig.RootName,
                        new XElement(
                            PMClientConfig.SystemConfig,
                            new XElement("DefaultLanguage", config.System.DefaultLanguage),
                            new XElement("DefaultModuleName", config.System.DefaultModuleName),
                            new XElement("IsSingleInstance", config.System.IsSingleInstance),
                            new XElement("DefaultExitOption", config.System.DefaultExitOption),
                            new XElement("IsDefaultModuleSet", config.System.IsDefaultModuleSet),
                            new XElement("AutoUpdateOff", config.System.AutoUpdateOff),
                            new XElement("SupportEmailAddress", config.System.SupportEmailAddress),
                            new XElement(
                                "JogSteps",
                                new XAttribute(
                                    "LastSelectedJogStepId",
                                    config.System.LastSelectedJogStep?.Id ?? PMConstants.DoubleDefaultValue),
                                config.System.JogSteps.Select(
                                    js => new XElement(
                                        "JogStep",
                                        new XAttribute("Id", js.Id),
                                        new XAttribute("Value", js.Value)))),
                            new XElement("DistanceUnits", config.System.DistanceUnits),
                            new XElement("NextUpdatePromt", config.System.NextUpdatePromt)),
                        new XElement(
                            PMClientConfig.FileConfig,
                            new XElement(
                                "RecentFiles",
                                config.File.RecentFilesManager.RecentFileModelList.Select(
                                    rf => new XElement(
                                        "Recentfile",
                                        new XAttribute("Path", rf.CutName)))),
                            new XElement("EditorPath", new XAttribute("Path", config.File.EditorPath)),
                            new XElement(
                                "BugReportPath",
                                new XAttribute("Path", config.File.BugReportPath)),
                            new XElement("GCodeExtensions", new XAttribute("Extensions", config.File.GCodeExtensions)),
                            new XElement("MaxGcodeSizeForHeuristic", config.File.MaxGcodeSizeForHeuristic)),
                        new XElement(
                            PMClientConfig.NetworkConfig,
                            new XElement("SrvAddress", config.Network.SrvAddress),
                            new XElement("SrvPort", config.Network.SrvPort),
                            new XElement("SrvName", config.Network.SrvName),
                            new XElement("ReconnectInterval", config.Network.ReconnectInterval)),
                        new XElement(
                            "Visual",
                            new XElement("CurrentTheme", config.Visual.CurrentTheme),
                            new XElement("DisableVisual", config.Visual.DisableVisual),
                            new XElement("BackgroundColor", config.Visual.BackgroundColor),
                            new XElement("FeedColor", config.Visual.FeedColor),
                            new XElement("RapidColor", config.Visual.RapidColor),
                            new XElement("SpindleColor", config.Visual.SpindleColor),
                            new XElement("SoftLimitsColor", config.Visual.SoftLimitsColor),
                            new XElement("StartPointColor", config.Visual.StartPointColor),
                            new XElement("SetSurfaceMode", config.Visual.SetSurfaceMode),
                            new XElement("ShowGrid", config.Visual.ShowGrid),
                            new XElement("ShowCrosshair", config.Visual.ShowCrosshair),
                            new XElement("ShowDimensions", config.Visual.ShowDimensions),
                            new XElement("FollowPath", config.Visual.FollowPath),
                            new XElement("TabPosition", (int)config.Visual.TabPosition),
                            new XElement("VisualizationQuality", (int)config.Visual.VisualizationQuality),
                            new XElement("ShowStartPoint", config.Visual.ShowStartPoint),
                            new XElement("ItemSelectionEnabled", config.Visual.ItemSelectionEnabled),
                            new XElement("ForcedRetainedMode", config.Visual.ForcedRetainedMode),
                            new XElement("ShowModalState", config.Visual.ShowModalState),
                            new XElement("ShowDemultiplexedInputs", config.Visual.ShowDemultiplexedInputs),
                            new XElement("ShowDemultiplexedOutputs", config.Visual.ShowDemultiplexedOutputs),
                            new XElement("ShowAxisXonWorkTab", config.Visual.ShowAxisXonWorkTab),
                            new XElement("ShowAxisYonWorkTab", config.Visual.ShowAxisYonWorkTab),
                            new XElement("ShowAxisZonWorkTab", config.Visual.ShowAxisZonWorkTab),
                            new XElement("ShowAxisAonWorkTab", config.Visual.ShowAxisAonWorkTab),
                            new XElement("ShowAxisBonWorkTab", config.Visual.ShowAxisBonWorkTab),
                            new XElement("ShowAxisConWorkTab", config.Visual.ShowAxisConWorkTab),
                            new XElement("ShowAxisUonWorkTab", config.Visual.ShowAxisUonWorkTab),
                            new XElement("ShowAxisVonWorkTab", config.Visual.ShowAxisVonWorkTab),
                            new XElement("ShowAxisWonWorkTab", config.Visual.ShowAxisWonWorkTab),
                            new XElement("MainWindowStyle", config.Visual.MainWindowStyle.ToString()),
                            new XElement("MainWindowState", config.Visual.MainWindowState.ToString()),
                            new XElement("AllowForcedHomingAxisX", config.Visual.AllowForcedHomingAxisX),
                            new XElement("AllowForcedHomingAxisY", config.Visual.AllowForcedHomingAxisY),
                            new XElement("AllowForcedHomingAxisZ", config.Visual.AllowForcedHomingAxisZ),
                            new XElement("AllowForcedHomingAxisA", config.Visual.AllowForcedHomingAxisA),
                            new XElement("AllowForcedHomingAxisB", config.Visual.AllowForcedHomingAxisB),
                            new XElement("AllowForcedHomingAxisC", config.Visual.AllowForcedHomingAxisC),
                            new XElement("AllowForcedHomingAxisU", config.Visual.AllowForcedHomingAxisU),
                            new XElement("AllowForcedHomingAxisV", config.Visual.AllowForcedHomingAxisV),
                            new XElement("AllowForcedHomingAxisW", config.Visual.AllowForcedHomingAxisW),
                            new XElement("IsVerticalWindow", config.Visual.IsVerticalWindow)),
                        new XElement(
                            "KeyboardShortcuts",
                            config.Input.Shortcuts.Select(
                                s => new XElement(
                                    "Shortcut",
                                    new XAttribute("Id", s.Key.ID),
                                    new XAttribute("ModuleType", s.Value.ModuleRequired),
                                    new XAttribute("Key", s.Value.Gesture.Key),
                                    new XAttribute("Modifier", m_keyModifierConverter.ConvertToString(s.Value.Gesture.Modifiers))))),
                        new XElement(
                            "Macros",
                            new XAttribute("ShowUserMacros", config.Macros.ShowUserMacros),
                            config.Macros.UserMacros.Select(
                                um => new XElement(
                                    "UserMacros",
                                    new XAttribute("Id", um.Id),
                                    new XAttribute("Name", um.Caption),
                                    new XAttribute("MacroHexCode", um.Action)))),
                        new XElement(
                            "Plugins",
                            config.Plugins.PluginsActivity.Select(
                                p => new XElement(
                                    "Plugin",
                                    new XAttribute("Id", p.Key.UniqueID),
                                    new XAttribute("Name", p.Key.Name),
                                    new XAttribute("Version", p.Key.Version),
                                    new XAttribute("IsEnabled", p.Value)))),
                        new XElement(
                            "KnownModules",
                            config.Modules.Entities.Select(
                                md => new XElement(
                                    "KnownModule",
                                    new XAttribute("Name", md.Key),
                                    new XElement("ProcessName", md.Value.LastUsedProcess),
                                    new XElement("Index", (long)md.Value.ExpandedParts))))));

                // The whole document is built before this call, so the overload always receives a
                // complete tree, and its bool result is returned as is.
                return SaveClientSettings(xml, null);
            }
        }

        /// <summary>
        /// Builds PmConstants.DefaultUserMacroCount macros with zero-based ids, one-based numbered
        /// captions and an empty action. It needs a running WPF Application, because
        /// Application.Current is null without one. FindResource throws if the PMStrings.Macro key
        /// is missing.
        /// </summary>
        private static List<UserMacro> GetDefaultUserMacros()
        {
            // A fresh list is made on every call, so callers can change the result without
            // affecting each other.
            List<UserMacro> userMacros = new List<UserMacro>();
            // If the count is zero or negative, the loop does not run and an empty list is
            // returned.
            for (int i = 0; i < PmConstants.DefaultUserMacroCount; i++)
            {
                // The caption is the localized resource text with the one-based index appended.
                // For example, i = 0 gives the resource text followed by "1", and i = 2 gives it
                // followed by "3".
                string name = (string)System.Windows.Application.Current.FindResource(PMStrings.Macro) + (i + 1).ToString();
                // The id keeps the zero-based i while the caption uses i + 1, so macro 0 is
                // labelled "1". Changing either side breaks the offset between them.
                userMacros.Add(new UserMacro(i, name, string.Empty));
            }

            // The list is in id order from 0 up to the count minus one.
            return userMacros;
        }

        /// <summary>
        /// Writes the document into a string with no indentation and no newline handling. The
        /// result is one continuous line in which text values keep their line breaks untouched.
        /// </summary>
        private static string SerializeToXML(XDocument xmlDoc)
        {
            // When an XmlWriter writes to a TextWriter, the encoding in the written declaration
            // comes from the text writer's Encoding, not from the document's XDeclaration, so the
            // writer type decides what the header says.
            using (var stringWriter = new Utf8StringWriter())
            {
                // Default settings are used apart from the two set below, so the declaration is
                // still written.
                var xmlSettings = new XmlWriterSettings();
                // With Indent off, no whitespace is added between elements, so the output matches
                // the tree exactly.
                xmlSettings.Indent = false;
                // NewLineHandling.None leaves newline characters inside values unchanged instead
                // of normalizing or entity-encoding them.
                xmlSettings.NewLineHandling = NewLineHandling.None;

                // The XmlWriter must be disposed before the string is read, because disposing
                // flushes its buffered output into stringWriter. Reading the string earlier could
                // return truncated XML.
                using (var xmlWriter = XmlWriter.Create(stringWriter, xmlSettings))
                {
                    // Save writes the declaration and then the root element and all its
                    // descendants through the configured writer.
                    xmlDoc.Save(xmlWriter);
                }

                // By this point the XmlWriter has been disposed and flushed, so the string holds
                // the complete document.
                return stringWriter.ToString();
            }
        }
    }
}
