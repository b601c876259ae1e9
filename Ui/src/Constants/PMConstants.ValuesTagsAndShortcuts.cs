using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows.Input;
using Shared.Enumerations;
using Shared.Models;
using Ui.Enumerations;
using Ui.Models;

namespace Ui.Constants
{
    public static partial class PMConstants
    {
        #region Backing values of the properties in PMConstants.ProtocolAndUi and PMConstants.ClientDefaults

        private static readonly string vendorWebSite = "https://www.vendor.example";
        private static readonly string vendorWebSiteRu = "https://www.vendor.example/ru";
        private static readonly string startupModuleArg = "module";
        private static readonly List<string> asSpindleSpeedWarning = new List<string>();
        private static readonly int maxToolsCount = 32;
        private static readonly int maxPocketsCount = 32;
        private static readonly double proportionsValueDifference = 0.01;
        private static readonly double wideScreenBoundaryProportion = 16.0 / 10.0;
        private static readonly double minWindowWidthGlyph = 1024;
        private static readonly double offeredSettingsWindowHeight = 768;
        private static readonly double offeredSettingsWindowWidth = 1024;
        private static readonly double maxToolTableWindowHeight = 900;
        private static readonly double maxToolTableWindowWidth = 1200;
        private static readonly double maxPresetApplyForEachWindowHeight = 700;
        private static readonly double maxPresetApplyForEachWindowWidth = 900;
        private static readonly double maxAccessControlWindowHeight = 520;
        private static readonly double maxAccessControlWindowWidth = 560;
        private static readonly double maxSheetAlignmentWindowHeight = 520;
        private static readonly double maxSheetAlignmentWindowWidth = 560;
        private static readonly double fontSizeScale = 1.0;
        private static readonly double minLandscapeWidthHeightRatio = 1.0;
        private static readonly int minDeviceParamsCount = (int)PMDescriptors.SerialNumber + 1;
        private static readonly int maxSuggestionsCount = 10;
        private static readonly int maxLastCommandCount = 20;
        private static readonly int notificationsTopOffset = 10;
        private static readonly int notificationsLeftOffset = 10;
        private static readonly int notificationsVisibleMaxCount = 3;
        private static readonly int notificationsBufferMaxCount = 50;
        private static readonly int serverLogsMaxCount = 500;
        private static readonly int updatesCheckInterval = 24 * 60 * 60 * 1000;
        private static readonly string localhostIpAddress = "127.0.0.1";
        private static readonly string localhostName = "localhost";
        private static readonly string defaultIpAddress = "192.168.1.10";
        private static readonly string defaultIpAddressPlcm = "192.168.1.11";
        private static readonly string defaultIpMask = "255.255.255.0";
        private static readonly string broadcastIpString = "255.255.255.255";
        private static readonly string defaultIpGate = "192.168.1.1";
        private static readonly SafeZType defaultSafeZType = SafeZType.Machine;
        private static readonly long defaultGcodeCacheSize = 64L * 1024 * 1024;
        private static readonly int serverDescriptorsCount = 3;
        private static readonly IPAddress defaultServerIp = IPAddress.Loopback;
        private static readonly int defaultCmdPort = 5001;
        private static readonly int defaultCmdReconnectInterval = 3000;
        private static readonly int defaultUserMacroCount = 8;
        private static readonly int maxUserMacroCount = 16;
        private static readonly string userMacroPostfix = "_Macro";
        private static readonly int maxRecentFiles = 10;
        private static readonly int jogRateRoundTo = 1;
        private static readonly int roundToZero = 4;
        private static readonly byte maxPluginRestartAttempts = 3;
        private static readonly CMDModifiers shiftKeyPressed = CMDModifiers.Shift;
        private static readonly CMDModifiers ctrlKeyPressed = CMDModifiers.Control;
        private static readonly CMDModifiers altKeyPressed = CMDModifiers.Alt;
        private static readonly int maxGcodeLinesCountForReduceVisQuality = 500000;
        private static readonly int maxGcodeFileSizeForHeuristicEncodingDetection = 10 * 1024 * 1024;
        private static readonly int minDeviceTagBytesCount = 1;
        private static readonly int maxDeviceTagBytesCount = 32;
        private static readonly Dictionary<CompositeID, KeyboardShortcutInfo> defaultKeyboardShortcuts = new Dictionary<CompositeID, KeyboardShortcutInfo>();
        private static readonly Dictionary<Key, string> supportedShortcutModifiers = CreateSupportedShortcutModifiers();
        private static readonly Dictionary<Key, string> altShortcutKeysAvailable = CreateAltShortcutKeys();
        private static readonly Dictionary<Key, string> shortcutKeysAvailable = CreateShortcutKeys();
        private static readonly string pluginServerAddressTemplate = "net.pipe://localhost/{1}/{2}";
        private static readonly string pluginServerName = "PluginManager";
        private static readonly string pluginManagerLabel = "PluginManager";
        private static readonly int pTTCVarsCount = 4;
        private static readonly List<JogStep> predefinedJogRates = new List<JogStep> { new JogStep(0, 0.001), new JogStep(1, 0.01), new JogStep(2, 0.1), new JogStep(3, 1.0), new JogStep(4, 10.0) };
        private static readonly double inchToMmMultiplier = 25.4;
        private static readonly Uri vendorWebSiteUri = new Uri(VendorWebSite);
        private static readonly Uri vendorWebSiteRuUri = new Uri(VendorWebSiteRu);
        private static readonly string officialProductWebSiteRu = "https://www.product.example/ru";
        private static readonly TimeSpan timeoutModifyToolPath = TimeSpan.FromSeconds(2);
        private static readonly int motorTabIndex = 2;

