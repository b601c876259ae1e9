using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Xml.Linq;
using Common.Helpers.Methods;
using Shared.Core;
using Shared.Models;
using Ui.Constants;
using Ui.Core;
using Ui.Models;

// ReSharper disable All

namespace Ui.XmlConfiguration
{
    /// <summary>
    /// XmlConfiguration about Application, Machine
    /// </summary>
    public partial class XmlConfig
    {
        /// <summary>
        /// One command of the G-code initialization string: the code (group 1), then its
        /// parameters as letter (group 2) and number (group 3) pairs, e.g. "G92 X0 Y10.5".
        /// </summary>
        private static readonly Regex GCodeInitStringRegex = new Regex(
            @"\b(G\d+(?:\.\d+)?|M\d+|IDX|F|K|R)(?![\d.])(?:\s*([A-FH-LN-Z])\s*(-?\d+(?:\.\d+)?))*",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Parse's Initial GCode Commands given to the controller during connect
        /// The Init string may contain operations like adding,setting and removing commands
        /// This function returns the effective set of initial commands taking care of those operations
        /// Returns a default set of Commands if param is null/empty
        /// </summary>
        /// <param name="initString">Init string given by the user</param>
        /// <param name="controls">Access to the current PmControls</param>
        /// <returns>effective List of InitParams</returns>
        public ObservableCollection<InitStringParam> ParseGCodeInitString(string initString,PmControls controls)
        {
            //Default initialization params
            var initParams = new ObservableCollection<InitStringParam>()
                               {
                                   new InitStringParam(PMConstants.G21Code, false, ParamGroup.ModalMotionMode),
                                   new InitStringParam(PMConstants.G20Code, false, ParamGroup.ModalMotionMode),
                                   new InitStringParam(PMConstants.G17Code, false, ParamGroup.WorkPlane),
                                   new InitStringParam(PMConstants.G18Code, false, ParamGroup.WorkPlane),
                                   new InitStringParam(PMConstants.G19Code, false, ParamGroup.WorkPlane),
                                   new InitStringParam(PMConstants.M49Code, false, ParamGroup.LengthUnit),
                                   new InitStringParam(PMConstants.M48Code, false, ParamGroup.LengthUnit),
                                   new InitStringParam(PMConstants.M40Code, false, ParamGroup.CutterRadius),
                                   new InitStringParam(PMConstants.M41Code, false, ParamGroup.CutterRadius),
                                   new InitStringParam(PMConstants.M42Code, false, ParamGroup.CutterRadius),
                                   new InitStringParam(PMConstants.G54Code, false, ParamGroup.CoordSystem),
                                   new InitStringParam(PMConstants.G55Code, false, ParamGroup.CoordSystem),
                                   new InitStringParam(PMConstants.G56Code, false, ParamGroup.CoordSystem),
                                   new InitStringParam(PMConstants.G57Code, false, ParamGroup.CoordSystem),
                                   new InitStringParam(PMConstants.G58Code, false, ParamGroup.CoordSystem),
                                   new InitStringParam(PMConstants.G59Code, false, ParamGroup.CoordSystem),
                                   new InitStringParam(PMConstants.G61Code, false, ParamGroup.PathMode),
                                   new InitStringParam(PMConstants.G61_1Code, false, ParamGroup.PathMode),
                                   new InitStringParam(PMConstants.G64Code, false, ParamGroup.PathMode),
                                   new InitStringParam(PMConstants.G92Code, false, ParamGroup.ModalMotionMode),
                                   new InitStringParam(PMConstants.FCode, false, ParamGroup.LinePositionMode),
                                   new InitStringParam(PMConstants.IdxCode, false, ParamGroup.LinePositionMode),
                                   new InitStringParam(PMConstants.KCode, false, ParamGroup.ArcPositionMode),
                                   new InitStringParam(PMConstants.RCode, false, ParamGroup.ArcPositionMode)
                               };
            // A null or empty string gives the full default list with every IsDefined false, so
            // callers always get the same set of codes and never null.
            if (string.IsNullOrEmpty(initString))
            {
                Logger.LogMessage("Returning default init params. Init string is empty", Logger.Level.Warning, "ParseGCodeInitString"); 
                return initParams;
            }
            //Find the first match
            Match match = GCodeInitStringRegex.Match(initString);
            //if none found just return the default set
            if (!match.Success)
            {
                // An input with no recognisable command is treated like an empty one, not as an
                // error.
                Logger.LogMessage(string.Format("No valid init string params/commands found in the input {0}",initString), Logger.Level.Warning, "ParseGCodeInitString");
                return initParams;
            }

            // Matches are applied in the order they appear in the string. Earlier IsDefined flags
            // are never cleared, so several codes from the same ParamGroup can all end up defined.
            while (match.Success)
            {
                string gCode = match.Groups[1].Value;
                // The loop does not stop at the first hit, so every entry whose Code equals the
                // captured text is updated.
                foreach(InitStringParam param in initParams)
                {
                    // The match ignores case, so "g54" and "G54" both select the same default
                    // entry. A code that is not in the default list is dropped without a warning.
                    if (param.Code.Equals(gCode,StringComparison.OrdinalIgnoreCase))
                    {
                        //found 
                        //Set defined = true always for code. It will either be an add/ set command
                        param.IsDefined = true;

                        if (match.Groups[2].Success)
                        {
                            // Groups 2 and 3 hold one capture per key/value pair, so the same
                            // index pairs a key with its value; this relies on the regex capturing
                            // both groups the same number of times.
                            for (int i = 0; i < match.Groups[2].Captures.Count; i++)
                            {
                                string key = match.Groups[2].Captures[i].Value;
                                // A value that does not parse becomes
                                // PMConstants.DoubleDefaultValue instead of throwing, so a bad
                                // number still marks the key as present.
                                double value = HelperMethods.GetDouble(match.Groups[3].Captures[i].Value,
                                                                       PMConstants.DoubleDefaultValue);
                                // The indexer adds the key or overwrites it, so if a key repeats
                                // for the same code, the last value in the init string wins.
                                param.Parameters[key] = value;
                            }
                            
                        }
                    }
                }
                //Get the next match
                match = match.NextMatch();
            }

            return initParams;
        }

        /// <summary>
        /// Parses the ServerDiscovery Response message and forms a List of Serverinfo
        /// </summary>
        /// <param name="Descriptors">List of descriptors</param>
        /// <returns></returns>
        internal List<ServerInfo> AddServerInfoFromDescriptorsMessage(List<ServerDescriptor> Descriptors)
        {
            var serverInfos = new List<ServerInfo>();
            // An empty list returns an empty result; a null list throws here instead of being
            // treated as empty.
            if(Descriptors.Count <= 0)
            {
                return serverInfos;
            }

            foreach (var descriptor in Descriptors)
            {
                var info = new ServerInfo();
                // The descriptor is an '&'-separated record read by position: name, version, port,
                // clients connected. Any fields past those four are ignored.
                var parsedDescriptors = descriptor.Descriptor.Split('&');
                // Records with fewer than PMConstants.ServerDescriptorsCount fields are skipped
                // silently, so one malformed reply does not stop the rest of the list from being
                // built.
                if (parsedDescriptors.Length >= PMConstants.ServerDescriptorsCount)
                {
                    info.IpAddress = descriptor.IpAddress;
                    info.DnsName = descriptor.DnsName;
                    info.Name = parsedDescriptors[0];
                    info.Version = parsedDescriptors[1];
                    // A port or client count that does not parse becomes 0, so a server can be
                    // listed with port 0.
                    info.Port = HelperMethods.GetInt32(parsedDescriptors[2], 0);
                    info.ClientsConnected = HelperMethods.GetInt32(parsedDescriptors[3], 0);
                    serverInfos.Add(info);
                }
            }
            return serverInfos;
        }

        /// <summary>
        /// Creates the xml element of a keyboard shortcut
        /// </summary>
        private XElement GetXElementFromKeyboardShortcutDictionary(
            KeyValuePair<CompositeID, KeyboardShortcutInfo> shortcutDesc)
        {
            // The attribute names, including the "HotKeyModifer" spelling, form the stored
            // settings format, and renaming them would stop existing entries from matching.
            return new XElement("Shortcut",
                                new XAttribute("CommandID", shortcutDesc.Key.ToString()),
                                new XAttribute("HotKey",shortcutDesc.Value.Gesture.Key.ToString()),
                                new XAttribute("HotKeyModifer", m_keyModifierConverter.ConvertToString(shortcutDesc.Value.Gesture.Modifiers)));
        }

        static XmlConfig()
        {
            // Created once in the static constructor, so every instance shares the same object
            // before any instance member can use it.
            m_objLock = new object();
        }
    }
}
