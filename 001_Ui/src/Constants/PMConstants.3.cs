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
		public static string LocalhostName { get { return JDDCIMMPHMIILHOPGKEFJJJMCELNBBHGCMDL; } }

		/// <summary>
		/// Default pumotix production server ip-addres
		/// </summary>
		public static string DefaultIpAddress { get { return JFDAMLBANIKAOOBCPHKIKAOCCIIHKABEMJHH; } }

		/// <summary>
		/// Default PLC-M production server ip-addres
		/// </summary>
		public static string DefaultIpAddressPlcm { get { return BBBIKNFPFGLFEMIKMPKLBDDCLOGFKLIAGCNE; } }

		/// <summary>
		/// Default ip mask for pumotix network station
		/// </summary>
		public static string DefaultIpMask { get { return EMGPIMKKKEDJAMBJOBKJBBONBHAPIFGKJAEG; } }

		/// <summary>
		/// Broadcast ip for pumotix network
		/// </summary>
		public static string BroadcastIpString { get { return FOHHJNJNGLDPPMDFPJKLEAPIMMHPEPDDCGAH; } }

		/// <summary>
		/// Default pumotix network gate
		/// </summary>
		public static string DefaultIpGate { get { return CLBANJGEBPDDLHBLFPCAIHOBKIBPAHANOIIJ; } }

		/// <summary>
		/// Default move order before preparation (middle of X axis & near of Y (forward))
		/// </summary>
		public static string DefaultPrepMoveOrder { get { return $"X({Utility.GetWorkingArea(S2Geometry.Flags.L).X2/2}) Y({Utility.GetWorkingArea(S2Geometry.Flags.L).Y2 * 0.8})"; } }

		/// <summary>
		/// Default safe Z type for GCode generation
		/// </summary>
		public static SafeZType DefaultSafeZType { get { return LCIGKGOFEJLAIABKNIMLBMLMJFDBDLDAODHJ; } }

		/// <summary>
		/// Default gcode cache size
		/// </summary>
		public static long DefaultGcodeCacheSize { get { return ECACMFKPLPBPPOAAMNJGDBBJBNLNKMKKBOFI; } }

		/// <summary>
		/// Count of server descriptors that can be saved in preferences
		/// </summary>
		public static int ServerDescriptorsCount { get { return OKFPNKDDMJKGLBCDNILHBNLAJPHECAALKABM; } }

		/// <summary>
		/// Default "pumotix moved" server ip-addres
		/// </summary>
		public static IPAddress DefaultServerIp { get { return GGMKGOPHAPLHKAJMNEMIGAEDKOMPOCOFHPOE; } }

		/// <summary>
		/// Default port for connecting to command socket for "pumotix moved" LIBRARY
		/// </summary>
		public static int DefaultCmdPort { get { return CEDNKAECEDLIKGAMOEODNBNEKBBPHLDEFPPH; } }
		
		/// <summary>
		/// Default reconnect interval (to "pumotix moved" LIBRARY) in ms
		/// </summary>
		public static int DefaultCmdReconnectInterval { get { return MAIPEHKDNCDHBFOAMGOIKDJGOPNIJFANPPHN; } }

		/// <summary>
		/// Default count of user Macros
		/// </summary>
		public static int DefaultUserMacroCount { get { return DDCFIHPHDNGHLGELJBPGBNDEOLFAEPNOHLAN; } }

		/// <summary>
		/// Max count of user Macros
		/// </summary>
		public static int MaxUserMacroCount { get { return EDDBNBCOOMHGDKMJMKJOHHIGOBFNIMNDNBDA; } }

		/// <summary>
		/// User macro postfix (allows to configure how to get macro name from configured function name)
		/// </summary>
		public static string UserMacroPostfix { get { return CJFINHFNLPDJHOKCDFEMFLADOEONIDACBNKH; } }

		/// <summary>
		/// Max count of recent files
		/// </summary>
		public static int MaxRecentFiles { get { return CGGNHCCAJBFKCKEAIIOIPICBFBDJIHMCABAK; } }

		/// <summary>
		/// round to (down) for counting jog rate multipier
		/// <para>Must be > 0!</para>
		/// </summary>
		public static int JogRateRoundTo { get { return DDMHPAJLCMILBCFLKLBHDLKANNNDHEHLCGLL; } }

		/// <summary>
		/// Round to zero for pumotix axes coords
		/// </summary>
		public static int RoundToZero { get { return FDFAKFHEODEKDDIBOHCJFEJKDDFOBFEDPFIG; } }

		/// <summary>
		/// Maximum plugin restart attempts, who crashed 
		/// </summary>
		public static byte MaxPluginRestartAttempts { get { return NCKOAJNGNADNIDBOFOBOFPMIDKCFNOBEGEGO; } }

		/// <summary>
		/// Shift key pressed code
		/// </summary>
		public static CMDModifiers ShiftKeyPressed { get { return OGMAGJJPLIMPBKFKJEPLLKKCIPCGHBBILPPD; } }

		/// <summary>
		/// Ctrl key pressed code
		/// </summary>
		public static CMDModifiers CtrlKeyPressed { get { return PBODBPAIDKODHBMDPNLANHGOCOEFEHIPHEGO; } }

		/// <summary>
		/// Alt key pressed code
		/// </summary>
		public static CMDModifiers AltKeyPressed { get { return BHFAKBMLHDMJKGNGDJAIAPINLICMJLPEIMBD; } }

		/// <summary>
		/// If loaded Gcode lines count more then that constant, we automaticaly set visualization quality to Fast
		/// </summary>
		public static int MaxGcodeLinesCountForReduceVisQuality { get { return CPBOLLLMLBILFGFAKJKNIDDGCFHPDGGCKNCH; } }

		/// <summary>
		/// If loaded Gcode file size more then that constant, we automaticaly skip heuristic for encoding detection
		/// </summary>
		public static int MaxGcodeFileSizeForHeuristicEncodingDetection { get { return GDJLOEBGJOIGMILBGNMJALFKNNAHEDLAILIK; } }


		/// <summary>
		/// Min tag bytes count
		/// </summary>
		public static int MinDeviceTagBytesCount { get { return NIAFNMCPIEILFLDLEFKCDCLMCGHPJCKFLCMM; } }

		/// <summary>
		/// Max tag bytes count to show
		/// </summary>
		public static int MaxDeviceTagBytesCount { get { return NJCNAIIILJINAGHCFBMCBBCMFPFIHPGCHHPD; } }


		/// <summary>
		/// Default keyboard key combinations
		/// </summary>
		public static Dictionary<CompositeID, KeyboardShortcutInfo> DefaultKeyboardShortcuts { get { return LIFCENBJMFBFNOJGMJKBDLBGGAHNFFGBIBBF; } }

		/// <summary>
		/// Keys that used as modifiers
		/// </summary>
		public static Dictionary<Key, string> SupportedShortcutModifiers { get { return MILLDAKBMAJLCPGMJCBHKBKCODOFHMEIJHBG; } }

		/// <summary>
		/// Keys that we 100% can use with Alt
		/// </summary>
		public static Dictionary<Key, string> AltShortcutKeysAvailable { get { return CGOPIICHCJMDFLJJBEKLKOFFCNOJMEDFHCPA; } }

		/// <summary>
		/// Keys that we 100% can use as Shortcut
		/// </summary>
		public static Dictionary<Key, string> ShortcutKeysAvailable { get { return LGHKILDCBJCCOIBJIEDOJILIEDHJNPAMCNFM; } }

		/// <summary>
		/// Default UN-packed folder for plugin server
		/// </summary>
		public static string PluginServerAddressTemplate { get { return OPHJJDKLEAMGHAEEPCFCFHIIIFGOOELOPFAA; } }

		/// <summary>
		/// Default UN-packed plugin server name
		/// </summary>
		public static string PluginServerName { get { return DHHFKHLNEKLHNLHHEKNEHABJDNDABIFKBNJG; } }

		/// <summary>
		/// Default plugin manager label
		/// </summary>
		public static string PluginManagerLabel { get { return JCCCNPIAFJEKBJJBAKMFKNIGEJAGDKOEAKLH; } }

		/// <summary>
		/// Default properties for pumotix TOOL TABLE CONFIG (TOOL_NUMBER different from slot)
		/// </summary>
		public static Dictionary<ToolNumbers, ToolInfo> ToolTableConfigToolNumbersInfo { get { return EIBPOAGJPKLGCPIDIECBLDKGJLOHNDLLJCGC; } }

		/// <summary>
		/// Default properties for pumotix TOOL TABLE CONFIG (POCKET_NUMBER list)
		/// </summary>
		public static Dictionary<PocketNumbers, PocketInfo> ToolTableConfigPocketNumbersInfo { get { return ECONMCMLGDNLPECPFHPCLDLAMEAHPPLGEOIN; } }

		/// <summary>
		/// Count pds of pumotix TOOL CONFIG ("Diameter", "Type", "SlotId" && "PocketId" props for each tool)
		/// </summary>
		internal static int PTTCVarsCount { get { return PJJGHNIEFINJOMJODPHGJCPGGNGHOILPHLMH; } }

		/// <summary>
		/// Predefined jog rates
		/// </summary>
		internal static List<JogStep> PredefinedJogRates { get { return IKDBBPHEIOGBLBOGCFLGDACPOJMGNPKPECIM; } }

		/// <summary>
		/// Inch to millimeter multiplier
		/// </summary>
		public static double InchToMmMultiplier { get { return PAAEFHPFGLNCLKHFKBHLLPFHBICECJLEFMIA; } }

		/// <summary>
		/// Vendor web link
		/// </summary>
		internal static Uri VendorWebSiteUri { get { return GHFIFAPMMBCBJNBBBJNFLMFEONCFHMEOFGIN; } }

		/// <summary>
		/// Vendor web link
		/// </summary>
		internal static Uri VendorWebSiteRuUri { get { return KLFCMAONBLMMEKBCFGNECABPMADDECIFMDBC; } }

		/// <summary>
		/// Vendor web link
		/// </summary>
		internal static string VendorWebSite { get { return JCICIMEIMFGKKIKMFMPDPDEFCIEJEOAMONGB; } }

		/// <summary>
		/// Vendor web link
		/// </summary>
		internal static string VendorWebSiteRu { get { return LKIFKLHMMGELCJDGPNFMDLOANMNBBKFPADLF; } }

		/// <summary>
		/// Official product web link
		/// </summary>
		public static Uri OfficialProductWebSiteUri { get { return CEGNNJMNJLPCEMJNIMEEHJAOOMLDJMPFOIJM; } }

		/// <summary>
		/// Official product web link
		/// </summary>
		public static Uri OfficialProductWebSiteRuUri => FECOHFIOOHLDNMOANMNNNAJENENDGNBBHAKL;

		/// <summary>
		/// Official product web link
		/// </summary>
		public static string OfficialProductWebSite { get { return EHEGKLHNHAEEPHIDGFBMHLGNOCJBLGOFHDDI; } }

		/// <summary>
		/// Official product web link
		/// </summary>
		public static string OfficialProductWebSiteRu => NBHPCEAOEIPJPLDHNHCGHDIFHKAPAEIJGPBO;

		/// <summary>
		/// Developer web link
		/// </summary>
		public static Uri DeveloperWebSiteUri { get { return JHHIAGMPBHDJCCMHBOHOOJFAHDLDDFOHEDJB; } }

		/// <summary>
		/// Developer web link
		/// </summary>
		public static string DeveloperWebSite { get { return HLMGMBEICNJNGAPBDIALDHMKGNENNFPOMBOD; } }

		/// <summary>
		/// Next 'Update plm' timestamp
		/// <para>Compare version for this and prev versions</para>
		/// date: 01 Jun 24
		/// </summary>
		internal static uint NextUpdatePromt { get { return 1717189200; } }

		/// <summary>
		/// Timeout for countinous press button "Modify loaded toolpath"
		/// </summary>
		internal static TimeSpan TimeoutModifyToolPath { get { return HPKDPPKLIEHBADILDOOMFJAKBCFNGFAPJDEI; } }

		/// <summary>
		/// Tab index for 'Motor' tab item
		/// <para>Count tab items from 'right' to 'left'</para>
		/// </summary>
		public static int MotorTabIndex { get { return GFAOJDGEDAFMJNEJJKIBGBKBDPGMGBPNGIJN; } }
	}
}