        #endregion

        #region Client configuration file (element and attribute names as SaveClientSettings writes them)

        public static string XmlBaseElementTag => PMClientConfig.RootName;
        public static string XmlSystemTag => PMClientConfig.SystemConfig;
        public static string XmlFilesTag => PMClientConfig.FileConfig;
        public static string XmlNetworkTag => PMClientConfig.NetworkConfig;
        public static string XmlVisualTag => "Visual";
        public static string XmlInputTag => "KeyboardShortcuts";
        public static string XmlActionTag => "Shortcut";
        public static string XmlInternalMacrosTag => "Macros";
        public static string XmlMacroTag => "UserMacros";
        public static string XmlPluginsTag => "Plugins";
        public static string XmlPluginTag => "Plugin";
        public static string XmlModulesTag => "KnownModules";
        public static string XmlModuleTag => "KnownModule";

        public static string XmlLanguageTag => "DefaultLanguage";
        public static string XmlDefaultModuleNameTag => "DefaultModuleName";
        public static string XmlIsSingleInstanceTag => "IsSingleInstance";
        public static string XmlExitOptionTag => "DefaultExitOption";
        public static string XmlIsDefaultModuleSetTag => "IsDefaultModuleSet";
        public static string XmlAutoUpdateOffTag => "AutoUpdateOff";
        public static string XmlSupportEmailAddressTag => "SupportEmailAddress";
        public static string XmlJogStepsTag => "JogSteps";
        public static string XmlSelectedIdTag => "LastSelectedJogStepId";
        public static string XmlStepTag => "JogStep";
        public static string XmlIdTag => "Id";
        public static string XmlValueTag => "Value";
        public static string XmlDistanceUnitsTag => "DistanceUnits";
        public static string XmlNextUpdatePromtTag => "NextUpdatePromt";

        public static string XmlRecentFilesTag => "RecentFiles";
        public static string XmlFileTag => "Recentfile";
        public static string XmlFileNameTag => "Path";
        public static string XmlPathTag => "Path";
        public static string XmlEditorPathTag => "EditorPath";
        public static string XmlBugReportPathTag => "BugReportPath";
        public static string XmlGCodeExtenstionTag => "GCodeExtensions";
        public static string XmlGCodeExtenstionsTag => "Extensions";
        public static string XmlMaxGcodeSizeForHeuristicTag => "MaxGcodeSizeForHeuristic";

        public static string XmlSrvAddressTag => "SrvAddress";
        public static string XmlSrvPortTag => "SrvPort";
        public static string XmlSrvNameTag => "SrvName";
        public static string XmlReconnectIntervalTag => "ReconnectInterval";

