/*
 * Holds application-wide constants for the UI: button values, GUID keys, default paths, config,
 * log and temp file names, and launch-argument templates. Path properties are built from one
 * another, so the client and server config folders resolve to the same folder under the user's
 * local application data, and the themes and plugins folders sit beneath it. Expression-bodied
 * properties are recomputed on every read; only AssemblyList is built once.
 */
namespace Ui.Constants {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows;
    using Shared.Enumerations;
    using Shared.Models;
    using Ui.Enumerations;
    using Ui.Models;
    using Cursors = System.Windows.Input.Cursors;

    public static partial class PMConstants {
        /// <summary>
        /// Button state is carried as a double, 1.0 when pressed and 0.0 when released.
        /// </summary>
        public const double BtnPressedValue = 1.0;
        public const double BtnReleasedValue = 0.0;
        public const string MacroEditorGUID = "E3B50F33-E3C5-4CEF-A614-D33FC03BF071";
        public const string PendantSupportGUID = "7FC5C536-0224-405E-B1E6-B67E86FE593F";
        public const string FallbackThemeId = "DarkMatter";
        public const byte BitsOnByte = 8;

        /// <summary>
        /// These are readonly, so only a field initializer or the type's static constructor can set
        /// them; of the four here, only the file name has an initializer.
        /// </summary>
        private static readonly int startupValue;
        private static readonly string defaultSupportText;
        private static readonly string clientTempFileName = "RecoveryImport.xml";
        private static readonly string clientTempFileExtension;
        private static readonly int clientTempFileLimit;

        internal static int StartupValue => startupValue;

        public static int SplashScreenTimeout => 4000;

        public static string EditorPathDefault => @"C:\Program Files (x86)\Notepad++\notepad++.exe";

        public static string BugReportPathDefault => @"C:\liquids\openfile\evtevex_liquids_bug_report.html";

        public static string GCodeExtensionsDefault => "";

        public static string ClientConfigRootFolder => Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

        /// <summary>
        /// Shares its folder with ServerConfigRootFolder, so client and server config live side by
        /// side.
        /// </summary>
        public static string ClientConfigFolder => PMConstants.ClientConfigRootFolder + "\\Northwind Automation";

        public static string ServerConfigRootFolder => PMConstants.ClientConfigRootFolder + "\\Northwind Automation";

        public static string ThemesDirectory => PMConstants.ServerConfigRootFolder + "\\Themes";

        internal static string DefaultSupportText => defaultSupportText;

        public static string DefaultSupportEmailAddress => "support@vendor.example";

        public static string ClientConfigFileName => "ClientConfig.xml";

        public static string ClientDefaultWorkingDirectoryPath => @"C:\Liquids";

        public static string ClientTempDirectoryPath => PMConstants.ClientDefaultWorkingDirectoryPath + "\\Temp";

        public static string ClientTempGcodeFileName => "TestScript.txt";

        internal static string ClientTempFileName => clientTempFileName;

        internal static string ClientTempFileExtension => clientTempFileExtension;

        internal static int ClientTempFileLimit => clientTempFileLimit;

        /// <summary>
        /// Unlike the neighbouring paths, this one uses Path.Combine, which inserts the separator
        /// itself.
        /// </summary>
        public static string ClientPlasmaPresetLibFileName => System.IO.Path.Combine(PMConstants.ClientDefaultWorkingDirectoryPath, "PlasmaPresetLib.xml");

        /// <summary>
        /// These names are relative and use the platform separator, so callers must resolve them
        /// against a base directory.
        /// </summary>
        public static string ServerConfigFileName => "PluginModulesConfig" + Path.DirectorySeparatorChar + "ServerConfig.xml";

        public static string ServerLogFileName => "PluginModulesConfig" + Path.DirectorySeparatorChar + "ServerLog.txt";

        public static string CurrentGCodeLogFileName => "PluginModulesConfig" + Path.DirectorySeparatorChar + "GCodeLog.txt";

        public static string SysInfoToolName => "PluginModulesConfig" + Path.DirectorySeparatorChar + "PMSystemInfo";

        public static string SysInfoLogName => "PMSysInfoLog";

        public static string ReportFileNameBase => "PM_Motor_Report";

        public static string ReportArchiveExtension => "zip";

        public static string PluginsPath => PMConstants.ClientConfigFolder + "\\Plugins";

        /// <summary>
        /// Appends the release-notes suffix only when it is non-empty; with the current "-U2", the
        /// result is the base name followed by -U2.
        /// </summary>
        public static string SharedModuleName => "Liquids" + (string.Empty == PMConstants.CurrentReleaseNotesExtension ? string.Empty : PMConstants.CurrentReleaseNotesExtension);

        public static string DefaultLibraryExtension => "plib";

        public static string PluginExtension => "plugin";

        public static string CurrentReleaseNotesExtension => "-U2";

        public static string RelativeUpdaterPath => @"PluginModulesConfig\PMUpdater";

        /// <summary>
        /// Doubled braces are literal braces under string.Format; Format(ArgTemplate, "Start",
        /// "host", "") yields {"Mode":"Start","Server-Address":"host"}. Whatever fills {2} must
        /// begin with its own comma, since CultureArg and FeedArg carry none.
        /// </summary>
        public static string ArgTemplate => "{{\"Mode\":\"{0}\",\"Server-Address\":\"{1}\"" + "{2}" + "}}";

        public static string CultureArg => "\"Language\":\"{0}\"";

        public static string StartArg => "Start";

        public static string FeedArg => "\"Feed\":\"{0}\"";

        /// <summary>
        /// Built once at type initialization, reading SharedModuleName at that moment; the list
        /// itself stays mutable.
        /// </summary>
        public static List<string> AssemblyList { get; } = new List<string> {
            "Bridge",
            PMConstants.SharedModuleName,
            "Communication",
            "Shared",
            "Toolpath",
            "Visualization"
        };
    }
}
