/*
 * Supplies the shared plugin names, file patterns and per-user storage paths. Most values are
 * fixed getters. The static constructor runs before any member is first read. It sets the two
 * config extensions, builds the profile directories under the local application data folder and
 * creates the fallback culture. PluginProxy reads the context key, app domain name, entry class
 * name and file filter when it discovers plugins.
 */
using System;
using System.Globalization;
using System.IO;

namespace Shared.Constants
{
    public static class SharedConstants
    {
        #region Plugin Contexts And Folders

        public static string PluginContextKey { get { return "PluginProxyContext"; } }
        public static string PluginsAppDomainName { get { return "PluginsAppDomain"; } }
        public static string PluginEntryPointClass { get { return "PluginMain"; } }
        /// <summary>
        /// A file search pattern. PluginProxy applies it recursively, through every subdirectory of
        /// the plugin folder.
        /// </summary>
        public static string PluginFilter { get { return "*.pmplugin"; } }
        public static string PluginPathArg { get { return "plugin"; } }
        public static string EndpointArg { get { return "endpoint"; } }
        /// <summary>
        /// Ends with a backslash, so the path combined from it in the static constructor also ends
        /// with one.
        /// </summary>
        public static string PluginsFolder { get { return "Plugins\\"; } }
        public static string PluginStarterName { get { return "Plugins.PluginHost.exe"; } }

        #endregion

        #region Plugin Config Information
        /// <summary>
        /// {CompanyName}\{SoftwareName}\Plugins\Config\{0}\{0}{1}
        /// </summary>
        public static string PluginConfigPathTemplate =>
            CompanyName +
            Path.DirectorySeparatorChar +
            SoftwareName +
            Path.DirectorySeparatorChar +
            "Plugins" +
            Path.DirectorySeparatorChar +
            "Config" +
            Path.DirectorySeparatorChar +
            "{0}" +
            Path.DirectorySeparatorChar +
            "{0}{1}";

        /// <summary>
        /// These fields are public and writable, unlike the getters. They are meant for the {1}
        /// slot of PluginConfigPathTemplate, whose {0} appears twice. For example, formatting with
        /// "Foo" and ".config" gives {CompanyName}\{SoftwareName}\Plugins\Config\Foo\Foo.config on
        /// Windows.
        /// </summary>
        public static string PluginConfigExtension;
        public static string PluginDefaultConfigExtension;
        #endregion


        public static int HostPollInterval => 1000;
#pragma warning disable SA1000 // Keywords should be spaced correctly
        public static string CompanyName { get; } = "Melrito";

        public static string SoftwareName { get; } = "PUMOTIX";
#pragma warning restore SA1000 // Keywords should be spaced correctly

        public static string RootProfileDirectory { get; }
        public static string DefaultPluginsProfileDirectory { get; }
        public static CultureInfo FallbackCulture { get; }

        static SharedConstants()
        {
            PluginConfigExtension = ".config";
            PluginDefaultConfigExtension = ".default";

            // The second part ends with a separator, so RootProfileDirectory is a folder path with
            // a trailing separator.
            RootProfileDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                CompanyName +
                Path.DirectorySeparatorChar +
                SoftwareName +
                Path.DirectorySeparatorChar);

            // This must come after RootProfileDirectory is assigned, because it reads that value.
            // The root already ends with a separator, so Combine just appends "Plugins\".
            DefaultPluginsProfileDirectory = Path.Combine(
                RootProfileDirectory,
                SharedConstants.PluginsFolder);

            FallbackCulture = new CultureInfo("en-US");
        }
    }
}