        public static string XmlCurrentThemeTag => "CurrentTheme";
        public static string XmlDisableVisualTag => "DisableVisual";
        public static string XmlBackgroundColorTag => "BackgroundColor";
        public static string XmlFeedColorTag => "FeedColor";
        public static string XmlRapidColorTag => "RapidColor";
        public static string XmlSpindleColorTag => "SpindleColor";
        public static string XmlSoftLimitsColorTag => "SoftLimitsColor";
        public static string XmlStartPointColorTag => "StartPointColor";
        public static string XmlSetSurfaceModeTag => "SetSurfaceMode";
        public static string XmlShowGridTag => "ShowGrid";
        public static string XmlShowCrosshairTag => "ShowCrosshair";
        public static string XmlShowDimensionsTag => "ShowDimensions";
        public static string XmlFollowPathTag => "FollowPath";
        public static string XmlTabPositionTag => "TabPosition";
        public static string XmlVisualizationQualityTag => "VisualizationQuality";
        public static string XmlShowStartPointTag => "ShowStartPoint";
        public static string XmlItemSelectionEnabledTag => "ItemSelectionEnabled";
        public static string XmlForcedRetainedModeTag => "ForcedRetainedMode";
        public static string XmlShowModalStateTag => "ShowModalState";
        public static string XmlShowDemultiplexedInputsTag => "ShowDemultiplexedInputs";
        public static string XmlShowDemultiplexedOutputsTag => "ShowDemultiplexedOutputs";
        public static string VisualShowAxisXonworkTabTag => "ShowAxisXonWorkTab";
        public static string VisualShowAxisYonworkTabTag => "ShowAxisYonWorkTab";
        public static string VisualShowAxisZonworkTabTag => "ShowAxisZonWorkTab";
        public static string VisualShowAxisAonworkTabTag => "ShowAxisAonWorkTab";
        public static string VisualShowAxisBonworkTabTag => "ShowAxisBonWorkTab";
        public static string VisualShowAxisConworkTabTag => "ShowAxisConWorkTab";
        public static string VisualShowAxisUonworkTabTag => "ShowAxisUonWorkTab";
        public static string VisualShowAxisVonworkTabTag => "ShowAxisVonWorkTab";
        public static string VisualShowAxisWonworkTabTag => "ShowAxisWonWorkTab";
        public static string XmlVisualMainWindowStyleTag => "MainWindowStyle";
        public static string XmlVisualMainWindowStateTag => "MainWindowState";
        public static string VisualAllowForcedHomingAxisXTag => "AllowForcedHomingAxisX";
        public static string VisualAllowForcedHomingAxisYTag => "AllowForcedHomingAxisY";
        public static string VisualAllowForcedHomingAxisZTag => "AllowForcedHomingAxisZ";
        public static string VisualAllowForcedHomingAxisATag => "AllowForcedHomingAxisA";
        public static string VisualAllowForcedHomingAxisBTag => "AllowForcedHomingAxisB";
        public static string VisualAllowForcedHomingAxisCTag => "AllowForcedHomingAxisC";
        public static string VisualAllowForcedHomingAxisUTag => "AllowForcedHomingAxisU";
        public static string VisualAllowForcedHomingAxisVTag => "AllowForcedHomingAxisV";
        public static string VisualAllowForcedHomingAxisWTag => "AllowForcedHomingAxisW";
        public static string VisualIsVerticalWindowTag => "IsVerticalWindow";

        public static string XmlKeyTag => "Key";
        public static string XmlModifiersTag => "Modifier";
        public static string XmlVisibleTag => "ShowUserMacros";
        public static string XmlNameTag => "Name";
        public static string XmlCommandTag => "MacroHexCode";
        public static string XmlVersionTag => "Version";
        public static string XmlIsActiveTag => "IsEnabled";
        public static string XmlProcessNameTag => "ProcessName";
        public static string XmlIndex => "Index";

        /// <summary>
        /// Default namespace of the client configuration document; empty for none.
        /// </summary>
        public static string SchemaNameSpace => string.Empty;

        #endregion

        #region G-code initialization string

        public static string G17Code => "G17";
        public static string G18Code => "G18";
        public static string G19Code => "G19";
        public static string G20Code => "G20";
        public static string G21Code => "G21";
        public static string G54Code => "G54";
        public static string G55Code => "G55";
        public static string G56Code => "G56";
        public static string G57Code => "G57";
        public static string G58Code => "G58";
        public static string G59Code => "G59";
        public static string G61Code => "G61";
        public static string G61_1Code => "G61.1";
        public static string G64Code => "G64";
        public static string G92Code => "G92";
        public static string M40Code => "M40";
        public static string M41Code => "M41";
        public static string M42Code => "M42";
        public static string M48Code => "M48";
        public static string M49Code => "M49";
        public static string FCode => "F";
        public static string IdxCode => "IDX";
        public static string KCode => "K";
        public static string RCode => "R";

        #endregion

        #region Keyboard shortcuts

