/*
 * Converts the application's settings between caller-owned collections and one XML document rooted
 * at ApplicationConfiguration. WriteConfiguration builds a child section for each setting group:
 * recent files, jog steps, macros, plugins, module processes, motors and pins. It returns the
 * result as a rewound UTF-16 MemoryStream, and it needs axes to hold an entity for every
 * ModuleType value, since First throws otherwise. ReadConfiguration loads such a stream and fills
 * the passed collections in place, skipping sections that are absent. It also checks plugin
 * entries against the version folders on disk. When the motor section is missing, the loaded
 * document is saved again and passed to ReadConfiguration0 and an AxesConfigCreator, which convert
 * older motor layouts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Common.Collections;
using Common.ExtensionMethods;
using Ui.Core;
using Ui.Models;
using Ui.XmlConfiguration.Models;
using Shared;
using Shared.Abstract;
using Shared.Enumerations;
using Shared.Plugins;

namespace Ui.XmlConfiguration
{
  /// <summary>
  /// Class enabling to read and export XML-based application configuration file.
  /// </summary>
  public partial class XmlConfig
  {
    /// <summary>
    /// Writes configuration to stream that can be saved to file.
    /// </summary>
    /// <param name="recentFiles">Sets the configuration list.</param>
    /// <returns>Stream with complete configuration.</returns>
    public static Stream WriteConfiguration(Collection<RecentFileModel> recentFiles, Collection<JogStep> jogSteps, Collection<UserMacro> macros, 
                                            List<ModuleEntity> axes,Dictionary<IPluginContext, bool> plugins,Collection<ConfigMotor> motorConfigurations,List<int> motorConfigurationOrder, DistanceUnits du, Dictionary<string,SignalDescriptor> ds)
    {
      //Write recent files configuration
      var recentFilesElement = new XElement("RecentFiles",
        from file in recentFiles
        select new XElement("file", new XAttribute("FullName", file.CutName))
      );

      //write jog distances
      var jogStepsElement = new XElement("JogSteps",
        from js in jogSteps
        select new XElement("js", new XAttribute("id", js.Id),
          new XAttribute("val", js.Value)
          )
        );

      //write macros configuration
      var macrosElement = new XElement("Macros",
        from macro in macros
        select new XElement("macro", new XAttribute("Caption", macro.Caption), new XAttribute("Action", macro.Action))
        );

      //Write Plugins configuration
      var pluginsElement =
        new XElement("Plugins",
          from k in plugins select new XElement("plugin", new XAttribute("uid", k.Key.UniqueID), new XAttribute("version", k.Key.Version), new XAttribute("enabled", k.Value))
        );

      //Write process configuration
      var processElement = new XElement("Processes",
        from p in Enum.GetValues(typeof(ModuleType)).OfType<ModuleType>()
        select new KeyValuePair<ModuleType, ModuleEntity>(p, axes.First(e => e.Type == p)) into entity
        select new XElement("Module", new XAttribute("Type", ModuleManager.GetUniqueModuleName(entity.Key)),
          new XElement("LastUsedProcess", entity.Value.LastUsedProcess),
          new XElement("ExpandedParts", (long)entity.Value.ExpandedParts))
        );

      //Write motors configuration
      var motorConfigurationsElement = new XElement("MotorConfigurations",
        new XAttribute("DistanceUnits", du == DistanceUnits.Metric ? "Millimeters" : "Inches"),
        from config in motorConfigurations
        select new XElement("Motor",
          new XElement("AxisId", config.IdAxis),       
          new XElement("Port", config.Port),
          new XElement("MotorDirection", config.Inverted),                    
          new XElement("EncoderDirection", config.InvertedEncoder),
          new XElement("MotorOutput", config.Joined),
          new XElement("EncoderOutput", config.EncoderJoined),
          new XElement("PositioningMode", config.PositioningMode),
          new XElement("OperatingMode", config.OperatingMode),
          new XElement("LimitSwitchType", config.LimitSwitchType),
          new XElement("LimitSwitchFilter", config.LimitSwitchFilter),
          new XElement("SlowingDecelerationCoef", config.SlowingDecelerationCoef.ToString(CultureInfo.InvariantCulture)),
          new XElement("SlowingClearanceMm", config.SlowingClearanceMm.ToString(CultureInfo.InvariantCulture)),
          new XElement("StepsPerMm", config.StepsPerMm.ToString(CultureInfo.InvariantCulture)),
          new XElement("StepsPerRotation", config.StepsPerRotation.ToString(CultureInfo.InvariantCulture)),
          new XElement("VelocityPps", config.VelocityPps.ToString(CultureInfo.InvariantCulture)),
          new XElement("AccelerationPps2", config.AccelerationPps2.ToString(CultureInfo.InvariantCulture)),
          new XElement("DecelerationPps2", config.DecelerationPps2.ToString(CultureInfo.InvariantCulture)),
          new XElement("SetVelocityPps", config.SetVelocityPps.ToString(CultureInfo.InvariantCulture)),
          new XElement("SetAccelerationPps2", config.SetAccelerationPps2.ToString(CultureInfo.InvariantCulture)),
          new XElement("SetDecelerationPps2", config.SetDecelerationPps2.ToString(CultureInfo.InvariantCulture)),
          new XElement("DefaultVelocityPps", config.DefaultVelocityPps.ToString(CultureInfo.InvariantCulture)),
          new XElement("DefaultAccelerationPps2", config.DefaultAccelerationPps2.ToString(CultureInfo.InvariantCulture)),
          new XElement("DefaultDecelerationPps2", config.DefaultDecelerationPps2.ToString(CultureInfo.InvariantCulture))
        )
      );

      // Each dictionary entry becomes one Pin element whose Signal attribute holds the key.
      // ReadConfiguration rebuilds each SignalDescriptor from the other attributes of these
      // elements by name, so their attribute names must match the cases in its switch.
      var signalDescriptors = new XElement("PinDescriptors",
                                           from pin in ds
                                           select new XElement("Pin", new XAttribute("Signal", pin.Key), new XAttribute("Index", pin.Value.Index), new XAttribute("Inverted", pin.Value.Inverted), new XAttribute("Description", pin.Value.Description),
                                                               new XAttribute("HideInDiagnosticsTab", pin.Value.HideInDiagnosticsTab), new XAttribute("Virtual", pin.Value.Virtual))
                                           );
      // Built from the same entries and attributes as PinDescriptors, so both sections hold one
      // Pin element per dictionary entry.
      var signalNames = new XElement("PinNames",
                                           from pin in ds
                                           select new XElement("Pin", new XAttribute("Signal", pin.Key), new XAttribute("Index", pin.Value.Index), new XAttribute("Inverted", pin.Value.Inverted), new XAttribute("Description", pin.Value.Description), 
                                                                     new XAttribute("HideInDiagnosticsTab", pin.Value.HideInDiagnosticsTab), new XAttribute("Virtual", pin.Value.Virtual))
                                           );

      //save configuration
      var configurationFile = new XElement("ApplicationConfiguration", recentFilesElement,jogStepsElement,macrosElement,pluginsElement,processElement,motorConfigurationsElement,signalDescriptors,signalNames);
                                            
      // Saving through a StringWriter produces text whose XML declaration names utf-16. That
      // matches the Unicode encoding used for the stream below, so XDocument.Load can decode the
      // bytes again.
      var doc = new XDocument(configurationFile);
      var stringWriter = new StringWriter();
      doc.Save(stringWriter);
      var result = new MemoryStream();
      // Encoding.Unicode writes UTF-16 little-endian with a byte-order mark.
      var sw = new StreamWriter(result, System.Text.Encoding.Unicode);
      sw.Write(stringWriter.ToString());
      // The writer is flushed but not disposed, because disposing a StreamWriter also closes the
      // MemoryStream that is returned.
      sw.Flush();
      // Rewinding lets the caller read the stream from its start. The caller owns the returned
      // stream and is responsible for disposing it.
      result.Position = 0;
      return result;
    }

    /// <summary>
    /// Reads configuration from Xml document.
    /// </summary>
    /// <param name="xmlConfiguration">Contains XML-based configuration.</param>
    /// <param name="recentFiles">Empty list of recent files where entries are added.</param>
    /// <param name="axes">Axes that contains additional configuration items.</param>
    /// <param name="plugins">Collection of enabled plugins.</param>
    /// <param name="configMotor">Collection of additional motor configuration.</param>
    public static void ReadConfiguration(Stream xmlConfiguration, Collection<RecentFileModel> recentFiles, Collection<JogStep> jogSteps, Collection<UserMacro> macros,
                                         List<ModuleEntity> axes , Dictionary<IPluginContext, bool> plugins, Collection<ConfigMotor> configMotor, ref DistanceUnits du, Dictionary<string,SignalDescriptor> ds)
    {
      XDocument doc;
      // The using block disposes the caller's stream once it is loaded, so the caller must not
      // reuse it afterwards.
      using (xmlConfiguration)
      {
        // Setting Position requires a seekable stream; loading starts from the beginning even if
        // the stream was already read or written.
        xmlConfiguration.Position = 0;
        doc = XDocument.Load(xmlConfiguration);
      }

      var config = doc.Element("ApplicationConfiguration");
      // A document without the expected root leaves every collection and du exactly as passed in.
      if (config == null) //check if doc is propely configured
        return;

      var recent = config.Element("RecentFiles");
      if (recent != null)
      {
        foreach (var file in recent.Elements())
        {
          // Entries are appended, so the caller should pass an empty list to avoid keeping earlier
          // items.
          recentFiles.Add(new RecentFileModel(file.AttributeValueOrEmpty("FullName")));
        }
      }

      var jogs = config.Element("JogSteps");
      if (jogs != null)
      {
        // Only jog steps already in the collection are updated; ids from the file that match none
        // of them are ignored. A js element without id or val throws NullReferenceException.
        foreach (var js in jogs.Elements("js"))
        {
          int idx = Int32.Parse(js.Attribute("id").Value);
          var jstep = jogSteps.FirstOrDefault(j => j.Id == idx);
          // Values are written by XAttribute from a double, which formats invariantly, so parsing
          // with the invariant culture keeps a period such as 0.5 readable on comma-decimal
          // systems.
          if(jstep != null)
            jstep.Value = double.Parse(js.Attribute("val").Value, CultureInfo.InvariantCulture);
        }
      }
      var macrosElement = config.Element("Macros");
      if (macrosElement != null)
      {
        foreach (var m in macrosElement.Elements("macro"))
        {
          // Macros are appended rather than matched. A macro element missing Caption or Action
          // throws.
          macros.Add(new UserMacro { Caption = m.Attribute("Caption").Value, Action = m.Attribute("Action").Value });
        }
      }

      var plgs = config.Element("Plugins");
      if (plgs != null)
      {
        //Version check - actually this is not so required taking into account the licensing - but its correct implementation.
        var mostRecentPlugins = new Dictionary<string, string>();
        const String pluginRoot = @"Plugins";
        // The relative path resolves against the process's current directory. Each subfolder is
        // treated as a plugin id, and each of its subfolders as a version name.
        foreach (var uid in Directory.GetDirectories(pluginRoot))
        {
          string mostRecentVersion = null;
          foreach (var version in Directory.GetDirectories(uid))
          {
            // The first version folder seeds the comparison, so a single folder is selected
            // without any further comparison.
            if (mostRecentVersion == null)
              mostRecentVersion = version;
            // Version.Parse compares numerically: with folders 1.2 and 1.10, currV 1.2 is less
            // than newV 1.10, so 1.10 wins. A folder name that is not a version makes Parse throw.
            var newV = Version.Parse(version.Split('\\').Last());
            var currV = Version.Parse(mostRecentVersion.Split('\\').Last());
            if (currV < newV)
              mostRecentVersion = version;
          }
          // A plugin folder with no version subfolders gets no entry, so plugins with that id are
          // removed further down.
          if(mostRecentVersion != null)
            mostRecentPlugins.Add(uid.Split('\\').Last(), mostRecentVersion.Split('\\').Last());   // model FacePlugins_UniqueId > version
        }

        foreach (var pin in plgs.Elements("plugin").ToList())
        {
          var enabled = false;
          var uid = pin.Attribute("uid").Value;
          var enabledAttribute = pin.Attribute("enabled");
          // XAttribute writes a bool as "true", so the case-insensitive comparison with "True"
          // accepts it. A missing or other value leaves enabled false.
          if ((enabledAttribute != null) && (pin.Attribute("enabled").Value.Equals("True", StringComparison.OrdinalIgnoreCase)))
            enabled = pin.Attribute("enabled").Value.Equals("True", StringComparison.OrdinalIgnoreCase);
          else
          {
            // Only the loaded document is changed here; nothing is written back to the source
            // stream.
            pin.SetAttributeValue("enabled", "false");
          }

          // A context with the same uid and version already in the dictionary keeps its current
          // enabled value, and the file's value is ignored.
          if (plugins.Any(e => e.Key.UniqueID == uid && e.Key.Version.Equals(pin.Attribute("version").Value)) == false)
          {
            plugins.Add(new SimplePluginContext(pin.Attribute("uid").Value, pin.Attribute("version").Value), enabled);
          }
        }
        // Keeps only entries whose version equals the newest folder for their id. For example,
        // with folders A\1.0 and A\2.0, a stored A 1.0 entry is not included.
        var upToDatePlugins = plugins.Where(plugin => mostRecentPlugins.ContainsKey(plugin.Key.UniqueID) && mostRecentPlugins[plugin.Key.UniqueID].Equals(plugin.Key.Version)).ToList();
        // The dictionary is copied with ToList before setting values, because assigning through
        // the indexer while enumerating the dictionary itself throws. Every entry that is not up
        // to date ends up disabled.
        foreach (var k in plugins.ToList())
        {
          if (!upToDatePlugins.Contains(k))
            plugins[k.Key] = false;
        }

        //remove plugins with not-existing id
        var allPlugins = plugins.Select(k => k.Key).ToArray();
        // The keys are snapshotted with ToArray, since removing from a dictionary during its own
        // enumeration throws. Entries whose id has no version folder on disk are dropped.
        foreach (var k in allPlugins)
        {
          if (!mostRecentPlugins.ContainsKey(k.UniqueID))
            plugins.Remove(k);
        }           
      }

      var processElements = config.Element("Processes");
      if (processElements != null)
      {
        foreach (var processElement in processElements.Elements())
        {
          var sType = processElement.AttributeValueOrEmpty("Type");
          // Module elements without a Type attribute are skipped instead of failing the whole
          // read.
          if(String.IsNullOrEmpty(sType))
            continue;

          var type = ModuleManager.ModuleTypeFromUniqueName(sType);
          var entity = axes.FirstOrDefault(a => a.Type == type);
          // Types that map to no entity in axes are ignored.
          if(entity == null)
            continue;

          // Both child elements are required; a Module with a Type but no LastUsedProcess or
          // ExpandedParts throws NullReferenceException.
          entity.LastUsedProcess = processElement.Element("LastUsedProcess").Value;
          // Reverses the long cast used when writing, restoring the flag combination stored as a
          // number.
          entity.ExpandedParts = (TordeniaMotorControlParts)long.Parse(processElement.Element("ExpandedParts").Value);
        }
      }

      //reads motor configuration
      var motorConfigurations = config.Element("MotorConfigurations");
      var distanceUnitsAttribute = motorConfigurations != null ? motorConfigurations.Attribute("DistanceUnits") : null;
      if(distanceUnitsAttribute != null)
      {
        // Only the exact, case-sensitive "Millimeters" gives Metric; any other value gives Inches.
        // Without the attribute, du keeps the value the caller passed by ref.
        du = (distanceUnitsAttribute as XAttribute).Value.Equals("Millimeters") ? DistanceUnits.Metric : DistanceUnits.Inches;
      }
      if(motorConfigurations != null)
      {
        foreach (var config1 in motorConfigurations.Elements("Motor"))
        {
          // Only AxisId, MotorDirection, EncoderDirection and the three Default values are
          // optional; every other element is required and throws when missing. Missing AxisId
          // falls back to the X axis. Missing direction elements fall back to false. Each missing
          // Default value copies its Set counterpart, so a motor with SetVelocityPps 1200 and no
          // DefaultVelocityPps gets a DefaultVelocityPps of 1200. Doubles are parsed invariantly,
          // matching how they are written.
          var c = new ConfigMotor
                    {
                      IdAxis =(config1.Element("AxisId") != null)? Convert.ToInt32(config1.Element("AxisId").Value): (int)axisType.X,
                      Port=Convert.ToInt32(config1.Element("Port").Value),
                      Inverted= (config1.Element("MotorDirection") != null) ? Convert.ToBoolean(config1.Element("MotorDirection").Value) : false,
                      InvertedEncoder = (config1.Element("EncoderDirection") != null) ? Convert.ToBoolean(config1.Element("EncoderDirection").Value) : false,
                      Joined = Convert.ToBoolean(config1.Element("MotorOutput").Value),
                      EncoderJoined = Convert.ToBoolean(config1.Element("EncoderOutput").Value),
                      PositioningMode = Convert.ToInt32(config1.Element("PositioningMode").Value),
                      OperatingMode = Convert.ToInt32(config1.Element("OperatingMode").Value),
                      LimitSwitchType = Convert.ToInt32(config1.Element("LimitSwitchType").Value),
                      LimitSwitchFilter = Convert.ToInt32(config1.Element("LimitSwitchFilter").Value),
                      SlowingDecelerationCoef = Convert.ToDouble(config1.Element("SlowingDecelerationCoef").Value, CultureInfo.InvariantCulture),
                      SlowingClearanceMm = Convert.ToDouble(config1.Element("SlowingClearanceMm").Value, CultureInfo.InvariantCulture),
                      StepsPerMm = Convert.ToDouble(config1.Element("StepsPerMm").Value, CultureInfo.InvariantCulture),
                      StepsPerRotation = Convert.ToDouble(config1.Element("StepsPerRotation").Value, CultureInfo.InvariantCulture),
                      VelocityPps = Convert.ToDouble(config1.Element("VelocityPps").Value, CultureInfo.InvariantCulture),
                      AccelerationPps2 = Convert.ToDouble(config1.Element("AccelerationPps2").Value, CultureInfo.InvariantCulture),
                      DecelerationPps2 = Convert.ToDouble(config1.Element("DecelerationPps2").Value, CultureInfo.InvariantCulture),
                      SetVelocityPps = Convert.ToDouble(config1.Element("SetVelocityPps").Value, CultureInfo.InvariantCulture),
                      SetAccelerationPps2 = Convert.ToDouble(config1.Element("SetAccelerationPps2").Value, CultureInfo.InvariantCulture),
                      SetDecelerationPps2 = Convert.ToDouble(config1.Element("SetDecelerationPps2").Value, CultureInfo.InvariantCulture),
                      // backward compatibility
                      DefaultVelocityPps = config1.Element("DefaultVelocityPps") != null ? Convert.ToDouble(config1.Element("DefaultVelocityPps").Value, CultureInfo.InvariantCulture) : Convert.ToDouble(config1.Element("SetVelocityPps").Value, CultureInfo.InvariantCulture),
                      DefaultAccelerationPps2 = config1.Element("DefaultAccelerationPps2") != null ? Convert.ToDouble(config1.Element("DefaultAccelerationPps2").Value, CultureInfo.InvariantCulture) : Convert.ToDouble(config1.Element("SetAccelerationPps2").Value, CultureInfo.InvariantCulture),
                      DefaultDecelerationPps2 = config1.Element("DefaultDecelerationPps2") != null ? Convert.ToDouble(config1.Element("DefaultDecelerationPps2").Value, CultureInfo.InvariantCulture) : Convert.ToDouble(config1.Element("SetDecelerationPps2").Value, CultureInfo.InvariantCulture)
                    };
          // Motors are appended in file order.
          configMotor.Add(c);
        }
      }
      else
      {
        // support for old config files
        Collection<ConfigMotor> configMotorOld = new Collection<ConfigMotor>();
        // ReadConfiguration0 takes a stream and disposes it, so the already-loaded document is
        // saved into a fresh MemoryStream for it. ReadConfiguration0 resets Position itself before
        // loading.
        var legacyConfiguration = new MemoryStream();
        doc.Save(legacyConfiguration);
        ReadConfiguration0(legacyConfiguration, recentFiles, configMotor, out configMotorOld);
        // The conversion below runs only when the legacy read produced at least one motor.
        if (configMotorOld != null && configMotorOld.Count > 0)
        {
          AxesConfigCreator axesCfCreator = new AxesConfigCreator();
          // The list passes the axis ids X, Y, Z, Rz, W, L and XYZ in that order.
          axesCfCreator.readOldConfiguration(configMotorOld, new ObservableCollection<ConfigMotor>(configMotor), new List<int>() { (int)axisType.X, (int)axisType.Y, (int)axisType.Z, (int)axisType.Rz, (int)axisType.W, (int)axisType.L, (int)axisType.XYZ });
          // mergeWithOldConfig runs only when createNewConfigFile returns 0.
          if(axesCfCreator.createNewConfigFile(new ObservableCollection<ConfigMotor>(configMotor), plugins, du) == 0)
            axesCfCreator.mergeWithOldConfig(new ObservableCollection<ConfigMotor>(configMotor), configMotorOld, du);
        }
      }
      
      //pins description
      var desc = config.Element("PinDescriptors");
      // Clearing happens before the section check, so ds ends up empty when the file has no
      // PinDescriptors section.
      ds.Clear();
      if (desc != null)
      {
        foreach(var d in desc.Elements())
        {
          // Each Pin element must have at least one attribute; otherwise attr is null and reading
          // its Name throws.
          var attr = d.FirstAttribute;
          var sDescriptor = new SignalDescriptor();
          // A do-while handles the first attribute before the null check, then walks the element's
          // attributes in order. Names without a matching case, such as the signal key, are
          // skipped.
          do
          {
            switch(attr.Name.ToString())
            {
              case "Index":
                {
                  // Int32.Parse and Boolean.Parse below throw on malformed values. Boolean.Parse
                  // ignores case, so the "true" written by XAttribute parses.
                  sDescriptor.Index = Int32.Parse(attr.Value);
                  break;
                }
              case "Inverted":
                {
                  sDescriptor.Inverted = Boolean.Parse(attr.Value);
                  break;
                }
              case "Description":
                {
                  sDescriptor.Description = attr.Value;
                  break;
                }
              case "HideInDiagnosticsTab":
                {
                  sDescriptor.HideInDiagnosticsTab = Boolean.Parse(attr.Value);
                  break;
                }
              case "Virtual":
                {
                  sDescriptor.Virtual = Boolean.Parse(attr.Value);
                  break;
                }
            }
            attr = attr.NextAttribute;
          } while(attr != null);
          // The dictionary key comes from the attribute named by the ConstantTags lookup. A
          // repeated key makes Add throw ArgumentException.
          ds.Add(d.Attribute(ConstantTags.XmlTag(ConstantTags.XmlTags.XmlValueSignal)).Value, sDescriptor);
        }
      }
    }

    /// <summary>
    /// Legacy method for reading old configuration files.
    /// </summary>
    private static void ReadConfiguration0(Stream xmlConfiguration, Collection<RecentFileModel> recentFiles, Collection<ConfigMotor> configMotor, out Collection<ConfigMotor> configMotorOld)
    {
      XDocument doc;
      // Assigned before anything else, so the out collection is empty rather than null on the
      // early return.
      configMotorOld = new Collection<ConfigMotor>();
      // Like ReadConfiguration, this method disposes the stream it is given and rewinds it before
      // loading.
      using (xmlConfiguration)
      {
        xmlConfiguration.Position = 0;
        doc = XDocument.Load(xmlConfiguration);
      }

      var config = doc.Element("ApplicationConfiguration");
      if (config == null) //check if doc is propely configured
        return;

      var recent = config.Element("RecentFiles");
      if (recent != null)
      {
        foreach (var file in recent.Elements())
        {
          // Recent file entries are appended to the same list that the caller passes in.
          recentFiles.Add(new RecentFileModel(file.AttributeValueOrEmpty("FullName")));
        }
      }

      //reads motor configuration
      var motorConfigurations = config.Element("MotorConfigurations");
      if (motorConfigurations != null)
      {
        foreach (var config1 in motorConfigurations.Elements("Motor"))
        {
          // In this layout every listed element is required except the three Default values, which
          // fall back to their Set counterparts. No AxisId is read, so IdAxis keeps whatever
          // default ConfigMotor gives it.
          var c = new ConfigMotor
                    {
                      Port = Convert.ToInt32(config1.Element("Port").Value),
                      Inverted = Convert.ToBoolean(config1.Element("MotorDirection").Value),
                      InvertedEncoder = Convert.ToBoolean(config1.Element("EncoderDirection").Value),
                      Joined = Convert.ToBoolean(config1.Element("MotorOutput").Value),
                      EncoderJoined = Convert.ToBoolean(config1.Element("EncoderOutput").Value),
                      PositioningMode = Convert.ToInt32(config1.Element("PositioningMode").Value),
                      OperatingMode = Convert.ToInt32(config1.Element("OperatingMode").Value),
                      LimitSwitchType = Convert.ToInt32(config1.Element("LimitSwitchType").Value),
                      LimitSwitchFilter = Convert.ToInt32(config1.Element("LimitSwitchFilter").Value),
                      SlowingDecelerationCoef = Convert.ToDouble(config1.Element("SlowingDecelerationCoef").Value, CultureInfo.InvariantCulture),
                      SlowingClearanceMm = Convert.ToDouble(config1.Element("SlowingClearanceMm").Value, CultureInfo.InvariantCulture),
                      StepsPerMm = Convert.ToDouble(config1.Element("StepsPerMm").Value, CultureInfo.InvariantCulture),
                      StepsPerRotation = Convert.ToDouble(config1.Element("StepsPerRotation").Value, CultureInfo.InvariantCulture),
                      VelocityPps = Convert.ToDouble(config1.Element("VelocityPps").Value, CultureInfo.InvariantCulture),
                      AccelerationPps2 = Convert.ToDouble(config1.Element("AccelerationPps2").Value, CultureInfo.InvariantCulture),
                      DecelerationPps2 = Convert.ToDouble(config1.Element("DecelerationPps2").Value, CultureInfo.InvariantCulture),
                      SetVelocityPps = Convert.ToDouble(config1.Element("SetVelocityPps").Value, CultureInfo.InvariantCulture),
                      SetAccelerationPps2 = Convert.ToDouble(config1.Element("SetAccelerationPps2").Value, CultureInfo.InvariantCulture),
                      SetDecelerationPps2 = Convert.ToDouble(config1.Element("SetDecelerationPps2").Value, CultureInfo.InvariantCulture),
                      // backward compatibility
                      DefaultVelocityPps = config1.Element("DefaultVelocityPps") != null ? Convert.ToDouble(config1.Element("DefaultVelocityPps").Value, CultureInfo.InvariantCulture) : Convert.ToDouble(config1.Element("SetVelocityPps").Value, CultureInfo.InvariantCulture),
                      DefaultAccelerationPps2 = config1.Element("DefaultAccelerationPps2") != null ? Convert.ToDouble(config1.Element("DefaultAccelerationPps2").Value, CultureInfo.InvariantCulture) : Convert.ToDouble(config1.Element("SetAccelerationPps2").Value, CultureInfo.InvariantCulture),
                      DefaultDecelerationPps2 = config1.Element("DefaultDecelerationPps2") != null ? Convert.ToDouble(config1.Element("DefaultDecelerationPps2").Value, CultureInfo.InvariantCulture) : Convert.ToDouble(config1.Element("SetDecelerationPps2").Value, CultureInfo.InvariantCulture)
                    };
          // Motors go only into configMotorOld, in file order, for ReadConfiguration to convert.
          configMotorOld.Add(c);
        }
      }
    }
  }
}
