using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows.Input;
using Ui.Enumerations;
using Ui.Models;
using Newtonsoft.Json;
using Shared.Models;
using Shared.Enumerations;

namespace Ui.Constants {
	public static partial class PMConstants {
		/// <summary>
		/// Default name of localhost
		/// </summary>
		public static string LocalhostName { get { return localhostName; } }

		/// <summary>
		/// Default pumotix production server ip-addres
		/// </summary>
		public static string DefaultIpAddress { get { return defaultIpAddress; } }

		/// <summary>
		/// Default PLC-M production server ip-addres
		/// </summary>
		public static string DefaultIpAddressPlcm { get { return defaultIpAddressPlcm; } }

		/// <summary>
		/// Default ip mask for pumotix network station
		/// </summary>
		public static string DefaultIpMask { get { return defaultIpMask; } }

		/// <summary>
		/// Broadcast ip for pumotix network
		/// </summary>
		public static string BroadcastIpString { get { return broadcastIpString; } }

		/// <summary>
		/// Default pumotix network gate
		/// </summary>
		public static string DefaultIpGate { get { return defaultIpGate; } }

		/// <summary>
		/// Default move order before preparation (middle of X axis & near of Y (forward))
		/// </summary>
#if FOREIGN_CONSTANTS
		public static string DefaultPrepMoveOrder { get { return $"X({Utility.GetWorkingArea(S2Geometry.Flags.L).X2/2}) Y({Utility.GetWorkingArea(S2Geometry.Flags.L).Y2 * 0.8})"; } }
#else
		public static string DefaultPrepMoveOrder { get { return "X(0) Y(0)"; } }
#endif

		/// <summary>
		/// Default safe Z type for GCode generation
		/// </summary>
		public static SafeZType DefaultSafeZType { get { return defaultSafeZType; } }

		/// <summary>
		/// Default gcode cache size
		/// </summary>
		public static long DefaultGcodeCacheSize { get { return defaultGcodeCacheSize; } }

		/// <summary>
		/// Count of server descriptors that can be saved in preferences
		/// </summary>
		public static int ServerDescriptorsCount { get { return serverDescriptorsCount; } }

		/// <summary>
		/// Default "pumotix moved" server ip-addres
		/// </summary>
		public static IPAddress DefaultServerIp { get { return defaultServerIp; } }

		/// <summary>
		/// Default port for connecting to command socket for "pumotix moved" LIBRARY
		/// </summary>
		public static int DefaultCmdPort { get { return defaultCmdPort; } }
		
		/// <summary>
		/// Default reconnect interval (to "pumotix moved" LIBRARY) in ms
		/// </summary>
		public static int DefaultCmdReconnectInterval { get { return defaultCmdReconnectInterval; } }

		/// <summary>
		/// Default count of user Macros
		/// </summary>
		public static int DefaultUserMacroCount { get { return defaultUserMacroCount; } }

		/// <summary>
		/// Max count of user Macros
		/// </summary>
		public static int MaxUserMacroCount { get { return maxUserMacroCount; } }

		/// <summary>
		/// User macro postfix (allows to configure how to get macro name from configured function name)
		/// </summary>
		public static string UserMacroPostfix { get { return userMacroPostfix; } }

		/// <summary>
		/// Max count of recent files
		/// </summary>
		public static int MaxRecentFiles { get { return maxRecentFiles; } }

		/// <summary>
		/// round to (down) for counting jog rate multipier
		/// <para>Must be > 0!</para>
		/// </summary>
		public static int JogRateRoundTo { get { return jogRateRoundTo; } }

		/// <summary>
		/// Round to zero for pumotix axes coords
		/// </summary>
		public static int RoundToZero { get { return roundToZero; } }

		/// <summary>
		/// Maximum plugin restart attempts, who crashed 
		/// </summary>
		public static byte MaxPluginRestartAttempts { get { return maxPluginRestartAttempts; } }

		/// <summary>
		/// Shift key pressed code
		/// </summary>
		public static CMDModifiers ShiftKeyPressed { get { return shiftKeyPressed; } }

		/// <summary>
		/// Ctrl key pressed code
		/// </summary>
		public static CMDModifiers CtrlKeyPressed { get { return ctrlKeyPressed; } }

		/// <summary>
		/// Alt key pressed code
		/// </summary>
		public static CMDModifiers AltKeyPressed { get { return altKeyPressed; } }

		/// <summary>
		/// If loaded Gcode lines count more then that constant, we automaticaly set visualization quality to Fast
		/// </summary>
		public static int MaxGcodeLinesCountForReduceVisQuality { get { return maxGcodeLinesCountForReduceVisQuality; } }