        /// <summary>
        /// Joins the keys of a shortcut in its text form, e.g. "Ctrl+Alt+X".
        /// </summary>
        public static string SupportedShortcutSeparator => "+";

        private static Dictionary<Key, string> CreateSupportedShortcutModifiers()
        {
            return new Dictionary<Key, string>
            {
                { Key.LeftCtrl, "Ctrl" },
                { Key.LeftAlt, "Alt" },
                { Key.LeftShift, "Shift" },
                { Key.LWin, "Win" }
            };
        }

        private static Dictionary<Key, string> CreateAltShortcutKeys()
        {
            var keys = new Dictionary<Key, string>();
            for (Key key = Key.A; key <= Key.Z; key++)
            {
                keys.Add(key, key.ToString());
            }
            for (Key key = Key.D0; key <= Key.D9; key++)
            {
                keys.Add(key, key.ToString());
            }
            foreach (Key key in new[] { Key.OemSemicolon, Key.OemQuotes, Key.OemComma, Key.OemPeriod, Key.OemQuestion, Key.OemOpenBrackets, Key.OemCloseBrackets, Key.OemBackslash, Key.OemTilde, Key.OemMinus, Key.OemPlus })
            {
                keys.Add(key, key.ToString());
            }
            return keys;
        }

        private static Dictionary<Key, string> CreateShortcutKeys()
        {
            var keys = CreateAltShortcutKeys();
            foreach (var modifier in CreateSupportedShortcutModifiers())
            {
                keys.Add(modifier.Key, modifier.Value);
            }
            for (Key key = Key.F1; key <= Key.F12; key++)
            {
                keys.Add(key, key.ToString());
            }
            for (Key key = Key.NumPad0; key <= Key.NumPad9; key++)
            {
                keys.Add(key, key.ToString());
            }
            foreach (Key key in new[] { Key.Left, Key.Right, Key.Up, Key.Down, Key.PageUp, Key.PageDown, Key.Home, Key.End, Key.Insert, Key.Delete, Key.Space, Key.Enter, Key.Escape, Key.Tab, Key.Back, Key.Add, Key.Subtract, Key.Multiply, Key.Divide, Key.Decimal })
            {
                keys.Add(key, key.ToString());
            }
            return keys;
        }

        #endregion

        #region Other values

        public static string InfinitySignString => "\u221E";
        public static int MainWindowMaxGCodeNameLength => 40;
        public static int MaxJogSteps => 10;
        public static string DefaultMotorName => "Motor ";
        public static string DefaultInputPinFriendlyName => "-";
        public static string PinAssociationInput => "IN";
        public static string PinAssociationOutput => "OUT";
        public static string PinAssociationFixed => "FIX";
        public static string PinAssociationBidirectional => "BIDIR";
        public static int PostMortemRetentionDays => 30;
        public static string ResourceKeyToolTableConfigToolNumberBaseName => "ToolTableConfigToolNumber";
        public static string ResourceKeyToolTableConfigPocketNumberBaseName => "ToolTableConfigPocketNumber";
        public static string UserMessageGeneralInfo => "UserMessageGeneralInfo";
        public static string UnknownLinux => "unknown-linux";
        public static TimeSpan UpdatePromtInterval => TimeSpan.FromDays(7);

        #region Keyboard shortcut commands

        /// <summary>
        /// First button index of the commands that only a keyboard shortcut gives; commands that
        /// a panel button also gives use that button's id, so the command registered for the
        /// button runs.
        /// </summary>
        private const int ShortcutCommandIdBase = 40000;

