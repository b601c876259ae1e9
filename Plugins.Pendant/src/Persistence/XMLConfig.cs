using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using Plugins.Pendant.Constants;
using Plugins.Pendant.Models;
using Shared.Constants;
using Shared.Core;
using Shared.Enumerations;

namespace Plugins.Pendant.Persistence
{
    /// <summary>
    /// Keeps the pendant settings in an XML file in the plug-in's config folder. Without a
    /// readable file the default profile of every device type is built for every module.
    /// </summary>
    public class XMLConfig
    {
        private const string ConfigName = "Pendant";

        private static readonly Type[] KnownTypes =
        {
            typeof(GenericProfile), typeof(XInputProfile), typeof(PlcmR1PendantProfile),
            typeof(Whb04LPendantProfile), typeof(Whb04BPendantProfile), typeof(AnalogMinMaxPendantFunction)
        };

        private static readonly ModuleType[] DefaultModules = { ModuleType.Milling, ModuleType.Plasma, ModuleType.Oxyfuel, ModuleType.Sktb };

        private static readonly PendantInputType[] DefaultDeviceTypes =
        {
            PendantInputType.XInput, PendantInputType.PlPendant, PendantInputType.Whb04LPendant,
            PendantInputType.Whb04BPendant, PendantInputType.Whb04BGray, PendantInputType.Whb04BOrange
        };

        private readonly object _syncRoot = new object();
        private string _configPath;

        /// <summary>
        /// The working directory is the plug-ins folder, so only the Config part of the shared
        /// config path template is added to it.
        /// </summary>
        public void Init(string workingDirectory)
        {
            var template = SharedConstants.PluginConfigPathTemplate;
            var configPart = template.Substring(template.IndexOf("Config", StringComparison.Ordinal));
            _configPath = Path.Combine(workingDirectory ?? string.Empty,
                string.Format(configPart, ConfigName, SharedConstants.PluginConfigExtension));
        }

        public PendantConfig GetConfig()
        {
            lock (_syncRoot)
            {
                if (File.Exists(_configPath))
                {
                    try
                    {
                        using (var reader = XmlReader.Create(_configPath))
                        {
                            return (PendantConfig)CreateSerializer().ReadObject(reader);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex, Logger.Level.Error, PluginConstants.PluginLabel);
                    }
                }

                return CreateDefaultConfig();
            }
        }

        public void SaveConfig(PendantConfig config)
        {
            lock (_syncRoot)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_configPath));
                using (var writer = XmlWriter.Create(_configPath, new XmlWriterSettings { Indent = true }))
                {
                    CreateSerializer().WriteObject(writer, config);
                }
            }
        }

        private static DataContractSerializer CreateSerializer()
        {
            return new DataContractSerializer(typeof(PendantConfig), KnownTypes);
        }

        private static PendantConfig CreateDefaultConfig()
        {
            var config = new PendantConfig();
            var factory = new PendantProfileFactory();
            var id = 0;
            foreach (var module in DefaultModules)
            {
                config.System.LastUsedProfiles[module] = -1;
                foreach (var deviceType in DefaultDeviceTypes)
                {
                    config.Input.Profiles.Add(factory.CreateProfile(deviceType, module, id++));
                }
            }

            return config;
        }
    }
}
