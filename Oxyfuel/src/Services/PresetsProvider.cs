/*
 * Keeps oxyfuel cutting presets in an XML file whose PmPresets root holds a Presets list of Preset
 * elements, one attribute per setting, plus a ProgramParameters element. Reads go through Load,
 * which opens the file under a static lock and passes the document through AdjustXml. The editing
 * methods then change that XDocument in memory and write the whole document back with SaveToFile
 * under the same lock. Nothing is cached, so each call re-reads the file, and presets are matched
 * by their Name attribute. Failures are mostly logged and turned into null, false or an incomplete
 * flag, but exceptions that Logger.IsCritical flags are rethrown.
 */
#region namespace

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Common.Collections;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using Oxyfuel.Models;
using Shared.Core;
using Shared.Enumerations;
using Ui.Constants;
using Ui.Core;
using GalaSoft.MvvmLight.Ioc;

#endregion

namespace Oxyfuel.Services
{
    /// <summary>
    ///   Handles the presets XML file.
    /// </summary>
    internal class PresetsProvider
    {
        #region Static Fields

        /// <summary>
        ///   A lock object used when load and saving XML file.
        /// </summary>
        private static readonly object LockObject;

        /// <summary>
        ///   The name of the oxyfuel presets file in the working directory (the plasma module keeps
        ///   its presets in another layout, in PMConstants.ClientPlasmaPresetLibFileName).
        /// </summary>
        internal const string PresetsFileName = "OxyfuelPresetLib.xml";

        #endregion

        #region Fields

        /// <summary>
        ///   Holds the value of the <see cref="XmlFile" /> property.
        /// </summary>
        private readonly string _xmlFile;

        #endregion

        #region Static Constructors

