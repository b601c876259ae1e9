using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Common.Collections;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight.Ioc;
using Plasma.Presets;
using Plasma.Enumerations;
using Plasma.Models;
using Shared.Core;
using Shared.Enumerations;
using Ui.Constants;
using Ui.Core;

namespace Plasma.Data.FavoritePresetsReader
{
    /// <summary>
    /// Handles reading and writing the plasma favorite preset library file.
    /// </summary>
    internal class FavoritePresetsReader
    {
        /// <summary>
        /// A lock to use for file accesses.
        /// </summary>
        private readonly object myFileAccessLock;

        /// <summary>
        /// Gets the full path to the library file.
        /// </summary>
        internal string LibraryFilePath
        {
            get { return myLibraryFilePath; }
        }

        /// <summary>
        /// Gets whether the library file can be loaded.
        /// </summary>
        internal bool IsFilePathSet
        {
            // Each access loads and parses the whole file and may convert it, so this property has
            // the side effects of a full read.
            get { return LoadFile(LibraryFilePath) != null; }
        }

        /// <summary>
        /// Sets up the path to the preset library file.
        /// </summary>
        internal FavoritePresetsReader()
        {
            // Get the file path.
            myFileAccessLock = new object();
            PmControls controls = SimpleIoc.Default.GetInstance<PmControls>();
            myLibraryFilePath = Path.Combine(controls.WorkingDirectory, Path.GetFileName(PMConstants.ClientPlasmaPresetLibFileName));
        }

        /// <summary>
        /// Creates a new library file when the current one cannot be loaded.
        /// </summary>
        internal void EnsureLibraryFile()
        {
            try
            {
                // A file that is there but cannot be opened now, e.g. while another program holds
                // it, throws here and is kept as it is.
                if (File.Exists(myLibraryFilePath))
                {
                    using (File.OpenRead(myLibraryFilePath)) { }
                }

                // A missing file or a file that cannot be parsed causes the library to be
                // recreated with the defaults, and the old content is overwritten.
                if (LoadFile(myLibraryFilePath) == null)
                {
                    CreateNewLibrary();
                }
            }
            catch (Exception exc)
            {
                // Critical exceptions are rethrown. All others are logged and swallowed, so the
                // caller is never told that creating the file failed.
                if (Logger.IsCritical(exc))
                {
                    throw;
                }

                Logger.Log(exc, Logger.Level.Error, "");
            }
        }