        public static CompositeID ToggleRapids1 { get; } = PMID.BtnRrPlus;
        public static CompositeID ToggleRapids2 { get; } = PMID.BtnRrMinus;
        public static CompositeID ToggleRapids3 { get; } = PMID.BtnRrMin;
        public static CompositeID ToggleRapids4 { get; } = PMID.BtnRrMax;
        public static CompositeID JogXPositiveGestureId { get; } = PMID.BtnJogXPlusId;
        public static CompositeID JogXNegativeGestureId { get; } = PMID.BtnJogXMinusId;
        public static CompositeID JogYPositiveGestureId { get; } = PMID.BtnJogYPlusId;
        public static CompositeID JogYNegativeGestureId { get; } = PMID.BtnJogYMinusId;
        public static CompositeID JogZPositiveGestureId { get; } = PMID.BtnJogZPlusId;
        public static CompositeID JogZNegativeGestureId { get; } = PMID.BtnJogZMinusId;
        public static CompositeID JogWPositiveGestureId { get; } = PMID.BtnJogWPlusId;
        public static CompositeID JogWNegativeGestureId { get; } = PMID.BtnJogWMinusId;
        public static CompositeID JogUPositiveGestureId { get; } = PMID.BtnJogUPlusId;
        public static CompositeID JogUNegativeGestureId { get; } = PMID.BtnJogUMinusId;
        public static CompositeID JogVPositiveGestureId { get; } = PMID.BtnJogVPlusId;
        public static CompositeID JogVNegativeGestureId { get; } = PMID.BtnJogVMinusId;
        public static CompositeID ToggleTouch1 { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 4);
        public static CompositeID ToggleTouch2 { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 5);
        public static CompositeID ToggleTouch3 { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 6);
        public static CompositeID ToggleTouch4 { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 7);
        public static CompositeID ToggleTouch5 { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 8);
        public static CompositeID ToggleTouch6 { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 9);
        public static CompositeID NewFile { get; } = PMID.BtnClientNewGcode;
        public static CompositeID OpenFile { get; } = PMID.BtnLoadGCodeId;
        public static CompositeID SaveFile { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 11);
        public static CompositeID FeedHoldRequest { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 12);
        public static CompositeID CancelRequest { get; } = PMID.BtnCancelId;
        public static CompositeID CycleStart { get; } = PMID.BtnMachineStartId;
        public static CompositeID StartCode { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 13);
        public static CompositeID GotoLine { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 14);
        public static CompositeID Disable { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 15);
        public static CompositeID ToggleBlockDelete { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 16);
        public static CompositeID ToggleRapidOverride { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 17);
        public static CompositeID RunFromLine { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 18);
        public static CompositeID ToggleOptionalStop { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 19);
        public static CompositeID JogFeedUp { get; } = PMID.BtnJrPlusId;
        public static CompositeID JogFeedDown { get; } = PMID.BtnJrMinusId;
        public static CompositeID JogFeedMax { get; } = PMID.BtnSetJogSpeedMaxId;
        public static CompositeID JogFeedMin { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 22);
        public static CompositeID ToggleJog { get; } = PMID.BtnJogModeToggleId;
        public static CompositeID ToggleProbing { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 23);
        public static CompositeID ToggleSpindleCw { get; } = PMID.BtnSpCWId;
        public static CompositeID ToggleSpindleCcw { get; } = PMID.BtnSpCCWId;
        public static CompositeID StopSpindle { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 26);
        public static CompositeID NormalizeSpindle { get; } = PMID.BtnSpNormalId;
        public static CompositeID DecrementSpindle { get; } = PMID.BtnSpMinusId;
        public static CompositeID IncrementSpindle { get; } = PMID.BtnSpPlusId;
        public static CompositeID ToggleHoldOnWarning { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 30);
        public static CompositeID ProbingSlowDown { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 31);
        public static CompositeID ProbingSpeedUp { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 32);
        public static CompositeID ProbingReset { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 33);
        public static CompositeID ToggleClearance { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 34);
        public static CompositeID StartMacro1 { get; } = PMID.BtnExecuteMacro01;
        public static CompositeID StartMacro2 { get; } = PMID.BtnExecuteMacro02;
        public static CompositeID StartMacro3 { get; } = PMID.BtnExecuteMacro03;
        public static CompositeID StartMacro4 { get; } = PMID.BtnExecuteMacro04;
        public static CompositeID StartMacro5 { get; } = PMID.BtnExecuteMacro05;
        public static CompositeID StartMacro6 { get; } = PMID.BtnExecuteMacro06;
        public static CompositeID StartMacro7 { get; } = PMID.BtnExecuteMacro07;
        public static CompositeID StartMacro8 { get; } = PMID.BtnExecuteMacro08;
        public static CompositeID StartMacro9 { get; } = PMID.BtnExecuteMacro09;
        public static CompositeID StartMacro10 { get; } = PMID.BtnExecuteMacro10;
        public static CompositeID StartMacro11 { get; } = PMID.BtnExecuteMacro11;
        public static CompositeID StartMacro12 { get; } = PMID.BtnExecuteMacro12;
        public static CompositeID StartMacro13 { get; } = PMID.BtnExecuteMacro13;
        public static CompositeID StartMacro14 { get; } = PMID.BtnExecuteMacro14;
        public static CompositeID StartMacro15 { get; } = PMID.BtnExecuteMacro15;
        public static CompositeID StartMacro16 { get; } = PMID.BtnExecuteMacro16;
        public static CompositeID JogDown { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 35);
        public static CompositeID TogglePlasmaArcVoltageControl { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 36);
        public static CompositeID TogglePlasmaArc { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 37);
        public static CompositeID TogglePlasmaHeightControl { get; } = PMID.PlasmaBtnSetRegulationUsed;
        public static CompositeID TogglePlasmaTorch { get; } = PMID.PlasmaBtnSetTorch;
        public static CompositeID PlasmaArcVoltageDown { get; } = PMID.PlasmaBtnVoltageDesiredMinus;
        public static CompositeID PlasmaArcVoltageUp { get; } = PMID.PlasmaBtnVoltageDesiredPlus;
        public static CompositeID PlasmaZHeightDown { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 42);
        public static CompositeID PlasmaZHeightUp { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 43);
        public static CompositeID PlasmaRetractZ { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 44);
        public static CompositeID ToggleOxygen { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 45);
        public static CompositeID TogglePreheat { get; } = PMID.OxyBtnSetPreheat;
        public static CompositeID ToggleOxyfuelNoTransferOrProbe { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 47);
        public static CompositeID ToggleStart { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 48);
        public static CompositeID ToggleSplit { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 49);
        public static CompositeID ToggleOps { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 50);
        public static CompositeID TransferItemCode { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 51);
        public static CompositeID OxyfuelLeadInBack { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 52);
        public static CompositeID OxyfuelLeadInForward { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 53);
        public static CompositeID SaveTemplateFile { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 54);
        public static CompositeID SetMachineCoordinatesToZero { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 55);
        public static CompositeID ProbingSlowDown1 { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 56);
        public static CompositeID ProbingSlowDown2 { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 57);
        public static CompositeID ProbingSlowDown3 { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 58);
        public static CompositeID ProbingSpeedUp1 { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 59);
        public static CompositeID ProbingSpeedUp2 { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 60);
        public static CompositeID ProbingSpeedUp3 { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 61);
        public static CompositeID StopSlowDown1 { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 62);
        public static CompositeID StopSlowDown2 { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 63);
        public static CompositeID StopSlowDown3 { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 64);
        public static CompositeID DefaultSlowDown1 { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 65);
        public static CompositeID DefaultSlowDown2 { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 66);
        public static CompositeID DefaultSlowDown3 { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 67);
        public static CompositeID DefaultSpeedUp1 { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 68);
        public static CompositeID DefaultSpeedUp2 { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 69);
        public static CompositeID DefaultSpeedUp3 { get; } = new CompositeID(PMControlType.Button, ShortcutCommandIdBase + 70);