        /// <summary>
        ///   Initializes static members of the <see cref="PresetsProvider" /> class.
        /// </summary>
        [DebuggerStepThrough]
        static PresetsProvider()
        {
            // The lock is static, so every PresetsProvider instance in the process serializes its
            // file reads and writes on this one object, even when the instances point at different
            // files.
            LockObject = new object();
        }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="PresetsProvider" /> class.
        /// </summary>
        [DebuggerStepThrough]
        internal PresetsProvider()
            : this(Path.Combine(SimpleIoc.Default.GetInstance<PmControls>().WorkingDirectory, PresetsFileName))
        {
            // The file name is this module's own and the directory comes from the PmControls
            // instance in the IoC container, so that instance must be registered before this
            // provider is created.
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="PresetsProvider" /> class over the given file.
        /// </summary>
        /// <param name="xmlFile"> The presets file. </param>
        internal PresetsProvider(string xmlFile)
        {
            // The path is stored as given and is checked only when Load runs, which throws
            // ArgumentException for null or empty. SaveToFile always writes to this path, even
            // when the document came from another file, as in DoImport.
            this._xmlFile = xmlFile;
        }

        #endregion

        #region Properties

        /// <summary>
        ///   Gets the source XML file.
        /// </summary>
        internal string XmlFile
        {
            // Every save goes to this path, and every read except the first one in DoImport reads
            // from it.
            [DebuggerStepThrough] get { return this._xmlFile; }
        }

        #endregion

        #region Methods

        /// <summary>
        ///   Creates the preset XML element.
        /// </summary>
        /// <param name="preset"> The preset. </param>
        /// <returns> </returns>
        private static XElement CreatePresetXmlElement(OxyPreset preset)
        {
            // Builds one Preset element in the layout that GetPresets reads back by attribute
            // name, so attribute order doesn't matter. The double settings are passed as objects,
            // so XAttribute formats them with XmlConvert, which doesn't depend on culture;
            // Thickness is formatted with InvariantCulture explicitly. Created and Modified use
            // DateTime.ToString() in the current culture. XAttribute rejects a null value, so a
            // null Name or Material makes this throw ArgumentNullException.
            var presetElement = new XElement(
                "Preset",
                new XAttribute("Name", preset.Metadata.Name),
                new XAttribute("PresetType", preset.Metadata.PresetType.ToString()),
                new XAttribute("DistanceUnits", preset.Metadata.DistanceUnits.ToString()),
                new XAttribute("IsDefaultSetup", preset.Metadata.IsDefaultSetup.ToString()),
                new XAttribute("Thickness", preset.Metadata.Thickness.ToString(CultureInfo.InvariantCulture)),
                new XAttribute("Material", preset.Metadata.Material),
                new XAttribute("Created", preset.Metadata.Created.ToString()),
                new XAttribute("Modified", preset.Metadata.Modified.ToString()),
                new XAttribute("CuttingFeed", preset.CuttingFeed),
                new XAttribute("ProbeStartHeight", preset.ProbeStartHeight),
                new XAttribute("ProbeFeed", preset.ProbeFeed),
                new XAttribute("CuttingHeight", preset.CuttingHeight),
                new XAttribute("RapidHeight", preset.RapidHeight),
                new XAttribute("ProbeRadius", preset.ProbeRadius),
                new XAttribute("NozzleHeight", preset.NozzleHeight),
                new XAttribute("RegDelay", preset.RegDelay),
                new XAttribute("RegSpeed", preset.RegSpeed),
                new XAttribute("PipeDiameter", preset.PipeDiameter),
                new XAttribute("ArcSlowdownRadius", preset.ArcSlowdownRadius),
                new XAttribute("ArcSlowdownPercent", preset.ArcSlowdownPercent),
                new XAttribute("PreheatDelay", preset.PreheatDelay),
                new XAttribute("BurningDelay", preset.BurningDelay),
                new XAttribute("CutOffDelay", preset.CutOffDelay),
                new XAttribute("PreheatOffDelay", preset.PreheatOffDelay));

            return presetElement;
        }

        /// <summary>
        ///   Creates the presets file when it cannot be loaded, otherwise updates it.
        /// </summary>
        internal void EnsurePresetsFile()
        {
            // Load returns null for a missing, unreadable or malformed file. In any of these cases
            // a new file is written over whatever sits at XmlFile. A readable file is loaded a
            // second time inside UpdatePresetsFile.
            try
            {
                if (this.Load(this.XmlFile) == null)
                {
                    this.CreatePresetsFile();
                }
                else
                {
                    this.UpdatePresetsFile();
                }
            }
            catch (Exception ex)
            {
                // Exceptions that Logger.IsCritical flags are rethrown. Any other exception,
                // including the ArgumentException that Load raises for an empty path, is logged at
                // Error and the method returns normally.
                if (Logger.IsCritical(ex))
                {
                    throw;
                }
                Logger.Log(ex, Logger.Level.Error);
            }
        }

        /// <summary>
        ///   Creates a new presets file.
        /// </summary>
        private void CreatePresetsFile()
        {
            var presets = new List<OxyPreset>();

            Logger.LogMessage(string.Format("Creating the presets file with {0} presets.", presets.Count),
                              Logger.Level.Fatal,
                              "Presets");

            // The new document has the PmPresets root with a Presets element, holding one Preset
            // per list entry, followed by an empty ProgramParameters element. GetPresets and the
            // editing methods look only under PmPresets/Presets. The inline element carries the
            // same attributes as CreatePresetXmlElement in a different order, except that a null
            // Name is written as an empty string instead of throwing.
            var doc = new XDocument(
                new XDeclaration("1.0", "utf-8", null),
                new XElement(
                    "PmPresets",
                    new XElement(
                        "Presets",
                        presets.Select(
                            preset => new XElement(
                                "Preset",
                                new XAttribute("Name", preset.Metadata.Name ?? string.Empty),
                                new XAttribute("PresetType", preset.Metadata.PresetType.ToString()),
                                new XAttribute("DistanceUnits", preset.Metadata.DistanceUnits.ToString()),
                                new XAttribute("IsDefaultSetup", preset.Metadata.IsDefaultSetup.ToString()),
                                new XAttribute("Thickness", preset.Metadata.Thickness.ToString(CultureInfo.InvariantCulture)),
                                new XAttribute("Material", preset.Metadata.Material),
                                new XAttribute("Created", preset.Metadata.Created.ToString()),
                                new XAttribute("Modified", preset.Metadata.Modified.ToString()),
                                new XAttribute("CuttingFeed", preset.CuttingFeed),
                                new XAttribute("ProbeStartHeight", preset.ProbeStartHeight),
                                new XAttribute("ProbeFeed", preset.ProbeFeed),
                                new XAttribute("CuttingHeight", preset.CuttingHeight),
                                new XAttribute("RapidHeight", preset.RapidHeight),
                                new XAttribute("ProbeRadius", preset.ProbeRadius),
                                new XAttribute("NozzleHeight", preset.NozzleHeight),
                                new XAttribute("RegDelay", preset.RegDelay),
                                new XAttribute("RegSpeed", preset.RegSpeed),
                                new XAttribute("PipeDiameter", preset.PipeDiameter),
                                new XAttribute("PreheatDelay", preset.PreheatDelay),
                                new XAttribute("BurningDelay", preset.BurningDelay),
                                new XAttribute("CutOffDelay", preset.CutOffDelay),
                                new XAttribute("PreheatOffDelay", preset.PreheatOffDelay),
                                new XAttribute("ArcSlowdownRadius", preset.ArcSlowdownRadius),
                                new XAttribute("ArcSlowdownPercent", preset.ArcSlowdownPercent)))),
                    new XElement("ProgramParameters")));

            // SaveToFile opens the file with FileMode.Create, so any existing file at XmlFile,
            // including one Load could not parse, is replaced.
            this.SaveToFile(doc);

            Logger.LogMessage(string.Format("The presets file was saved to {0}.", this.XmlFile),
                              Logger.Level.Fatal,
                              "Presets");
        }

        /// <summary>
        ///   Adds the missing presets to the existing presets file.
        /// </summary>
        private void UpdatePresetsFile()
        {
            var presets = new List<OxyPreset>();

            Logger.LogMessage(string.Format("Updating the presets file with {0} presets.", presets.Count),
                              Logger.Level.Fatal,
                              "Presets");

            // The document is loaded again here. EnsurePresetsFile only calls this method after a
            // successful load, and anything thrown below is caught there.
            XDocument doc = this.Load(this.XmlFile);

            // When Presets already has children, each list preset is checked against the existing
            // names before it is appended. When Presets is empty, the whole list is appended in
            // one call.
            if (doc.Element("PmPresets").Element("Presets").HasElements)
            {
                foreach (OxyPreset preset in presets)
                {
                    // The name match is ordinal and case-sensitive. Descendants scans every
                    // element under Presets, not only direct Preset children, so a nested element
                    // carrying the same Name also counts as present. For example, with A and B in
                    // the file, a list of B and C appends only C.
                    if (doc.Element("PmPresets").Element("Presets").Descendants().Any(
                        p => p.AttributeValueOrEmpty("Name").Equals(preset.Metadata.Name)))
                    {
                        continue;
                    }

                    XElement rootElement = doc.Element("PmPresets");
                    if (rootElement != null && rootElement.Element("Presets") != null)
                    {
                        rootElement.Element("Presets").Add(CreatePresetXmlElement(preset));
                    }
                }
            }
            else if (doc.Element("PmPresets") != null && doc.Element("PmPresets").Element("Presets") != null)
            {
                // Each list preset becomes an element through the CreatePresetXmlElement method
                // group, and the elements are added in list order.
                doc.Element("PmPresets").Element("Presets").Add(presets.Select(CreatePresetXmlElement));
            }

            // The document is written back even when nothing was added to it.
            this.SaveToFile(doc);

            Logger.LogMessage(string.Format("The presets file was saved to {0}.", this.XmlFile),
                              Logger.Level.Fatal,
                              "Presets");
        }

        /// <summary>
        ///   Returns a value indicating whether the source XML file can be loaded.
        /// </summary>
        /// <returns> </returns>
        internal bool IsXmlFileLoadable()
        {
            // Load returns null rather than throwing for I/O and parse failures, but an empty
            // XmlFile makes it throw ArgumentException, which is not caught here. A check can also
            // rewrite the file, because Load passes the document through AdjustXml.
            return this.Load(this.XmlFile) != null;
        }

        /// <summary>
        ///   Returns the oxyfuel presets read from the XML file.
        /// </summary>
        /// <param name="isComplete"> The value indicating whether the presets were read. </param>
        /// <returns> The presets. </returns>
        internal List<OxyPreset> GetPresets(out bool isComplete)
        {
            var presets = new List<OxyPreset>();

            // isComplete starts true and becomes false only when PmPresets is missing or an
            // exception is caught. A file whose PmPresets lacks a Presets element yields an empty
            // list that is still marked complete.
            isComplete = true;

            try
            {
                // When the file can't be loaded, Load returns null and the dereference on the next
                // line throws. The catch below then reports an empty, incomplete read.
                XDocument loaded = this.Load(this.XmlFile);

                if (loaded.Element("PmPresets") != null)
                {
                    XElement presetsElement = loaded.Element("PmPresets").Element("Presets");

                    if (presetsElement != null)
                    {
                        // Descendants matches Preset elements at any depth below Presets, in
                        // document order. The returned list therefore follows the file order that
                        // MovePreset arranges.
                        foreach (XElement preset in presetsElement.Descendants("Preset"))
                        {
                            PresetType presetType;

                            // Oxyfuel presets and the user presets the preset view model creates
                            // are read; presets of any other type, or with a PresetType that does
                            // not parse, are skipped without a log entry. Parsing ignores case.
                            if (Enum.TryParse(
                                preset.AttributeValueOrEmpty("PresetType"), true, out presetType)
                                && (presetType == PresetType.Oxyfuel || presetType == PresetType.UserPreset
                                    || presetType == PresetType.UserDefaults))
                            {
                                string name = preset.AttributeValueOrEmpty("Name");

                                DistanceUnits distanceUnits;
                                // An absent or unrecognized DistanceUnits falls back to Inches.
                                // Enum.TryParse also accepts a numeric string, even one that
                                // matches no defined member. A value written by
                                // DistanceUnits.ToString() parses back to the same member.
                                if (!Enum.TryParse(preset.AttributeValueOrEmpty("DistanceUnits"), true,
                                                   out distanceUnits))
                                {
                                    distanceUnits = DistanceUnits.Inches;
                                }

                                string material = preset.AttributeValueOrEmpty("Material");
                                // Thickness passes PMConstants.DoubleDefaultValue as its second
                                // argument. The settings built below each pass their own number
                                // instead.
                                double thickness = HelperMethods.GetDouble(preset.AttributeValueOrEmpty("Thickness"),
                                                                           PMConstants.DoubleDefaultValue);
                                bool isDefaultSetup =
                                    HelperMethods.StringToBoolean(preset.AttributeValueOrEmpty("IsDefaultSetup"));
                                DateTime created;
                                // TryParse uses the current culture, which matches the ToString()
                                // used when the date was written. An absent or unparseable date
                                // becomes the time of the read, so that value changes on every
                                // read until the preset is saved again.
                                if (!DateTime.TryParse(preset.AttributeValueOrEmpty("Created"), out created))
                                {
                                    created = DateTime.Now;
                                }

                                DateTime modified;
                                if (!DateTime.TryParse(preset.AttributeValueOrEmpty("Modified"), out modified))
                                {
                                    modified = DateTime.Now;
                                }

                                // Type and name go through the constructor; the other metadata
                                // fields are set through the initializer.
                                var presetMetadata = new OxyPresetMetadata(presetType, name)
                                {
                                    Created = created,
                                    Modified = modified,
                                    DistanceUnits = distanceUnits,
                                    IsDefaultSetup = isDefaultSetup,
                                    Material = material,
                                    Thickness = thickness
                                };

                                // Each setting passes its own number to GetDouble alongside the
                                // attribute text, for example 1000 for CuttingFeed and 0.5 for
                                // CutOffDelay. Changing one of these numbers has to be done here,
                                // because neither CreatePresetXmlElement nor SetPresets uses them.
                                var importedPreset = new OxyPreset(presetMetadata)
                                {
                                    CuttingFeed =
                                        HelperMethods.GetDouble(preset.AttributeValueOrEmpty("CuttingFeed"), 1000),
                                    ProbeStartHeight =
                                        HelperMethods.GetDouble(preset.AttributeValueOrEmpty("ProbeStartHeight"), 5),
                                    ProbeFeed =
                                        HelperMethods.GetDouble(preset.AttributeValueOrEmpty("ProbeFeed"), 500),
                                    CuttingHeight =
                                        HelperMethods.GetDouble(preset.AttributeValueOrEmpty("CuttingHeight"), 3.2),
                                    RapidHeight = HelperMethods.GetDouble(preset.AttributeValueOrEmpty("RapidHeight"), 15),
                                    ProbeRadius = HelperMethods.GetDouble(preset.AttributeValueOrEmpty("ProbeRadius"), 75),
                                    NozzleHeight =
                                        HelperMethods.GetDouble(preset.AttributeValueOrEmpty("NozzleHeight"), 0),
                                    RegDelay = HelperMethods.GetDouble(preset.AttributeValueOrEmpty("RegDelay"), 1),
                                    RegSpeed = HelperMethods.GetDouble(preset.AttributeValueOrEmpty("RegSpeed"), 300),
                                    PipeDiameter = HelperMethods.GetDouble(preset.AttributeValueOrEmpty("PipeDiameter"), 0),
                                    PreheatDelay =
                                        HelperMethods.GetDouble(preset.AttributeValueOrEmpty("PreheatDelay"), 10),
                                    BurningDelay =
                                        HelperMethods.GetDouble(preset.AttributeValueOrEmpty("BurningDelay"), 3),
                                    CutOffDelay = HelperMethods.GetDouble(preset.AttributeValueOrEmpty("CutOffDelay"), 0.5),
                                    PreheatOffDelay =
                                        HelperMethods.GetDouble(preset.AttributeValueOrEmpty("PreheatOffDelay"), 0.5),
                                    ArcSlowdownRadius =
                                        HelperMethods.GetDouble(preset.AttributeValueOrEmpty("ArcSlowdownRadius"), 5),
                                    ArcSlowdownPercent =
                                        HelperMethods.GetDouble(preset.AttributeValueOrEmpty("ArcSlowdownPercent"), 50)
                                };

                                presets.Add(importedPreset);
                            }
                        }
                    }
                }
                else
                {
                    // A missing PmPresets root is the only case that reports an incomplete read
                    // without an exception, and it is logged only at Trace.
                    isComplete = false;
                    Logger.LogMessage(
                        "Expected a PmPresets element under the base XML document but it was not found.",
                        Logger.Level.Trace,
                        "Exception occurred when reading presets.");
                }
            }
            catch (Exception ex)
            {
                // Presets already added before the failure are still returned, alongside
                // isComplete false.
                isComplete = false;
                if (Logger.IsCritical(ex))
                {
                    throw;
                }
                Logger.Log(ex, Logger.Level.Error);
            }

            // The list is never null; it is empty when nothing was read.
            return presets;
        }

        /// <summary>
        ///   Adjusts the xml.
        /// </summary>
        /// <param name="xml"> The xml. </param>
        /// <returns> </returns>
        private XDocument AdjustXml(XDocument xml)
        {
            // A document whose root element is ProgramParameters is converted to the PmPresets
            // layout. That root is detached and becomes the first child of a new PmPresets root,
            // followed by an empty Presets element, and the result is written to XmlFile at once.
            // A document already rooted at PmPresets passes through unchanged, because
            // XDocument.Element looks only at the root.
            try
            {
                XElement programParametersElement = xml.Element("ProgramParameters");

                if (programParametersElement != null)
                {
                    Logger.LogMessage("remove all nodes.",
                                      Logger.Level.Fatal,
                                      "");

                    // The root is detached first so that the new PmPresets element can be added,
                    // since an XDocument holds only one root element. Once detached, the element
                    // has no parent, so the same element object is moved under PmPresets rather
                    // than copied.
                    XElement existingElement = xml.Element("ProgramParameters");
                    if (existingElement != null)
                    {
                        existingElement.Remove();
                    }

                    xml.Add(new XElement("PmPresets", programParametersElement, new XElement("Presets")));

                    // The save target is XmlFile even when the document was loaded from another
                    // path, as in DoImport.
                    this.SaveToFile(xml);
                }
            }
            catch (Exception ex)
            {
                // Failures here are logged and swallowed without a critical check. The document is
                // returned in whatever state it had reached.
                Logger.Log(
                    ex, Logger.Level.Error,
                    "The exception occurred when adjusting lasr presets xml.");
            }

            return xml;
        }

        /// <summary>
        ///   Imports the presets from the specified xml file.
        /// </summary>
        /// <param name="filePath"> The file path. </param>
        /// <returns> </returns>
        internal List<OxyPreset> DoImport(string filePath)
        {
            try
            {
                // Load may already write an adjusted copy of the imported file to XmlFile via
                // AdjustXml.
                XDocument imported = this.Load(filePath);
                if (imported == null)
                {
                    // null means the file could not be read or parsed. In that case XmlFile has
                    // not been touched.
                    return null;
                }

                // The imported document replaces the whole presets file; existing presets are not
                // merged. GetPresets then re-reads XmlFile, so the returned list holds only
                // presets of the accepted types, and its isComplete flag is discarded.
                this.SaveToFile(imported);
                bool isComplete;
                return this.GetPresets(out isComplete);
            }
            catch (Exception ex)
            {
                if (Logger.IsCritical(ex))
                {
                    throw;
                }
                Logger.Log(ex, Logger.Level.Error);
            }

            // This is reached only after a non-critical exception, which has been logged. Callers
            // get null for both a load failure and an exception.
            return null;
        }

        /// <summary>
        ///   Exports the presets to the specified xml file.
        /// </summary>
        /// <param name="filePath"> The file path. </param>
        /// <returns> </returns>
        internal bool DoExport(string filePath)
        {
            try
            {
                // FileMode.Create overwrites an existing file at filePath. The exported content is
                // XmlFile as Load returns it after AdjustXml, re-serialized by XDocument.Save, not
                // a byte copy of the file.
                using (var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                {
                    this.Load(this.XmlFile).Save(fileStream);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Unlike the catch blocks that rethrow critical exceptions, this one logs every
                // exception and returns false.
                Logger.Log(ex, Logger.Level.Error);
            }

            return false;
        }

        /// <summary>
        ///   Deletes the preset with the name of the specified preset.
        /// </summary>
        /// <param name="preset"> The preset. </param>
        /// <returns> </returns>
        internal bool DeletePreset(OxyPreset preset)
        {
            // result stays true when no preset matches the name, so true means only that no
            // handled exception occurred.
            bool result = true;

            try
            {
                XDocument doc = this.Load(this.XmlFile);

                // Only direct Preset children are searched, and only the first element whose Name
                // is exactly equal is removed; later duplicates remain. A Preset without a Name
                // attribute reached before the match makes the lookup throw, which turns the
                // result false.
                XElement presetElement =
                    doc.Element("PmPresets").Element("Presets").Elements("Preset").FirstOrDefault(
                        p =>
                        p.Attribute("Name").Value.Equals(preset.Metadata.Name));

                // The file is rewritten only when an element was actually removed.
                if (presetElement != null)
                {
                    presetElement.Remove();
                    this.SaveToFile(doc);
                }
            }
            catch (Exception ex)
            {
                result = false;
                if (Logger.IsCritical(ex))
                {
                    throw;
                }
                Logger.Log(ex, Logger.Level.Error);
            }

            return result;
        }

        /// <summary>
        ///   Moves the preset with the name of the specified preset to the given position among the presets.
        /// </summary>
        /// <param name="preset"> The preset. </param>
        /// <param name="position"> The new position; a position past the end moves it to the end. </param>
        internal void MovePreset(OxyPreset preset, int position)
        {
            try
            {
                XDocument doc = this.Load(this.XmlFile);
                XElement presets = doc.Element("PmPresets").Element("Presets");
                XElement presetElement = presets.Elements("Preset").FirstOrDefault(
                    p => p.AttributeValueOrEmpty("Name").Equals(preset.Metadata.Name));

                if (presetElement != null)
                {
                    // The element is detached before the remaining list is taken, so position
                    // counts among the other presets. With A, B, C, D and A moved to 2, others is
                    // B, C, D, and A goes before D, giving B, C, A, D. A negative position, or one
                    // of 3 or more, appends it instead, giving B, C, D, A.
                    presetElement.Remove();
                    List<XElement> others = presets.Elements("Preset").ToList();
                    if (position >= 0 && position < others.Count)
                    {
                        others[position].AddBeforeSelf(presetElement);
                    }
                    else
                    {
                        presets.Add(presetElement);
                    }
                    // Nothing is saved when no preset has the name. Failures are logged, or
                    // rethrown when critical, and the caller gets no result either way.
                    this.SaveToFile(doc);
                }
            }
            catch (Exception ex)
            {
                if (Logger.IsCritical(ex))
                {
                    throw;
                }
                Logger.Log(ex, Logger.Level.Error);
            }
        }

        /// <summary>
        ///   Loads the source document.
        /// </summary>
        /// <param name="xmlFile"> The XML file. </param>
        /// <returns> </returns>
        /// <exception cref="ArgumentException">
        ///   Value cannot be null or empty. ; xmlFile
        /// </exception>
        private XDocument Load(string xmlFile)
        {
            // This check sits outside the try, so an empty path throws ArgumentException to the
            // caller rather than producing null.
            if (string.IsNullOrEmpty(xmlFile))
            {
                throw new ArgumentException(string.Format("Value cannot be null or empty. {0}", "xmlFile"));
            }

            try
            {
                XDocument loaded;

                // ReSharper disable once InconsistentlySynchronizedField
                lock (LockObject)
                {
                    // The lock covers only the read. AdjustXml and the caller's later SaveToFile
                    // take it again separately.
                    using (var fileStream = new FileStream(xmlFile, FileMode.Open, FileAccess.Read))
                    {
                        loaded = XDocument.Load(fileStream);
                    }
                }

                // Every loaded document goes through AdjustXml, which may rewrite XmlFile before
                // this method returns.
                return this.AdjustXml(loaded);
            }
            catch (IOException ex)
            {
                // IOException, which includes a missing file or directory, is logged only at
                // Trace; parse errors and other failures are logged at Error. Both paths return
                // null, which callers treat as not loadable.
                Logger.Log(ex, Logger.Level.Trace);
            }
            catch (Exception ex)
            {
                Logger.Log(ex, Logger.Level.Error);
            }

            return null;
        }

        /// <summary>
        ///   Sets presets.
        /// </summary>
        /// <param name="preset"> The preset. </param>
        /// <param name="shouldReplace"> Bool indicator referencing whether the preset should be Added or Replaced. </param>
        /// <param name="oldName"> The old name. </param>
        /// <param name="newName"> The new name. </param>
        /// <returns> </returns>
        internal bool SetPresets(OxyPreset preset, bool? shouldReplace = null,
                                 string oldName = null, string newName = null)
        {
            XDocument doc;

            try
            {
                // The document is loaded fresh. A null result from Load makes the next line throw
                // into the catch, which returns false.
                doc = this.Load(this.XmlFile);
                XElement presetsElement;

                // When the Presets list is empty, the name lookup is skipped and the preset is
                // appended. In that branch newName is ignored and the element keeps
                // preset.Metadata.Name.
                if (doc.Element("PmPresets").Element("Presets").HasElements)
                {
                    // The lookup key is oldName when given, otherwise the preset's own name, and
                    // the match is exact. A Preset without a Name attribute met before the match
                    // makes this throw.
                    presetsElement = doc.Element("PmPresets").Element("Presets")
                                        .Elements("Preset")
                                        .FirstOrDefault(
                                            p =>
                                            p.Attribute("Name").Value.Equals(oldName ?? preset.Metadata.Name));

                    if (presetsElement == null)
                    {
                        // No match means the preset is added rather than updated, so renaming from
                        // an oldName that is not in the file creates a new entry. A non-blank
                        // newName is written into the caller's preset object before the element is
                        // built, so the caller sees the new name.
                        if (!string.IsNullOrWhiteSpace(newName))
                        {
                            preset.Metadata.Name = newName;
                        }
                        doc.Element("PmPresets").Element("Presets").Add(CreatePresetXmlElement(preset));
                    }
                    else
                    {
                        // On a match, Name changes only when shouldReplace is true and newName is
                        // non-blank. With oldName A, newName B and shouldReplace true, A is
                        // renamed B and its settings are overwritten. The same call with
                        // shouldReplace false or null overwrites A's settings but keeps the name
                        // A.
                        if (shouldReplace != null && shouldReplace.Value && !string.IsNullOrWhiteSpace(newName))
                        {
                            presetsElement.Attribute("Name").Value = newName;
                        }
                        // Each attribute below is overwritten if present and added if absent, so
                        // an older element missing some attributes ends up with the full set.
                        // Numbers are written with InvariantCulture on update and through
                        // XAttribute's own formatting on add, and neither uses a culture-specific
                        // decimal separator.
                        if (presetsElement.Attribute("PresetType") != null)
                        {
                            presetsElement.Attribute("PresetType").Value = preset.Metadata.PresetType.ToString();
                        }
                        else
                        {
                            presetsElement.Add(new XAttribute("PresetType", preset.Metadata.PresetType.ToString()));
                        }
                        if (presetsElement.Attribute("Material") != null)
                        {
                            presetsElement.Attribute("Material").Value = preset.Metadata.Material;
                        }
                        else
                        {
                            presetsElement.Add(new XAttribute("Material", preset.Metadata.Material));
                        }
                        if (presetsElement.Attribute("Created") != null)
                        {
                            // Dates use the current culture here, so GetPresets can parse them
                            // back only under a compatible culture.
                            presetsElement.Attribute("Created").Value = preset.Metadata.Created.ToString();
                        }
                        else
                        {
                            presetsElement.Add(new XAttribute("Created", preset.Metadata.Created.ToString()));
                        }
                        if (presetsElement.Attribute("Modified") != null)
                        {
                            presetsElement.Attribute("Modified").Value = preset.Metadata.Modified.ToString();
                        }
                        else
                        {
                            presetsElement.Add(new XAttribute("Modified", preset.Metadata.Modified.ToString()));
                        }
                        if (presetsElement.Attribute("Thickness") != null)
                        {
                            presetsElement.Attribute("Thickness").Value = preset.Metadata.Thickness.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            presetsElement.Add(new XAttribute("Thickness", preset.Metadata.Thickness.ToString(CultureInfo.InvariantCulture)));
                        }
                        if (presetsElement.Attribute("DistanceUnits") != null)
                        {
                            presetsElement.Attribute("DistanceUnits").Value =
                                preset.Metadata.DistanceUnits.ToString();
                        }
                        else
                        {
                            presetsElement.Add(new XAttribute("DistanceUnits",
                                                              preset.Metadata.DistanceUnits.ToString()));
                        }
                        if (presetsElement.Attribute("IsDefaultSetup") != null)
                        {
                            presetsElement.Attribute("IsDefaultSetup").Value =
                                preset.Metadata.IsDefaultSetup.ToString();
                        }
                        else
                        {
                            presetsElement.Add(new XAttribute("IsDefaultSetup",
                                                              preset.Metadata.IsDefaultSetup.ToString()));
                        }
                        if (presetsElement.Attribute("CuttingFeed") != null)
                        {
                            presetsElement.Attribute("CuttingFeed").Value = preset.CuttingFeed.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            presetsElement.Add(new XAttribute("CuttingFeed", preset.CuttingFeed));
                        }
                        if (presetsElement.Attribute("ProbeStartHeight") != null)
                        {
                            presetsElement.Attribute("ProbeStartHeight").Value = preset.ProbeStartHeight.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            presetsElement.Add(new XAttribute("ProbeStartHeight", preset.ProbeStartHeight));
                        }
                        if (presetsElement.Attribute("ProbeFeed") != null)
                        {
                            presetsElement.Attribute("ProbeFeed").Value = preset.ProbeFeed.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            presetsElement.Add(new XAttribute("ProbeFeed", preset.ProbeFeed));
                        }
                        if (presetsElement.Attribute("CuttingHeight") != null)
                        {
                            presetsElement.Attribute("CuttingHeight").Value = preset.CuttingHeight.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            presetsElement.Add(new XAttribute("CuttingHeight", preset.CuttingHeight));
                        }
                        if (presetsElement.Attribute("RapidHeight") != null)
                        {
                            presetsElement.Attribute("RapidHeight").Value = preset.RapidHeight.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            presetsElement.Add(new XAttribute("RapidHeight", preset.RapidHeight));
                        }
                        if (presetsElement.Attribute("ProbeRadius") != null)
                        {
                            presetsElement.Attribute("ProbeRadius").Value = preset.ProbeRadius.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            presetsElement.Add(new XAttribute("ProbeRadius", preset.ProbeRadius));
                        }
                        if (presetsElement.Attribute("NozzleHeight") != null)
                        {
                            presetsElement.Attribute("NozzleHeight").Value = preset.NozzleHeight.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            presetsElement.Add(new XAttribute("NozzleHeight", preset.NozzleHeight));
                        }
                        if (presetsElement.Attribute("RegDelay") != null)
                        {
                            presetsElement.Attribute("RegDelay").Value = preset.RegDelay.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            presetsElement.Add(new XAttribute("RegDelay", preset.RegDelay));
                        }
                        if (presetsElement.Attribute("RegSpeed") != null)
                        {
                            presetsElement.Attribute("RegSpeed").Value = preset.RegSpeed.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            presetsElement.Add(new XAttribute("RegSpeed", preset.RegSpeed));
                        }
                        if (presetsElement.Attribute("PipeDiameter") != null)
                        {
                            presetsElement.Attribute("PipeDiameter").Value = preset.PipeDiameter.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            presetsElement.Add(new XAttribute("PipeDiameter", preset.PipeDiameter));
                        }
                        if (presetsElement.Attribute("ArcSlowdownRadius") != null)
                        {
                            presetsElement.Attribute("ArcSlowdownRadius").Value =
                                preset.ArcSlowdownRadius.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            presetsElement.Add(new XAttribute("ArcSlowdownRadius", preset.ArcSlowdownRadius));
                        }
                        if (presetsElement.Attribute("ArcSlowdownPercent") != null)
                        {
                            presetsElement.Attribute("ArcSlowdownPercent").Value =
                                preset.ArcSlowdownPercent.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            presetsElement.Add(new XAttribute("ArcSlowdownPercent", preset.ArcSlowdownPercent));
                        }
                        if (presetsElement.Attribute("PreheatDelay") != null)
                        {
                            presetsElement.Attribute("PreheatDelay").Value = preset.PreheatDelay.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            presetsElement.Add(new XAttribute("PreheatDelay", preset.PreheatDelay));
                        }
                        if (presetsElement.Attribute("BurningDelay") != null)
                        {
                            presetsElement.Attribute("BurningDelay").Value = preset.BurningDelay.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            presetsElement.Add(new XAttribute("BurningDelay", preset.BurningDelay));
                        }
                        if (presetsElement.Attribute("CutOffDelay") != null)
                        {
                            presetsElement.Attribute("CutOffDelay").Value = preset.CutOffDelay.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            presetsElement.Add(new XAttribute("CutOffDelay", preset.CutOffDelay));
                        }
                        if (presetsElement.Attribute("PreheatOffDelay") != null)
                        {
                            presetsElement.Attribute("PreheatOffDelay").Value = preset.PreheatOffDelay.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            presetsElement.Add(new XAttribute("PreheatOffDelay", preset.PreheatOffDelay));
                        }
                    }
                }
                else
                {
                    presetsElement = doc.Element("PmPresets").Element("Presets");
                    // The element is built by CreatePresetXmlElement, so a null Name or Material
                    // throws into the catch below.
                    presetsElement.Add(CreatePresetXmlElement(preset));
                }

                this.SaveToFile(doc);

                // true is returned only after the whole document has been written. If any earlier
                // step throws, the in-memory edits are discarded.
                return true;
            }
            catch (Exception ex)
            {
                if (Logger.IsCritical(ex))
                {
                    throw;
                }
                Logger.Log(ex, Logger.Level.Error);
                // Non-critical failures, including a missing PmPresets or Presets element, are
                // logged and reported as false.
                return false;
            }
        }

        /// <summary>
        ///   Saves to file.
        /// </summary>
        /// <param name="doc"> The document. </param>
        private void SaveToFile(XDocument doc)
        {
            // Sharing the static lock with Load keeps a write from overlapping a read or another
            // write in this process. The lock does not cover other processes.
            lock (LockObject)
            {
                if (!Directory.Exists(Path.GetDirectoryName(this.XmlFile)))
                {
                    string directoryName = Path.GetDirectoryName(this.XmlFile);
                    // Path.GetDirectoryName returns null for a root path. In that case the method
                    // returns without writing anything, and callers still report success.
                    if (directoryName == null)
                    {
                        return;
                    }

                    // CreateDirectory also creates any missing intermediate directories.
                    Directory.CreateDirectory(directoryName);
                }

                // FileMode.Create truncates an existing file, so after a successful save the file
                // holds exactly the serialized document.
                using (var fileStream = new FileStream(this.XmlFile, FileMode.Create, FileAccess.Write))
                {
                    doc.Save(fileStream);
                }
            }
        }

        #endregion
    }
}
