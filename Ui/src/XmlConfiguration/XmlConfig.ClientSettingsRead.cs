/*
 * Builds a ClientConfig from the client XML configuration, one top-level section at a time:
 * system, files, network, visual, input shortcuts, user macros, plugins and modules. It starts
 * from a new ClientConfig, so a value that is missing or fails to parse keeps the default supplied
 * by ClientConfig, by its sections or by a fallback written here. If loading fails, it logs and
 * returns those defaults. The document is loaded before m_objLock is taken, and all parsing runs
 * inside that lock. Reading the settings also sets the current units on the shared
 * CommonVisualState instance held by SimpleIoc.
 */
using Common;
using Common.Collections;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight.Ioc;
using Shared;
using Shared.Abstract;
using Shared.Core;
using Shared.Enumerations;
using Shared.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Ui.Constants;
using Ui.Core;
using Ui.Enumerations;
using Ui.Models;
using static VisualizationControl.VisualizationUserControl;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Common.ViewModels;
#pragma warning disable 1591

// ReSharper disable LocalizableElement
namespace Ui.XmlConfiguration
{
    public partial class XmlConfig
    {

        /// <summary>
        /// Returns a complete configuration in every path except one: a malformed plugin version
        /// throws. When a section's element is absent, that section keeps its defaults.
        /// </summary>
        public ClientConfig GetClientSettings()
        {
            // Created before loading, so the early return on a load failure still hands back a
            // usable default configuration.
            var cc = new ClientConfig();

            // Both checks are needed. A non-null document is rejected unless the status is exactly
            // Ok.
            XDocument doc = LoadClientConfiguration(out LoadConfigStatus status);
            if (doc == null || status != LoadConfigStatus.Ok) {
                Logger.Log(m_localizationManager.GetString("XmlConfigInfoReadingError"), Logger.Level.Info, m_localizationManager.GetString("ErrorReadingXmlConfigFile"));
                return cc;
            }

            // Only the parsing is serialized. LoadClientConfiguration has already run outside the
            // lock.
            lock(m_objLock) 
            {
                // Each section is looked up with ElementOrEmpty and then checked with IsNotNull
                // before it is read.
                XElement baseElement = (doc?.Element(PMConstants.XmlBaseElementTag)).ElementOrEmpty(PMConstants.XmlSystemTag);
                  
                if (baseElement.IsNotNull()) {
                    var lang = baseElement.ElementOrEmpty(PMConstants.XmlLanguageTag).Value;
                    // An unrecognised or empty language value makes GetGenericCulture return null,
                    // so the current culture is used instead.
                    cc.System.DefaultLanguage = HelperMethods.GetGenericCulture(lang) ?? HelperMethods.GetCurrentCulture();
                    cc.System.IsSingleInstance = HelperMethods.StringToBoolean(baseElement.ElementOrEmpty(PMConstants.XmlIsSingleInstanceTag).Value);

                    var moduleName = baseElement.ElementOrEmpty(PMConstants.XmlDefaultModuleNameTag).Value;

                    // An empty element keeps the DefaultModuleName that ClientConfig already holds
                    // rather than clearing it.
                    if (!moduleName.IsEmpty()) cc.System.DefaultModuleName = moduleName;
                    cc.System.IsDefaultModuleSet = HelperMethods.StringToBoolean(baseElement.ElementOrEmpty(PMConstants.XmlIsDefaultModuleSetTag).Value);
                    cc.System.AutoUpdateOff = HelperMethods.StringToBoolean(baseElement.ElementOrEmpty(PMConstants.XmlAutoUpdateOffTag).Value);
                    
                    // If parsing fails, DefaultExitOption keeps its existing value. No range check
                    // is made on the parsed integer.
                    if (baseElement.ElementOrEmpty(PMConstants.XmlExitOptionTag).Value.TryParseAnyCulture(out int i))
                        cc.System.DefaultExitOption = i;

                    var emailAddress = baseElement.ElementOrEmpty(PMConstants.XmlSupportEmailAddressTag).Value;
                    // An address that fails validation is dropped, and the default support address
                    // stays.
                    if (HelperMethods.IsValidEmailAddressString(emailAddress))
                        cc.System.SupportEmailAddress = emailAddress;

                    var jog = baseElement.ElementOrEmpty(PMConstants.XmlJogStepsTag);

                    if (jog.IsNotNull()) {
                        // Descendants matches Step elements at any depth under the jog element,
                        // not only its direct children.
                        var jogSteps = jog.Descendants(PMConstants.XmlStepTag).ToList();
                        // The default jog steps are cleared only when at least one Step element
                        // exists. An empty JogSteps element therefore keeps the defaults.
                        if (!jogSteps.IsEmpty()) {
                            cc.System.JogSteps.Clear();
                            foreach (var j in jogSteps) {
                                var id = HelperMethods.GetInt32(j.AttributeValueOrEmpty(PMConstants.XmlIdTag), PMConstants.Int32DefaultValue);
                                // A step with a missing or unparseable id is skipped. A missing or
                                // unparseable value does not skip the step; it falls back to
                                // DoubleDefaultValue.
                                if (id == PMConstants.Int32DefaultValue) continue;;
                                cc.System.JogSteps.Add(new JogStep(id, HelperMethods.GetDouble(j.AttributeValueOrEmpty(PMConstants.XmlValueTag), PMConstants.DoubleDefaultValue)));
                            }                            
                        }
                        // The selected step is matched by id within whatever list resulted above,
                        // either the parsed steps or the untouched defaults. If no id matches,
                        // FirstOrDefault yields the default value.
                        var lastselId = HelperMethods.GetInt32(jog.AttributeValueOrEmpty(PMConstants.XmlSelectedIdTag), PMConstants.Int32DefaultValue);
                        cc.System.LastSelectedJogStep = cc.System.JogSteps.FirstOrDefault(p => p.Id == lastselId);
                    }

                    // Enum.TryParse accepts member names and numeric strings. An empty or unknown
                    // text falls back to Metric.
                    cc.System.DistanceUnits = Enum.TryParse((baseElement.ElementOrEmpty(PMConstants.XmlDistanceUnitsTag)).Value, out DistanceUnits units) ? units : DistanceUnits.Metric;

                    // This is a side effect outside the returned object: the units become current
                    // in the application-wide visual state as soon as the settings are read.
                    SimpleIoc.Default.GetInstance<CommonVisualState>().CurrentUnits = cc.System.DistanceUnits;

                    // A missing or unparseable value falls back to PMConstants.NextUpdatePromt.
                    cc.System.NextUpdatePromt = HelperMethods.GetUInt32(baseElement.ElementOrEmpty(PMConstants.XmlNextUpdatePromtTag).Value, PMConstants.NextUpdatePromt);
                }

                var filesElement = (doc?.Element(PMConstants.XmlBaseElementTag)).ElementOrEmpty(PMConstants.XmlFilesTag);
                var recentFilesManager = filesElement.ElementOrEmpty(PMConstants.XmlRecentFilesTag);

                if (recentFilesManager.IsNotNull()) {
                    // Files are appended in document order, so the first File element becomes the
                    // head of the recent-files list. No duplicate check is made here.
                    foreach (var f in recentFilesManager.Descendants(PMConstants.XmlFileTag).ToList()) {
                        var fileName = f.AttributeValueOrEmpty(PMConstants.XmlFileNameTag);
                        if (fileName.IsEmpty()) continue;
                        var rfl = new RecentFileModel(fileName);
                        cc.File.RecentFilesManager.RecentFileModelList.AddLast(rfl);
                    }
                }

                cc.File.EditorPath = filesElement.ElementOrEmpty(PMConstants.XmlEditorPathTag).AttributeValueOrEmpty(PMConstants.XmlFileNameTag);

                // The check is for exactly the empty string. A whitespace-only path is kept as it
                // is.
                if (cc.File.EditorPath == string.Empty) {
                    // The default path is built under the Windows folder of the running machine,
                    // so it differs between installations.
                    cc.File.EditorPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), PMConstants.EditorPathDefault);
                }