        #endregion

        /// <summary>
        /// Bytes after the header of the notice that the file is ready to open; they are sent as
        /// zero.
        /// </summary>
        public static byte FileOpenedSize => 4;

        /// <summary>
        /// Folders under the working directory whose files a bug report checks: the logs and the
        /// temporary files.
        /// </summary>
        public static string LogsFolderName => "Logs";

        public static string TempFolderName => "Temp";

        public static string StartingPluginHostMessage => "Starting the plugin host for a plugin request.";

        public static string EndingPluginHostsMessage => "Ending the plugin hosts that are still running.";

        /// <summary>
        /// Cultures (two-letter names) that the release notes of an update are given in.
        /// </summary>
        public static IEnumerable<string> SupportedCultures()
        {
            return new[] { ViewLanguages.En, ViewLanguages.Ru };
        }

        /// <summary>
        /// Update feed the updater is started with (appSettings "UpdaterFeed" in Ui.exe.config);
        /// empty when none is configured.
        /// </summary>
        public static string UpdaterFeed()
        {
            return System.Configuration.ConfigurationManager.AppSettings["UpdaterFeed"] ?? string.Empty;
        }

        /// <summary>
        /// Address of the version list of the update service (appSettings "VersionUrl" in
        /// Ui.exe.config); empty when no update service is configured.
        /// </summary>
        public static string GetVersionUrl()
        {
            return System.Configuration.ConfigurationManager.AppSettings["VersionUrl"] ?? string.Empty;
        }

        /// <summary>
        /// Milliseconds a plugin host may stay silent before it counts as dead (PluginManager
        /// uses it as the alive-check period and compares it with elapsed milliseconds).
        /// </summary>
        public static int PluginAliveCheckPeriodMs()
        {
            return 20000;
        }

        #endregion
    }
}