        /// <summary>
        /// Gets the favorite presets.
        /// </summary>
        /// <param name="result">True if file read successfully, false otherwise.</param>
        /// <returns>Collection of preset objects. Empty collection if none found.</returns>
        internal List<Preset> GetFavoritePresets(out bool result)
        {
            List<Preset> retList = new List<Preset>();
            try
            {
                // When the load fails this is null and the next line throws. That lands in the
                // catch below and ends with result false and an empty list.
                XDocument plasmaLibraryDoc = LoadFile(myLibraryFilePath);

                // Get the plasma preset elements.
                XElement libraryElement = plasmaLibraryDoc.Element(XmlTag.Envelope);
                if (libraryElement != null)
                {
                    XElement presetsElement = libraryElement.Element(XmlTag.PlasmaLibrary);
                    if (presetsElement != null)
                    {
                        // Descendants also finds preset elements nested at deeper levels, not only
                        // the direct children of the plasma library.
                        IEnumerable<XElement> plasmaPresetElements = presetsElement.Descendants(XmlTag.PlasmaPreset);
                        foreach (XElement plasmaPresetElement in plasmaPresetElements)
                        {
                            PresetType presetType;
                            // A missing or unparsable preset type becomes NotSet. Plasma presets
                            // (written with the default type) and untyped ones are kept.
                            if (!Enum.TryParse(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.PresetType), true, out presetType))
                            {
                                presetType = PresetType.NotSet;
                            }

                            // Only consider plasma presets.
                            if (presetType == PresetType.Plasma || presetType == PresetType.NotSet)
                            {
                                // Get the preset data.
                                ConsumablesType consumablesType;
                                if (!Enum.TryParse(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.ConsumablesType), true, out consumablesType))
                                {
                                    consumablesType = ConsumablesType.NotSet;
                                }

                                DistanceUnits units;
                                if (!Enum.TryParse(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.DistanceUnits), true, out units))
                                {
                                    units = DistanceUnits.NotSet;
                                }

                                CuttingTypeSet cuttingTypeSet;
                                if (!Enum.TryParse(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.CuttingTypeSet), true, out cuttingTypeSet))
                                {
                                    cuttingTypeSet = CuttingTypeSet.NotSet;
                                }

                                string material = plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.Material);
                                string name = plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.Name);
                                // Thickness and amperage fall back to the shared default constant,
                                // while most settings below fall back to 0.
                                double thickness = HelperMethods.GetDouble(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.Thickness), PMConstants.DoubleDefaultValue);
                                string plasmaCuttingSystem = plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.PlasmaCuttingSystem);
                                double amperage = HelperMethods.GetDouble(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.Amperage), PMConstants.DoubleDefaultValue);
                                bool isDefaultSetup = HelperMethods.StringToBoolean(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.IsDefaultSetup));

                                DateTime createdUtc;
                                // Dates are written in the round-trip format, which parses in any
                                // culture. An unparsable date falls back to the current local time.
                                if (!DateTime.TryParse(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.CreatedUtc), out createdUtc))
                                {
                                    createdUtc = DateTime.Now;
                                }

                                DateTime lastModifiedUtc;
                                if (!DateTime.TryParse(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.LastModifiedUtc), out lastModifiedUtc))
                                {
                                    lastModifiedUtc = DateTime.Now;
                                }

                                PresetMetadata metadata = new PresetMetadata(name, plasmaCuttingSystem, amperage, material, thickness, consumablesType, units, isDefaultSetup);
                                metadata.Created = createdUtc;
                                metadata.Modified = lastModifiedUtc;
                                metadata.CuttingTypeSet = cuttingTypeSet;
                                Preset preset = new Preset(metadata);
                                preset.CuttingFeed = HelperMethods.GetDouble(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.CuttingFeed), 0);
                                preset.ProbeStartHeight = HelperMethods.GetDouble(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.ProbeStartHeight), 0);
                                preset.ProbeFeed = HelperMethods.GetDouble(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.ProbeFeed), 0);
                                preset.PierceHeight = HelperMethods.GetDouble(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.PierceHeight), 0);
                                preset.PierceDelay = HelperMethods.GetDouble(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.PierceDelay), 0);
                                preset.CuttingHeight = HelperMethods.GetDouble(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.CuttingHeight), 0);
                                preset.DurationArcTransfer = HelperMethods.GetDouble(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.DurationArcTransfer), 0);
                                preset.RapidHeight = HelperMethods.GetDouble(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.RapidHeight), 0);
                                preset.ProbeRadius = HelperMethods.GetDouble(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.ProbeRadius), 0);
                                preset.NozzleHeight = HelperMethods.GetDouble(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.NozzleHeight), 0);
                                preset.VoltageDesired = HelperMethods.GetDouble(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.VoltageDesired), 0);
                                preset.VoltageExcess = HelperMethods.GetDouble(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.VoltageExcess), 0);
                                // The voltage divider falls back to 1 rather than 0, so a missing
                                // value leaves voltages unscaled instead of zeroing them.
                                preset.VoltageDivider = HelperMethods.GetDouble(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.VoltageDivider), 1);
                                preset.RegulationDelay = HelperMethods.GetDouble(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.RegulationDelay), 0);
                                preset.SmartBurnHeight = HelperMethods.GetDouble(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.SmartBurnHeight), 0);
                                preset.RegulationSpeed = HelperMethods.GetDouble(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.RegulationSpeed), 0);
                                preset.RegulationSpeedMin = HelperMethods.GetDouble(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.RegulationSpeedMin), 0);
                                preset.TubeDiameter = HelperMethods.GetDouble(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.TubeDiameter), 0);
                                // When absent, the arc slowdown values default to a radius of 5
                                // and a percent of 50.
                                preset.ArcSlowdownRadius = HelperMethods.GetDouble(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.ArcSlowdownRadius), 5);
                                preset.ArcSlowdownPercent = HelperMethods.GetDouble(plasmaPresetElement.AttributeValueOrEmpty(XmlAttribute.ArcSlowdownPercent), 50);

                                retList.Add(preset);
                            }
                        }

                        // Success is reported whenever the envelope and library elements exist,
                        // even when no preset matched, in which case the list is empty.
                        result = true;
                        return retList;
                    }
                }

                // This is reached only when the envelope or the plasma library element is missing.
                // Failures to load arrive through the catch instead.
                Logger.LogMessage("The plasma preset library file was not found or is not the expected file type.", Logger.Level.Warning, "Load Failed");
            }
            catch (Exception exc)
            {
                if (Logger.IsCritical(exc))
                {
                    throw;
                }

                Logger.Log(exc, Logger.Level.Error, "");
            }

            result = false;
            return retList;
        }

        /// <summary>
        /// Replaces the library with the specified file and reads its presets.
        /// </summary>
        /// <param name="presetPath">The path to the file to take over.</param>
        /// <returns>The presets of the file, or null if an error occurred.</returns>
        internal List<Preset> FindPresetinFile(string presetPath)
        {
            bool isSuccessful;
            List<Preset> foundPreset;
            try
            {
                // The current library file is overwritten with the chosen file before its presets
                // are read, so the file is taken over rather than merged. A chosen file that
                // cannot be loaded leaves the library as it is.
                XDocument presetDocument = LoadFile(presetPath);
                if (presetDocument == null)
                {
                    return null;
                }

                WriteToFile(presetDocument);
                foundPreset = GetFavoritePresets(out isSuccessful);
            }
            catch (Exception exc)
            {
                if (Logger.IsCritical(exc))
                {
                    throw;
                }

                Logger.Log(exc, Logger.Level.Error, "");
                // Null means an exception occurred. A file that loads without presets gives an
                // empty list instead.
                return null;
            }

            // The read result flag is dropped, so a structurally invalid file also yields an empty
            // list here.
            return foundPreset;
        }

        /// <summary>
        /// Creates a plasma preset element for the specified preset.
        /// </summary>
        /// <param name="preset">The preset to create the element for.</param>
        /// <returns>An XElement representing the source preset.</returns>
        private static XElement GetPlasmaPresetElement(Preset preset)
        {
            return new XElement(
                XmlTag.PlasmaPreset,
                new XAttribute(XmlAttribute.Name, preset.Metadata.Name ?? string.Empty),
                new XAttribute(XmlAttribute.PresetType, preset.Metadata.PresetType.ToString()),
                new XAttribute(XmlAttribute.Amperage, preset.Metadata.Amperage.ToString(CultureInfo.InvariantCulture)),
                new XAttribute(XmlAttribute.ConsumablesType, preset.Metadata.ConsumablesType.ToString()),
                new XAttribute(XmlAttribute.CuttingTypeSet, preset.Metadata.CuttingTypeSet.ToString()),
                new XAttribute(XmlAttribute.DistanceUnits, preset.Metadata.DistanceUnits.ToString()),
                new XAttribute(XmlAttribute.IsDefaultSetup, preset.Metadata.IsDefaultSetup.ToString()),
                new XAttribute(XmlAttribute.Thickness, preset.Metadata.Thickness.ToString(CultureInfo.InvariantCulture)),
                new XAttribute(XmlAttribute.Material, preset.Metadata.Material),
                new XAttribute(XmlAttribute.PlasmaCuttingSystem, preset.Metadata.PlasmaCuttingSystem ?? PlasmaCuttingSystem.Other.ToString()),
                new XAttribute(XmlAttribute.CreatedUtc, preset.Metadata.Created.ToString("o", CultureInfo.InvariantCulture)),
                new XAttribute(XmlAttribute.LastModifiedUtc, preset.Metadata.Modified.ToString("o", CultureInfo.InvariantCulture)),
                new XAttribute(XmlAttribute.CuttingFeed, preset.CuttingFeed),
                new XAttribute(XmlAttribute.ProbeStartHeight, preset.ProbeStartHeight),
                new XAttribute(XmlAttribute.ProbeFeed, preset.ProbeFeed),
                new XAttribute(XmlAttribute.PierceHeight, preset.PierceHeight),
                new XAttribute(XmlAttribute.PierceDelay, preset.PierceDelay),
                new XAttribute(XmlAttribute.CuttingHeight, preset.CuttingHeight),
                new XAttribute(XmlAttribute.DurationArcTransfer, preset.DurationArcTransfer),
                new XAttribute(XmlAttribute.RapidHeight, preset.RapidHeight),
                new XAttribute(XmlAttribute.ProbeRadius, preset.ProbeRadius),
                new XAttribute(XmlAttribute.NozzleHeight, preset.NozzleHeight),
                new XAttribute(XmlAttribute.VoltageDesired, preset.VoltageDesired),
                new XAttribute(XmlAttribute.VoltageExcess, preset.VoltageExcess),
                new XAttribute(XmlAttribute.VoltageDivider, preset.VoltageDivider),
                new XAttribute(XmlAttribute.RegulationDelay, preset.RegulationDelay),
                new XAttribute(XmlAttribute.SmartBurnHeight, preset.SmartBurnHeight),
                new XAttribute(XmlAttribute.RegulationSpeed, preset.RegulationSpeed),
                new XAttribute(XmlAttribute.RegulationSpeedMin, preset.RegulationSpeedMin),
                new XAttribute(XmlAttribute.TubeDiameter, preset.TubeDiameter),
                new XAttribute(XmlAttribute.ArcSlowdownRadius, preset.ArcSlowdownRadius),
                new XAttribute(XmlAttribute.ArcSlowdownPercent, preset.ArcSlowdownPercent));
        }

        /// <summary>
        /// Sets the value of the specified attribute, or adds the attribute when it does not exist.
        /// </summary>
        /// <param name="element">The element holding the attribute.</param>
        /// <param name="attributeName">The name of the attribute.</param>
        /// <param name="value">The value to store.</param>
        private static void SetOrAddAttribute(XElement element, string attributeName, object value)
        {
            XAttribute attribute = element.Attribute(attributeName);
            if (attribute != null)
            {
                // Existing attributes are updated in place, so attributes that are not listed, and
                // the attribute order, are kept.
                attribute.Value = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            else
            {
                element.Add(new XAttribute(attributeName, value));
            }
        }

        /// <summary>
        /// Saves a copy of the library file to the specified path.
        /// </summary>
        /// <param name="filePath">The path of the copy.</param>
        /// <returns>True if successful, false otherwise.</returns>
        internal bool ExportLibrary(string filePath)
        {
            try
            {
                // FileMode.Create truncates any existing file at the export path. The library is
                // then loaded and converted before it is saved.
                using (FileStream outputStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                {
                    // If the library cannot be loaded this throws on null, and the export returns
                    // false with a possibly empty output file left behind.
                    LoadFile(myLibraryFilePath).Save(outputStream);
                }

                return true;
            }
            catch (Exception exc)
            {
                Logger.Log(exc, Logger.Level.Error, "");
                return false;
            }
        }

        /// <summary>
        /// Loads a file into an XDocument.
        /// </summary>
        /// <param name="filePath">The path to the file.</param>
        /// <returns>An XDocument of the file.</returns>
        /// <exception cref="ArgumentException">Thrown when the file path is null or empty.</exception>
        private XDocument LoadFile(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentException(string.Format("The {0} file specified is null or empty.", "plasma preset library"));
            }

            try
            {
                XDocument document;
                // The lock covers only the read itself. Conversion and later writes take the lock
                // again, so a load-modify-write sequence is not atomic as a whole.
                lock (myFileAccessLock)
                {
                    using (FileStream inputStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                    {
                        document = XDocument.Load(inputStream);
                    }
                }

                // Every load goes through the legacy conversion, so all callers see the envelope
                // layout. A legacy file may be rewritten as a side effect of a plain read.
                return ConvertLegacyLibrary(document);
            }
            catch (IOException exc)
            {
                Logger.Log(exc, Logger.Level.Warning, "");
            }
            catch (Exception exc)
            {
                Logger.Log(exc, Logger.Level.Error, "");
            }

            // Any read or parse failure turns into null after logging. Callers that chain on the
            // result without checking then throw inside their own try blocks.
            return null;
        }

        /// <summary>
        /// Writes a new library file holding the default presets.
        /// </summary>
        private void CreateNewLibrary()
        {
            List<Preset> defaultPresets = DefaultPresets.DevelopmentPresets;
            Logger.LogMessage(string.Format("{0} default plasma presets were found.", defaultPresets.Count), Logger.Level.Info, "Plasma Library");

            // Create a new file with the default settings.
            XDocument newDocument = new XDocument(
                new XDeclaration("1.0", "UTF-8", null),
                new XElement(
                    XmlTag.Envelope,
                    new XElement(XmlTag.PlasmaLibrary, defaultPresets.Select(preset => GetPlasmaPresetElement(preset))),
                    new XElement(XmlTag.LaserLibrary)));

            WriteToFile(newDocument);
            Logger.LogMessage(string.Format("The plasma library file {0} has been rewritten to the default state.", myLibraryFilePath), Logger.Level.Info, "Plasma Library");
        }

        /// <summary>
        /// Writes the document to file.
        /// </summary>
        /// <param name="document">The document to write to file.</param>
        /// <exception cref="IOException">Thrown when a write line file locator cannot be created.</exception>
        /// <exception cref="XmlException">Thrown when an xml exception occurs.</exception>
        /// <exception cref="UnauthorizedAccessException">Thrown when access is denied to the file.</exception>
        private void WriteToFile(XDocument document)
        {
            lock (myFileAccessLock)
            {
                string dir = Path.GetDirectoryName(myLibraryFilePath);
                if (!Directory.Exists(dir))
                {
                    // Path.GetDirectoryName returns null for a root path. In that case nothing is
                    // written and no error is raised.
                    if (dir == null)
                    {
                        return;
                    }

                    Directory.CreateDirectory(dir);
                }

                // Write the modified document to a file.
                using (FileStream outputStream = new FileStream(myLibraryFilePath, FileMode.Create, FileAccess.Write))
                {
                    document.Save(outputStream);
                }
            }
        }

        /// <summary>
        /// Adds the default presets that are missing from the library file.
        /// </summary>
        private void AddMissingDefaultPresets()
        {
            List<Preset> defaultPresets = DefaultPresets.DevelopmentPresets;
            Logger.LogMessage(string.Format("{0} default plasma presets will be merged into the library.", defaultPresets.Count), Logger.Level.Info, "Plasma Library");

            XDocument plasmaLibraryDoc = LoadFile(myLibraryFilePath);
            // This assumes the envelope layout. A failed load or a missing element throws a
            // NullReferenceException to the caller.
            XElement presetsElement = plasmaLibraryDoc.Element(XmlTag.Envelope).Element(XmlTag.PlasmaLibrary);

            if (!presetsElement.HasElements)
            {
                // An empty library gets all defaults at once, with no name checks needed.
                presetsElement.Add(defaultPresets.Select(preset => GetPlasmaPresetElement(preset)));
            }
            else
            {
                foreach (Preset defaultPreset in defaultPresets)
                {
                    // Defaults are matched by name only, case-sensitively, across all descendants.
                    // A user preset with the same name keeps the default from being added.
                    if (presetsElement.Descendants().Any(p => p.AttributeValueOrEmpty(XmlAttribute.Name).Equals(defaultPreset.Metadata.Name)))
                    {
                        continue;
                    }

                    presetsElement.Add(GetPlasmaPresetElement(defaultPreset));
                }
            }

            WriteToFile(plasmaLibraryDoc);
            Logger.LogMessage(string.Format("The plasma library file {0} has been rewritten to the default state.", myLibraryFilePath), Logger.Level.Info, "Plasma Library");
        }

        /// <summary>
        /// Moves a library stored in the old layout into the envelope element.
        /// </summary>
        /// <param name="document">The loaded library document.</param>
        /// <returns>The document in the current layout.</returns>
        private XDocument ConvertLegacyLibrary(XDocument document)
        {
            try
            {
                // A plasma library element at the document root marks the old layout. Documents
                // already wrapped in the envelope pass through unchanged.
                XElement legacyLibraryElement = document.Element(XmlTag.PlasmaLibrary);
                if (legacyLibraryElement != null)
                {
                    Logger.LogMessage("The plasma library file has an outdated format and will be converted.", Logger.Level.Info, "");
                    // The element has to be detached from the root before it is wrapped, because
                    // an XML document can hold only one root element.
                    legacyLibraryElement.Remove();
                    document.Add(new XElement(XmlTag.Envelope, legacyLibraryElement, new XElement(XmlTag.LaserLibrary)));
                    // The converted layout is written back at once, so the conversion happens only
                    // on the first load. If the write fails, the converted document is still
                    // returned for this call.
                    WriteToFile(document);
                }
            }
            catch (Exception exc)
            {
                Logger.Log(exc, Logger.Level.Error, "The plasma library file could not be converted.");
            }

            return document;
        }

        /// <summary>
        /// Removes a preset from the plasma preset library file.
        /// </summary>
        /// <param name="preset">The preset to remove.</param>
        /// <returns>True if successful, false otherwise.</returns>
        internal bool RemovePreset(Preset preset)
        {
            bool isSuccessful = true;
            try
            {
                XDocument plasmaLibraryDoc = LoadFile(myLibraryFilePath);

                // The first preset whose name matches exactly, case-sensitively, is removed.
                // Duplicates with the same name stay, and an element without a name attribute
                // throws here.
                XElement plasmaPresetElement = plasmaLibraryDoc.Element(XmlTag.Envelope).Element(XmlTag.PlasmaLibrary).Elements(XmlTag.PlasmaPreset).FirstOrDefault(p => p.Attribute(XmlAttribute.Name).Value.Equals(preset.Metadata.Name));
                // A preset that is not found still counts as success, and the file is left
                // untouched.
                if (plasmaPresetElement != null)
                {
                    plasmaPresetElement.Remove();
                    WriteToFile(plasmaLibraryDoc);
                }
            }
            catch (Exception exc)
            {
                isSuccessful = false;
                if (Logger.IsCritical(exc))
                {
                    throw;
                }

                Logger.Log(exc, Logger.Level.Error, "");
            }

            return isSuccessful;
        }

        /// <summary>
        /// Updates an existing preset with the specified name with the specified reference preset, or adds it when none exists.
        /// Default setups are not stored.
        /// </summary>
        /// <param name="preset">The preset containing the updated data.</param>
        internal void UpdatePreset(Preset preset)
        {
            // Presets flagged as default setups are never written, so they are not updated or
            // added.
            if (preset.Metadata.IsDefaultSetup)
            {
                return;
            }

            try
            {
                XDocument plasmaLibraryDoc = LoadFile(myLibraryFilePath);
                XElement presetsElement = plasmaLibraryDoc.Element(XmlTag.Envelope).Element(XmlTag.PlasmaLibrary);

                if (!presetsElement.HasElements)
                {
                    presetsElement.Add(GetPlasmaPresetElement(preset));
                }
                else
                {
                    // Presets are matched by exact, case-sensitive name. The name attribute itself
                    // is never rewritten, so renaming a preset adds a new entry instead.
                    XElement orginalPlasmaPreset = presetsElement.Elements(XmlTag.PlasmaPreset).FirstOrDefault(p => p.Attribute(XmlAttribute.Name).Value.Equals(preset.Metadata.Name));
                    if (orginalPlasmaPreset != null)
                    {
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.PresetType, preset.Metadata.PresetType.ToString());
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.Material, preset.Metadata.Material);
                        // As for new elements, a null cutting system falls back to Other.
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.PlasmaCuttingSystem, preset.Metadata.PlasmaCuttingSystem ?? PlasmaCuttingSystem.Other.ToString());
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.Amperage, preset.Metadata.Amperage.ToString(CultureInfo.InvariantCulture));
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.ConsumablesType, preset.Metadata.ConsumablesType.ToString());
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.CreatedUtc, preset.Metadata.Created.ToString("o", CultureInfo.InvariantCulture));
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.LastModifiedUtc, preset.Metadata.Modified.ToString("o", CultureInfo.InvariantCulture));
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.Thickness, preset.Metadata.Thickness.ToString(CultureInfo.InvariantCulture));
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.DistanceUnits, preset.Metadata.DistanceUnits.ToString());
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.IsDefaultSetup, preset.Metadata.IsDefaultSetup.ToString());
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.CuttingTypeSet, preset.Metadata.CuttingTypeSet.ToString());
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.CuttingFeed, preset.CuttingFeed);
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.ProbeStartHeight, preset.ProbeStartHeight);
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.ProbeFeed, preset.ProbeFeed);
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.PierceHeight, preset.PierceHeight);
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.PierceDelay, preset.PierceDelay);
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.CuttingHeight, preset.CuttingHeight);
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.DurationArcTransfer, preset.DurationArcTransfer);
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.RapidHeight, preset.RapidHeight);
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.ProbeRadius, preset.ProbeRadius);
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.NozzleHeight, preset.NozzleHeight);
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.VoltageDesired, preset.VoltageDesired);
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.VoltageExcess, preset.VoltageExcess);
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.VoltageDivider, preset.VoltageDivider);
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.RegulationDelay, preset.RegulationDelay);
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.SmartBurnHeight, preset.SmartBurnHeight);
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.RegulationSpeed, preset.RegulationSpeed);
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.RegulationSpeedMin, preset.RegulationSpeedMin);
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.TubeDiameter, preset.TubeDiameter);
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.ArcSlowdownRadius, preset.ArcSlowdownRadius);
                        SetOrAddAttribute(orginalPlasmaPreset, XmlAttribute.ArcSlowdownPercent, preset.ArcSlowdownPercent);
                    }
                    else
                    {
                        presetsElement.Add(GetPlasmaPresetElement(preset));
                    }
                }

                // The whole document is rewritten even for a single change. Failures are logged
                // and not reported to the caller.
                WriteToFile(plasmaLibraryDoc);
            }
            catch (Exception exc)
            {
                if (Logger.IsCritical(exc))
                {
                    throw;
                }

                Logger.Log(exc, Logger.Level.Error, "");
            }
        }


        #region Constants

        /// <summary>
        /// The full path to the preset library file.
        /// </summary>
        private readonly string myLibraryFilePath;

        #endregion
    }
}