		/// <summary>
		/// If loaded Gcode file size more then that constant, we automaticaly skip heuristic for encoding detection
		/// </summary>
		public static int MaxGcodeFileSizeForHeuristicEncodingDetection { get { return maxGcodeFileSizeForHeuristicEncodingDetection; } }

		/// <summary>
		/// Min tag bytes count
		/// </summary>
		public static int MinDeviceTagBytesCount { get { return minDeviceTagBytesCount; } }

		/// <summary>
		/// Max tag bytes count to show
		/// </summary>
		public static int MaxDeviceTagBytesCount { get { return maxDeviceTagBytesCount; } }

		/// <summary>
		/// Default keyboard key combinations
		/// </summary>
		public static Dictionary<CompositeID, KeyboardShortcutInfo> DefaultKeyboardShortcuts { get { return defaultKeyboardShortcuts; } }

		/// <summary>
		/// Keys that used as modifiers
		/// </summary>
		public static Dictionary<Key, string> SupportedShortcutModifiers { get { return supportedShortcutModifiers; } }

		/// <summary>
		/// Keys that we 100% can use with Alt
		/// </summary>
		public static Dictionary<Key, string> AltShortcutKeysAvailable { get { return altShortcutKeysAvailable; } }

		/// <summary>
		/// Keys that we 100% can use as Shortcut
		/// </summary>
		public static Dictionary<Key, string> ShortcutKeysAvailable { get { return shortcutKeysAvailable; } }

		/// <summary>
		/// Default UN-packed folder for plugin server
		/// </summary>
		public static string PluginServerAddressTemplate { get { return pluginServerAddressTemplate; } }

		/// <summary>
		/// Default UN-packed plugin server name
		/// </summary>
		public static string PluginServerName { get { return pluginServerName; } }

		/// <summary>
		/// Default plugin manager label
		/// </summary>
		public static string PluginManagerLabel { get { return pluginManagerLabel; } }

		/// <summary>
		/// Default properties for pumotix TOOL TABLE CONFIG (TOOL_NUMBER different from slot)
		/// </summary>
		public static Dictionary<ToolNumbers, ToolInfo> ToolTableConfigToolNumbersInfo { get { return ToolNames; } }

		/// <summary>
		/// Default properties for pumotix TOOL TABLE CONFIG (POCKET_NUMBER list)
		/// </summary>
		public static Dictionary<PocketNumbers, PocketInfo> ToolTableConfigPocketNumbersInfo { get { return PocketNames; } }

		/// <summary>
		/// Count pds of pumotix TOOL CONFIG ("Diameter", "Type", "SlotId" && "PocketId" props for each tool)
		/// </summary>
		internal static int PTTCVarsCount { get { return pTTCVarsCount; } }

		/// <summary>
		/// Predefined jog rates
		/// </summary>
		internal static List<JogStep> PredefinedJogRates { get { return predefinedJogRates; } }

		/// <summary>
		/// Inch to millimeter multiplier
		/// </summary>
		public static double InchToMmMultiplier { get { return inchToMmMultiplier; } }

		/// <summary>
		/// Vendor web link
		/// </summary>
		internal static Uri VendorWebSiteUri { get { return vendorWebSiteUri; } }

		/// <summary>
		/// Vendor web link
		/// </summary>
		internal static Uri VendorWebSiteRuUri { get { return vendorWebSiteRuUri; } }

		/// <summary>
		/// Vendor web link
		/// </summary>
		internal static string VendorWebSite { get { return vendorWebSite; } }

		/// <summary>
		/// Vendor web link
		/// </summary>
		internal static string VendorWebSiteRu { get { return vendorWebSiteRu; } }

		/// <summary>
		/// Official product web link
		/// </summary>
		public static string OfficialProductWebSiteRu => officialProductWebSiteRu;

		/// <summary>
		/// Next 'Update plm' timestamp
		/// <para>Compare version for this and prev versions</para>
		/// date: 01 Jun 24
		/// </summary>
		internal static uint NextUpdatePromt { get { return 1717189200; } }

		/// <summary>
		/// Timeout for countinous press button "Modify loaded toolpath"
		/// </summary>
		internal static TimeSpan TimeoutModifyToolPath { get { return timeoutModifyToolPath; } }

		/// <summary>
		/// Tab index for 'Motor' tab item
		/// <para>Count tab items from 'right' to 'left'</para>
		/// </summary>
		public static int MotorTabIndex { get { return motorTabIndex; } }
	}
}
