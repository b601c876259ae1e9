/*
 * Imports and exports server settings as XML text. Import loads a file through GetSettingsDocument
 * and rejects it unless its root version attribute parses to ServerSettingsVersion.Current. It
 * then merges the file with the live settings in m_pmControls.ServerSettings: the device network
 * attributes and several server elements are replaced by the current values, and the remaining
 * server elements are added only when the file lacks them. Import and export both pass through
 * FormatSettings, which stamps the current version on the root, so a file exported here carries
 * the version that import expects. Export writes the text with WriteSettings and reports success
 * as a bool.
 */
using System;
using System.Xml.Linq;
using Common.ExtensionMethods;
using Shared;
using Shared.Core;
using Ui.XmlConfiguration.Models;

namespace Ui.XmlConfiguration
{
    using Ui.Core;

    public partial class XmlConfig
    {
        /// <summary>
        /// Returns the merged settings as text, or an empty string when the file can't be read, has
        /// another version, or any step throws. Callers can't tell these failures apart from the
        /// return value, only from the log.
        /// </summary>
        public string ImportServerSettings(string filePath)
        {
            try
            {
                ServerSettingsVersion version;
                // GetSettingsDocument returns null for the read and XML errors it catches. It
                // leaves version as Unknown when the attribute is absent or is not a defined
                // member, and either case ends the import below.
                XDocument doc = GetSettingsDocument(out version, filePath);

                // The version must equal Current exactly. A file with any other defined version is
                // rejected, not converted.
                if (doc == null || version != ServerSettingsVersion.Current)
                {
                    Logger.Log(Resources.Strings.Log_ImportServerSettingsFailed, Shared.Core.Logger.Level.Warning);
                    return string.Empty;
                }

                // The ip, mask and gate attributes are added when missing and overwritten
                // otherwise, so the returned text carries the current device address, mask and
                // gateway whatever the file held.
                var deviceDoc = doc.Root.ElementOrEmpty(Resources.Strings.XmlNode_Device);

                if (!deviceDoc.IsEmpty())
                {
                    if (deviceDoc.Attribute(Resources.Strings.XmlAttrkey_Ip) == null)
                        deviceDoc.Add(new XAttribute(Resources.Strings.XmlAttrkey_Ip, m_pmControls.ServerSettings.Device.CurDeviceIp));
                    else
                        deviceDoc.Attribute(Resources.Strings.XmlAttrkey_Ip).SetValue(m_pmControls.ServerSettings.Device.CurDeviceIp);

                    if (deviceDoc.Attribute(Resources.Strings.XmlAttrkey_Mask) == null)
                        deviceDoc.Add(new XAttribute(Resources.Strings.XmlAttrkey_Mask, m_pmControls.ServerSettings.Device.CurDeviceMask));
                    else
                        deviceDoc.Attribute(Resources.Strings.XmlAttrkey_Mask).SetValue(m_pmControls.ServerSettings.Device.CurDeviceMask);

                    if (deviceDoc.Attribute(Resources.Strings.XmlAttrkey_Gate) == null)
                        deviceDoc.Add(new XAttribute(Resources.Strings.XmlAttrkey_Gate, m_pmControls.ServerSettings.Device.CurDeviceGate));
                    else
                        deviceDoc.Attribute(Resources.Strings.XmlAttrkey_Gate).SetValue(m_pmControls.ServerSettings.Device.CurDeviceGate);
                }

                // Server elements fall into two groups. DeviceLastUsed through ThcLastUsed are
                // overwritten with the current values or created from them, so the imported file
                // never changes them. From PrepMoveStrategy on, a value is added from the current
                // settings only when the file lacks that element, so the file's own values win and
                // gaps are filled from the live settings.
                var serverDoc = doc.Root.ElementOrEmpty(Resources.Strings.XmlNode_Server);

                if (!serverDoc.IsEmpty())
                {
                    if (!serverDoc.ElementOrEmpty(Resources.Strings.XmlNode_DeviceLastUsed).IsEmpty())
                        serverDoc.Element(Resources.Strings.XmlNode_DeviceLastUsed).SetValue(m_pmControls.ServerSettings.Server.DeviceLastUsed);
                    else
                        serverDoc.Add(new XElement(Resources.Strings.XmlNode_DeviceLastUsed, m_pmControls.ServerSettings.Server.DeviceLastUsed));

                    if (!serverDoc.ElementOrEmpty(Resources.Strings.XmlNode_ClientPort).IsEmpty())
                        serverDoc.Element(Resources.Strings.XmlNode_ClientPort).SetValue(m_pmControls.ServerSettings.Server.ClientPort.ToString());
                    else
                        serverDoc.Add(new XElement(Resources.Strings.XmlNode_ClientPort, m_pmControls.ServerSettings.Server.ClientPort.ToString()));

                    if (!serverDoc.ElementOrEmpty(Resources.Strings.XmlNode_DevicePins).IsEmpty())
                        serverDoc.Element(Resources.Strings.XmlNode_DevicePins).SetValue(m_pmControls.ServerSettings.Server.DevicePins);
                    else
                        serverDoc.Add(new XElement(Resources.Strings.XmlNode_DevicePins, m_pmControls.ServerSettings.Server.DevicePins));

                    if (!serverDoc.ElementOrEmpty(Resources.Strings.XmlNode_SrvName).IsEmpty())
                        serverDoc.Element(Resources.Strings.XmlNode_SrvName).SetValue(m_pmControls.ServerSettings.Server.SrvName);
                    else
                        serverDoc.Add(new XElement(Resources.Strings.XmlNode_SrvName, m_pmControls.ServerSettings.Server.SrvName));

                    if (!serverDoc.ElementOrEmpty(Resources.Strings.XmlNode_CurDevLicenseRequestKey).IsEmpty())
                        serverDoc.Element(Resources.Strings.XmlNode_CurDevLicenseRequestKey).SetValue(m_pmControls.ServerSettings.Server.CurDevLicenseRequestKey);
                    else
                        serverDoc.Add(new XElement(Resources.Strings.XmlNode_CurDevLicenseRequestKey, m_pmControls.ServerSettings.Server.CurDevLicenseRequestKey));

                    if (!serverDoc.ElementOrEmpty(Resources.Strings.XmlNode_ThcLastUsed).IsEmpty())
                        serverDoc.Element(Resources.Strings.XmlNode_ThcLastUsed).SetValue(m_pmControls.ServerSettings.Server.ThcLastUsed);
                    else
                        serverDoc.Add(new XElement(Resources.Strings.XmlNode_ThcLastUsed, m_pmControls.ServerSettings.Server.ThcLastUsed));

                    // Enum settings are stored as their integer value rather than the member name,
                    // matching how the version attribute is written.
                    if (serverDoc.ElementOrEmpty(Resources.Strings.XmlNode_PrepMoveStrategy).IsEmpty())
                        serverDoc.Add(new XElement(Resources.Strings.XmlNode_PrepMoveStrategy, ((int)m_pmControls.ServerSettings.Server.PrepMoveStrategy).ToString()));

                    // bool.ToString writes "True" or "False".
                    if (serverDoc.ElementOrEmpty(Resources.Strings.XmlNode_UseSafeZ).IsEmpty())
                        serverDoc.Add(new XElement(Resources.Strings.XmlNode_UseSafeZ, m_pmControls.ServerSettings.Server.UseSafeZ.ToString()));

                    // Decimal values use System.Globalization.CultureInfo.InvariantCulture, so the separator written
                    // does not depend on the locale of the machine doing the import.
                    if (serverDoc.ElementOrEmpty(Resources.Strings.XmlNode_SafeZHeight).IsEmpty())
                        serverDoc.Add(new XElement(Resources.Strings.XmlNode_SafeZHeight, m_pmControls.ServerSettings.Server.SafeZHeight.ToString(System.Globalization.CultureInfo.InvariantCulture)));

                    if (serverDoc.ElementOrEmpty(Resources.Strings.XmlNode_IgnoreToolchange).IsEmpty())
                        serverDoc.Add(new XElement(Resources.Strings.XmlNode_IgnoreToolchange, m_pmControls.ServerSettings.Server.IgnoreToolchange.ToString()));

                    if (serverDoc.ElementOrEmpty(Resources.Strings.XmlNode_FiringSparkDelay).IsEmpty())
                        serverDoc.Add(new XElement(Resources.Strings.XmlNode_FiringSparkDelay, m_pmControls.ServerSettings.Server.FiringSparkPrepDelay.ToString(System.Globalization.CultureInfo.InvariantCulture)));

                    if (serverDoc.ElementOrEmpty(Resources.Strings.XmlNode_FiringDelay).IsEmpty())
                        serverDoc.Add(new XElement(Resources.Strings.XmlNode_FiringDelay, m_pmControls.ServerSettings.Server.FiringSparkDelay.ToString(System.Globalization.CultureInfo.InvariantCulture)));

                    if (serverDoc.ElementOrEmpty(Resources.Strings.XmlNode_ProbingPlateHeight).IsEmpty())
                        serverDoc.Add(new XElement(Resources.Strings.XmlNode_ProbingPlateHeight, m_pmControls.ServerSettings.Server.ProbingPlateHeight.ToString(System.Globalization.CultureInfo.InvariantCulture)));

                    if (serverDoc.ElementOrEmpty(Resources.Strings.XmlNode_ProbingSpeed).IsEmpty())
                        serverDoc.Add(new XElement(Resources.Strings.XmlNode_ProbingSpeed, m_pmControls.ServerSettings.Server.ProbingSpeed.ToString(System.Globalization.CultureInfo.InvariantCulture)));

                    if (serverDoc.ElementOrEmpty(Resources.Strings.XmlNode_G92Persistence).IsEmpty())
                        serverDoc.Add(new XElement(Resources.Strings.XmlNode_G92Persistence, m_pmControls.ServerSettings.Server.G92Persistence));

                    if (serverDoc.ElementOrEmpty(Resources.Strings.XmlNode_SafeZType).IsEmpty())
                        serverDoc.Add(new XElement(Resources.Strings.XmlNode_SafeZType, ((int)m_pmControls.ServerSettings.Server.SafeZType).ToString()));

                    if (serverDoc.ElementOrEmpty(Resources.Strings.XmlNode_MaxCacheSize).IsEmpty())
                        serverDoc.Add(new XElement(Resources.Strings.XmlNode_MaxCacheSize, m_pmControls.ServerSettings.Server.MaxCacheSize.ToString()));

                    if (serverDoc.ElementOrEmpty(Resources.Strings.XmlNode_ProbingTipDiameter).IsEmpty())
                        serverDoc.Add(new XElement(Resources.Strings.XmlNode_ProbingTipDiameter, m_pmControls.ServerSettings.Server.ProbingTipDiameter.ToString(System.Globalization.CultureInfo.InvariantCulture)));

                    if (serverDoc.ElementOrEmpty(Resources.Strings.XmlNode_RateOfSearching).IsEmpty())
                        serverDoc.Add(new XElement(Resources.Strings.XmlNode_RateOfSearching, m_pmControls.ServerSettings.Server.ProbingSearchingStep.ToString(System.Globalization.CultureInfo.InvariantCulture)));

                    if (serverDoc.ElementOrEmpty(Resources.Strings.XmlNode_GeneralProbingHeight).IsEmpty())
                        serverDoc.Add(new XElement(Resources.Strings.XmlNode_GeneralProbingHeight, m_pmControls.ServerSettings.Server.GeneralProbingHeight.ToString(System.Globalization.CultureInfo.InvariantCulture)));
                }
            
                // Only the in-memory document is stamped and serialized. The file on disk is left
                // unchanged, and the caller receives the merged text.
                return FormatSettings(doc);
            }
            catch (Exception ex)
            {
                // Exceptions not filtered by GetSettingsDocument, or thrown while merging, are
                // logged at Error level rather than Warning and fall through to the empty return
                // below.
                Logger.Log(ex, Shared.Core.Logger.Level.Error);
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds the document from config through CreateServerConfigDocument, stamps the current
        /// version and writes it. Returns false when the text is empty or the write fails.
        /// </summary>
        public bool ExportServerSettings(ServerConfig config, string fileName)
        {
            return WriteSettings(FormatSettings(config), fileName);
        }

        /// <summary>
        /// Name of the root attribute that holds the format version of a server settings file.
        /// </summary>
        private const string SettingsVersionAttribute = "version";

        /// <summary>
        /// Loads a server settings file and reads its format version. Returns null when the file
        /// can't be read or isn't XML.
        /// </summary>
        private XDocument GetSettingsDocument(out ServerSettingsVersion version, string filePath)
        {
            // Assigned first because an out parameter must be set on every path, including the
            // catch that returns null.
            version = ServerSettingsVersion.Unknown;
            try
            {
                var doc = XDocument.Load(filePath);
                // Enum.TryParse accepts either a member name or a numeric string. A number with no
                // matching member still parses, so IsDefined rejects it and version stays Unknown.
                // When the root is null, TryParse receives null and fails.
                if (Enum.TryParse(doc.Root?.AttributeValueOrEmpty(SettingsVersionAttribute), out ServerSettingsVersion fileVersion)
                    && Enum.IsDefined(typeof(ServerSettingsVersion), fileVersion))
                {
                    version = fileVersion;
                }

                // The document is returned even when the version is Unknown, and the caller
                // decides whether to reject it.
                return doc;
            }
            catch (Exception ex) when (ex is System.IO.IOException || ex is UnauthorizedAccessException || ex is System.Xml.XmlException || ex is ArgumentException || ex is NotSupportedException)
            {
                // Only I/O, access, XML-parse, bad-argument and unsupported-path errors become a
                // null result here. Any other exception propagates to the caller's catch.
                Logger.Log(ex, Shared.Core.Logger.Level.Warning);
                return null;
            }
        }

        /// <summary>
        /// Stamps the document with the current format version and returns it as indented text.
        /// </summary>
        private static string FormatSettings(XDocument doc)
        {
            // SetAttributeValue replaces an existing version attribute. The integer form lets a
            // later load read it through TryParse's numeric path. A document with no root is left
            // unstamped.
            doc.Root?.SetAttributeValue(SettingsVersionAttribute, (int)ServerSettingsVersion.Current);
            // XDocument.ToString produces indented XML without the XML declaration.
            return doc.ToString();
        }

        /// <summary>
        /// The server configuration as the text of a settings file.
        /// </summary>
        private string FormatSettings(ServerConfig config)
        {
            // CreateServerConfigDocument builds the document, and the XDocument overload then adds
            // the version and serializes it.
            return FormatSettings(CreateServerConfigDocument(config));
        }

        /// <summary>
        /// Writes settings text to a file. Returns false when there is nothing to write or the file
        /// can't be written.
        /// </summary>
        private static bool WriteSettings(string settings, string fileName)
        {
            // Null or empty text counts as failure, so no empty settings file is created.
            if (string.IsNullOrEmpty(settings))
                return false;

            try
            {
                // Replaces any existing file at fileName. Encoding.UTF8 makes File.WriteAllText
                // emit a byte order mark before the text.
                System.IO.File.WriteAllText(fileName, settings, System.Text.Encoding.UTF8);
                return true;
            }
            catch (Exception ex) when (ex is System.IO.IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                // Listed write failures are logged and reported through the false result instead
                // of being thrown. Other exception types still propagate to the caller of
                // ExportServerSettings.
                Logger.Log(ex, Shared.Core.Logger.Level.Error);
                return false;
            }
        }
    }
}