                cc.File.BugReportPath = filesElement.ElementOrEmpty(PMConstants.XmlBugReportPathTag).AttributeValueOrEmpty(PMConstants.XmlPathTag);

                if (cc.File.BugReportPath == string.Empty) {
                    // The default bug-report location sits under the user's local application data
                    // folder.
                    cc.File.BugReportPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), PMConstants.BugReportPathDefault);
                }

                cc.File.GCodeExtensions = filesElement.ElementOrEmpty(PMConstants.XmlGCodeExtenstionTag).AttributeValueOrEmpty(PMConstants.XmlGCodeExtenstionsTag);

                if (cc.File.GCodeExtensions == string.Empty) {
                    // An empty extensions attribute is replaced by GCodeExtensionsDefault as a
                    // whole, not merged with it.
                    cc.File.GCodeExtensions = PMConstants.GCodeExtensionsDefault;
                }

                // long.TryParse uses the current culture. On failure, MaxGcodeSizeForHeuristic
                // keeps its default.
                if (long.TryParse(filesElement.ElementOrEmpty(PMConstants.XmlMaxGcodeSizeForHeuristicTag).Value, out long maxGcodeSize))
                    cc.File.MaxGcodeSizeForHeuristic = maxGcodeSize;

                XElement networkElement = (doc?.Element(PMConstants.XmlBaseElementTag)).ElementOrEmpty(PMConstants.XmlNetworkTag);
                if (networkElement.IsNotNull()) {
                    var srvAddress = networkElement.ElementOrEmpty(PMConstants.XmlSrvAddressTag).Value;
                    // SrvAddress is overwritten only by a non-empty value.
                    if (!srvAddress.IsEmpty()) cc.Network.SrvAddress = srvAddress;
                    // SrvName, unlike SrvAddress, is assigned without a check, so an empty element
                    // clears it.
                    cc.Network.SrvName = networkElement.ElementOrEmpty(PMConstants.XmlSrvNameTag).Value;
                    // SrvPort and ReconnectInterval change only when the text parses as an int.
                    // Otherwise the defaults remain.
                    if (int.TryParse(networkElement.ElementOrEmpty(PMConstants.XmlSrvPortTag).Value, out int r1)) cc.Network.SrvPort = r1;
                    if (int.TryParse(networkElement.ElementOrEmpty(PMConstants.XmlReconnectIntervalTag).Value, out int r2)) cc.Network.ReconnectInterval = r2;
                }

                 var visual = (doc?.Element(PMConstants.XmlBaseElementTag)).ElementOrEmpty(PMConstants.XmlVisualTag);

                if (visual.IsNotNull()) {

                    var value = visual.ElementOrEmpty(PMConstants.XmlBackgroundColorTag).Value;

                    // Both empty text and text that ToWindowsMediaColor cannot convert fall back
                    // to the same opaque colour. Here that is black (alpha 255, RGB 0,0,0). The
                    // lines below follow this pattern with their own fallbacks: white for feed,
                    // blue for rapid, green for spindle, and yellow for soft limits and the start
                    // point.
                    cc.Visual.BackgroundColor = value.IsEmpty() ? Color.FromArgb(255, 0, 0, 0) : HelperMethods.ToWindowsMediaColor(value) ?? Color.FromArgb(255, 0, 0, 0);

                    value = visual.ElementOrEmpty(PMConstants.XmlFeedColorTag).Value;
                    cc.Visual.FeedColor = value.IsEmpty() ? Color.FromArgb(255, 255, 255, 255) : HelperMethods.ToWindowsMediaColor(value) ?? Color.FromArgb(255, 255, 255, 255);

                    value = visual.ElementOrEmpty(PMConstants.XmlRapidColorTag).Value;
                    cc.Visual.RapidColor = value.IsEmpty() ? Color.FromArgb(255, 0, 0, 255) : HelperMethods.ToWindowsMediaColor(value) ?? Color.FromArgb(255, 0, 0, 255);

                    value = visual.ElementOrEmpty(PMConstants.XmlSpindleColorTag).Value;
                    cc.Visual.SpindleColor = value.IsEmpty() ? Color.FromArgb(255, 0, 255, 0) : HelperMethods.ToWindowsMediaColor(value) ?? Color.FromArgb(255, 0, 255, 0);

                    value = visual.ElementOrEmpty(PMConstants.XmlSoftLimitsColorTag).Value;
                    cc.Visual.SoftLimitsColor = value.IsEmpty() ? Color.FromArgb(255, 255, 255, 0) : HelperMethods.ToWindowsMediaColor(value) ?? Color.FromArgb(255, 255, 255, 0);

                    value = visual.ElementOrEmpty(PMConstants.XmlStartPointColorTag).Value;
                    cc.Visual.StartPointColor = value.IsEmpty() ? Color.FromArgb(255, 255, 255, 0) : HelperMethods.ToWindowsMediaColor(value) ?? Color.FromArgb(255, 255, 255, 0);

                    // SetSurfaceMode uses the helper's own default. The flags below pass an
                    // explicit fallback, true or false per flag, for an empty or unparseable
                    // value.
                    cc.Visual.SetSurfaceMode = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.XmlSetSurfaceModeTag).Value);
                    cc.Visual.ShowGrid = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.XmlShowGridTag).Value, true);
                    cc.Visual.ShowCrosshair = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.XmlShowCrosshairTag).Value, true);
                    cc.Visual.ShowDimensions = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.XmlShowDimensionsTag).Value, false);
                    cc.Visual.FollowPath = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.XmlFollowPathTag).Value, true);
                    cc.Visual.DisableVisual = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.XmlDisableVisualTag).Value, false);
                    cc.Visual.ShowStartPoint= HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.XmlShowStartPointTag).Value, true);

                    var theme = visual.ElementOrEmpty(PMConstants.XmlCurrentThemeTag).Value;

                    if (!theme.IsEmpty()) cc.Visual.CurrentTheme = theme;

                    // The number is read as an int and mapped with GetEnumValue. Non-numeric text
                    // leaves TabPosition unchanged.
                    if (int.TryParse(visual.ElementOrEmpty(PMConstants.XmlTabPositionTag).Value, out int r1)) cc.Visual.TabPosition = r1.GetEnumValue<TabStripPlacement>();

                    if (int.TryParse(visual.ElementOrEmpty(PMConstants.XmlVisualizationQualityTag).Value, out int r2)) cc.Visual.VisualizationQuality = r2.GetEnumValue<VisualizationQuality>();

                    cc.Visual.ItemSelectionEnabled = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.XmlItemSelectionEnabledTag).Value, true);
                    cc.Visual.ForcedRetainedMode = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.XmlForcedRetainedModeTag).Value, false);

                    cc.Visual.ShowModalState = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.XmlShowModalStateTag).Value, true);
                    cc.Visual.ShowDemultiplexedInputs = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.XmlShowDemultiplexedInputsTag).Value , false);
                    cc.Visual.ShowDemultiplexedOutputs = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.XmlShowDemultiplexedOutputsTag).Value, false);

                    cc.Visual.ShowAxisXonWorkTab = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.VisualShowAxisXonworkTabTag).Value, true);
                    cc.Visual.ShowAxisYonWorkTab = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.VisualShowAxisYonworkTabTag).Value, true);
                    cc.Visual.ShowAxisZonWorkTab = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.VisualShowAxisZonworkTabTag).Value, true);
                    cc.Visual.ShowAxisAonWorkTab = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.VisualShowAxisAonworkTabTag).Value, true);
                    cc.Visual.ShowAxisBonWorkTab = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.VisualShowAxisBonworkTabTag).Value, true);
                    cc.Visual.ShowAxisConWorkTab = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.VisualShowAxisConworkTabTag).Value, true);
                    cc.Visual.ShowAxisUonWorkTab = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.VisualShowAxisUonworkTabTag).Value, true);
                    cc.Visual.ShowAxisVonWorkTab = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.VisualShowAxisVonworkTabTag).Value, true);
                    cc.Visual.ShowAxisWonWorkTab = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.VisualShowAxisWonworkTabTag).Value, true);

                    // The forced-homing flags and IsVerticalWindow use StringToBoolean without an
                    // explicit fallback.
                    cc.Visual.AllowForcedHomingAxisX = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.VisualAllowForcedHomingAxisXTag).Value);
                    cc.Visual.AllowForcedHomingAxisY = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.VisualAllowForcedHomingAxisYTag).Value);
                    cc.Visual.AllowForcedHomingAxisZ = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.VisualAllowForcedHomingAxisZTag).Value);
                    cc.Visual.AllowForcedHomingAxisA = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.VisualAllowForcedHomingAxisATag).Value);
                    cc.Visual.AllowForcedHomingAxisB = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.VisualAllowForcedHomingAxisBTag).Value);
                    cc.Visual.AllowForcedHomingAxisC= HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.VisualAllowForcedHomingAxisCTag).Value);
                    cc.Visual.AllowForcedHomingAxisU = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.VisualAllowForcedHomingAxisUTag).Value);
                    cc.Visual.AllowForcedHomingAxisV = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.VisualAllowForcedHomingAxisVTag).Value);
                    cc.Visual.AllowForcedHomingAxisW = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.VisualAllowForcedHomingAxisWTag).Value);
                    cc.Visual.IsVerticalWindow = HelperMethods.StringToBoolean(visual.ElementOrEmpty(PMConstants.VisualIsVerticalWindowTag).Value);

                    // Enum.TryParse also succeeds for numeric text that names no member. For
                    // example, "7" parses into an undefined WindowStyle, and IsDefined rejects it,
                    // so MainWindowStyle keeps its default.
                    if (Enum.TryParse<WindowStyle>(visual.ElementOrEmpty(PMConstants.XmlVisualMainWindowStyleTag).Value, out WindowStyle mainWindowsStyle)) {
                        if (Enum.IsDefined(typeof(WindowStyle), mainWindowsStyle)) cc.Visual.MainWindowStyle = mainWindowsStyle;
                    }

                    // Same guard as for the window style. Numeric text outside the WindowState
                    // members is ignored.
                    if (Enum.TryParse<WindowState>(visual.ElementOrEmpty(PMConstants.XmlVisualMainWindowStateTag).Value, out WindowState mainWindowsState)) {
                        if (Enum.IsDefined(typeof(WindowState), mainWindowsState)) cc.Visual.MainWindowState = mainWindowsState;
                    }                    
                }

                //Key actions control
                var keyactions = (doc?.Element(PMConstants.XmlBaseElementTag)).ElementOrEmpty(PMConstants.XmlInputTag);
                
                // Only actions listed in the document are added. Actions that are absent here are
                // not filled in from the defaults unless no action at all is read.
                if (keyactions.IsNotNull()) {

                    foreach (var item in keyactions.Descendants(PMConstants.XmlActionTag).ToList())
                    {
                        // An id attribute that is missing or unparseable produces ID 0, which the
                        // next check skips.
                        CompositeID moduleActionID = new CompositeID(HelperMethods.GetInt32(item.AttributeValueOrEmpty(PMConstants.XmlIdTag)));
                        if (moduleActionID.ID == 0) continue;
                        // Duplicate ids are resolved by keeping the first occurrence. Later ones
                        // are ignored.
                        if (cc.Input.Shortcuts.ContainsKey(moduleActionID)) continue;
                        // An id is accepted only if it exists among the default shortcuts. The
                        // action type and the required module always come from that default entry,
                        // and only the key and modifiers come from the XML.
                        if (!PMConstants.DefaultKeyboardShortcuts.TryGetValue(moduleActionID, out KeyboardShortcutInfo ksi)) continue;

                        // Key and modifiers start as None, so an empty or unconvertible attribute
                        // yields a shortcut with no key or no modifiers rather than the default
                        // gesture.
                        Key key = Key.None; ModifierKeys modifiers = ModifierKeys.None; ShortcutActionType actType = ksi.Gesture.Type; Shared.Enumerations.ModuleType modFlag = ksi.ModuleRequired;

                        var keyLink = item.AttributeValueOrEmpty(PMConstants.XmlKeyTag);
                        if (!keyLink.IsEmpty()) {
                            var keyValue = m_keyConverter.ConvertFromString(keyLink);
                            if (keyValue != null) key = (Key)keyValue;
                        }

                        var modLink = item.AttributeValueOrEmpty(PMConstants.XmlModifiersTag);
                        if (!modLink.IsEmpty()) {
                            var modValue = m_keyModifierConverter.ConvertFromString(modLink);
                            if (modValue != null) modifiers = (ModifierKeys)modValue;
                        }

                        cc.Input.Shortcuts.Add(moduleActionID,  new KeyboardShortcutInfo(new AnyKeyGesture(key, modifiers, actType) , modFlag));
                    }
                }

                // When the input section is absent, or every action was skipped, the shortcut
                // table becomes the default table.
                if (cc.Input.Shortcuts.Count == 0) cc.Input.Shortcuts = PMConstants.DefaultKeyboardShortcuts;


                //Show user macros
                var internalMacros = (doc?.Element(PMConstants.XmlBaseElementTag)).ElementOrEmpty(PMConstants.XmlInternalMacrosTag);
                // Visibility is read before the null check, with true as the fallback, so a
                // missing macros section still shows user macros.
                cc.Macros.ShowUserMacros = HelperMethods.StringToBoolean(internalMacros.AttributeValueOrEmpty(PMConstants.XmlVisibleTag), true);

                if (internalMacros.IsNotNull()) {

                    var userMacros = internalMacros.Descendants(PMConstants.XmlMacroTag).ToList();
                    // Macro ids are assigned here from 0 in document order. They are not read from
                    // the XML, so reordering elements renumbers the macros.
                    int i = 0;
                    foreach (var macro in userMacros)
                    {
                        // The name and command are taken as they are. Empty attributes produce
                        // macros with empty text.
                        cc.Macros.UserMacros.Add(new UserMacro(i++, macro.AttributeValueOrEmpty(PMConstants.XmlNameTag), macro.AttributeValueOrEmpty(PMConstants.XmlCommandTag)));
                    }

                }

                // The defaults are used only when no Macro element exists at all.
                if (cc.Macros.UserMacros.Count == 0) cc.Macros.UserMacros = GetDefaultUserMacros();

                var pluginsElement = (doc?.Element(PMConstants.XmlBaseElementTag)).ElementOrEmpty(PMConstants.XmlPluginsTag);


                if (pluginsElement.IsNotNull()) {
                    var plugins = pluginsElement.Descendants(PMConstants.XmlPluginTag).ToList();

                    foreach (var plugEl in plugins) {   
                        IPluginContext plug = new PluginContext();
                        plug.UniqueID = plugEl.AttributeValueOrEmpty(PMConstants.XmlIdTag);
                        plug.Name = plugEl.AttributeValueOrEmpty(PMConstants.XmlNameTag);
                        // The Version attribute holds a version string. The deduplication step below
                        // parses it with System.Version, for example "1.2.10" > "1.2.9".
                        plug.Version = plugEl.AttributeValueOrEmpty(PMConstants.XmlVersionTag);
                        var plugAct = HelperMethods.StringToBoolean(plugEl.AttributeValueOrEmpty(PMConstants.XmlIsActiveTag));
                        // Whether two plugin entries count as the same key depends on
                        // PluginContext's equality. Repeats that match an existing key are
                        // ignored, and the first activity flag wins.
                        if (!cc.Plugins.PluginsActivity.ContainsKey(plug)) cc.Plugins.PluginsActivity.Add(plug, plugAct);
                    }
                }
                if (cc.Plugins.PluginsActivity.Count  > 0) {
                    var mostRecentPlugins = new Dictionary<string, string>();

                    // First pass: the highest version seen for each plugin name is recorded. If
                    // the name "A" appears with "1.5" and then "2.0", the map ends with "A" mapped
                    // to "2.0", whichever order they came in.
                    foreach (var plugin in cc.Plugins.PluginsActivity) {
                        if (mostRecentPlugins.ContainsKey(plugin.Key.Name)) {
                            // This compares versions numerically, not as text. A Version that is not
                            // a valid version string makes the Version constructor throw, and this
                            // method does not catch that exception.
                            if (new Version(plugin.Key.Version).CompareTo(new Version(mostRecentPlugins[plugin.Key.Name])) > 0) mostRecentPlugins[plugin.Key.Name] = plugin.Key.Version; 
                        }
                        else {
                            mostRecentPlugins.Add(plugin.Key.Name, plugin.Key.Version);
                        }
                    }

                    // Second pass: only entries whose version text equals the recorded highest
                    // version for their name are kept. Entries that share both name and version
                    // text all survive.
                    cc.Plugins.PluginsActivity = cc.Plugins.PluginsActivity.Where(pa => mostRecentPlugins.Keys.Contains(pa.Key.Name) && pa.Key.Version == mostRecentPlugins[pa.Key.Name]).ToDictionary(pa=>pa.Key, pa=> pa.Value);
                }

                //Load loaded modules configuration
                var loadedModules = (doc?.Element(PMConstants.XmlBaseElementTag)).ElementOrEmpty(PMConstants.XmlModulesTag);

                // Without a modules section the method returns here, still inside the lock, which
                // the lock statement releases. Everything parsed so far is kept.
                if (!loadedModules.IsNotNull()) return cc;

                var moduleElements = loadedModules.Descendants(PMConstants.XmlModuleTag).ToList();

                foreach (var modElement in moduleElements) {
                    // The Name attribute must parse as a ModuleType. Numeric text is also accepted
                    // by Enum.TryParse.
                    if (!Enum.TryParse(modElement.AttributeValueOrEmpty(PMConstants.XmlNameTag), out Shared.Enumerations.ModuleType modProcessType)) continue;

                        // Only modules already present in cc.Modules.Entities are updated, and
                        // they are changed in place. Module elements for other types are ignored.
                        if (!cc.Modules.Entities.TryGetValue(modProcessType, out ModuleEntity mod)) continue;

                        // LastUsedProcess is set before the index is parsed, so it is kept even
                        // when the index below is missing or unparseable.
                        mod.LastUsedProcess = modElement.ElementOrEmpty(PMConstants.XmlProcessNameTag).Value;

                        if (!long.TryParse(modElement.ElementOrEmpty(PMConstants.XmlIndex).Value, out long arrayIdx)) continue;

                        // The parsed long is cast straight to UserControlVisibility. The value is
                        // not checked against the enum's members.
                        mod.ExpandedParts = (UserControlVisibility)arrayIdx;
                }

            }
            // Reached when the modules section was processed. Every other successful path returns
            // the same cc object, filled to the point it reached.
            return cc;
        }
    }
}
