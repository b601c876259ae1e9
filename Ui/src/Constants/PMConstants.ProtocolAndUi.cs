/*
 * Defines one part of a static class of named values for the command line, the binary protocol,
 * window sizing and parameter defaults. Every member is a get-only static property, so nothing
 * here needs to be set up before use. Protocol values are byte offsets and sizes inside packets
 * and records, and several are built from others: header before payload, ID block before value,
 * status before hashes. The last group of properties hands out class fields instead of literals,
 * so each read returns whatever that field holds at that moment.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ui.Constants
{
    public static partial class PMConstants
    {
        #region Main constants

        /// <summary>
        /// Values of the startup argument that picks which side runs; the combined value is its own
        /// literal, not a mix of the other two.
        /// </summary>
        public static string StartArgValueClient { get { return "client"; } }
        public static string StartArgValueServer { get { return "server"; } }
        public static string StartArgValueBoth { get { return "client-server"; } }
        public static string LoadFileArg { get { return "load-file"; } }
        public static string DemoModeArg { get { return "demo"; } }

        /// <summary>
        /// Returns the class field as is, so any change to that field shows up on the next read.
        /// </summary>
        public static string StartupModuleArg 
        {
            get
            {
                return startupModuleArg;
            }
        }

        /// <summary>
        /// Composite format string with one slot; string.Format with an address gives a single
        /// newline-terminated log line per connection.
        /// </summary>
        public static string ServerLogItemTemplate { get { return "Connection from {0} established\n"; } }

        public static string SimulatorDescriptor { get { return "PmX-Simulator"; } }

        /// <summary>
        /// Returns the list object itself, not a copy, so a caller that adds or removes items
        /// changes what every other reader sees.
        /// </summary>
        internal static List<string> s_asSpindleSpeedWarning
        {
            get
            {
                return asSpindleSpeedWarning;
            }
        }

        #region Protocol headers sizes. Support two-byte header size
        /// <summary>
        /// Header layout: a 2-byte packet length at 0, the 1-byte command at 2 and byte 3 at the
        /// end, 4 bytes in all. PacketLengthHighByteOffset and CMDHeaderModifiersOffset both name
        /// byte 3.
        /// </summary>
        public static byte CMDHeaderSize { get { return 4; } }
        public static byte PacketLengthOffset { get { return 0; } }
        public static byte PacketLengthSize { get { return 2; } }
        public static byte CMDOffset { get { return 2; } }
        public static byte PacketLengthHighByteOffset { get { return 3; } }
        public static byte CMDOffsetSize { get { return 1; } }
        public static byte CMDHeaderModifiersOffset { get { return 3; } }
        /// <summary>
        /// Starts at 2, the command byte, not at CMDHeaderSize, so a parse from here still covers
        /// the command.
        /// </summary>
        public static byte DataToParseOffset { get { return 2; } }
        public static byte CMDHeaderSizeSmall { get { return 1; } }
        #endregion
        #region Parsing
        /// <summary>
        /// A control record is the 4-byte ID block plus the 8-byte value: 4 + 8 = 12.
        /// </summary>
        public static byte ControlInfoSize { get { return 12; } }
        public static byte ControlIDOffset { get { return 4; } }
        public static byte ControlIDSize { get { return 4; } }
        /// <summary>
        /// Offsets inside the ID block: the index number fills bytes 0 and 1 because the flags
        /// begin at 2, and the type byte at 3 ends the block.
        /// </summary>
        public static byte IndexNumberOffset { get { return 0; } }
        public static byte ControlFlagsOffset { get { return 2; } }
        public static byte ControlTypeOffset { get { return 3; } }
        /// <summary>
        /// ControlValueOffset is the value's place inside a control record: right after the ID
        /// block, which starts at 0 in an incoming record, so 0 + ControlIDSize = 4. ControlIDOffset
        /// (4) is the ID block's place in an outgoing packet, after the 4-byte header; there the
        /// value lies at ControlIDOffset + ControlValueOffset.
        /// </summary>
        public static byte ControlValueOffset { get { return 4; } }
        public static byte ControlValueSize { get { return 8; } }
        #endregion
        #region Security commands
        /// <summary>
        /// Hashes are 16 bytes each; the three 4-byte fields hold sizes and lengths.
        /// </summary>
        public static byte HashSize { get { return 16; } }
        public static byte FileSizeFieldSize { get { return 4; } }
        public static byte FileLengthFieldSize { get { return 4; } }
        public static byte FilePathLengthSize { get { return 4; } }
        public static byte AccControlStatusDataSize { get { return 4; } }
        /// <summary>
        /// Access-control payload: a 4-byte status at 0, then two hashes back to back.
        /// </summary>
        public static int AccControlStatusOffset { get { return 0; } }
        public static int AccControlFirstHashOffset { get { return 4; } }
        /// <summary>
        /// Put right after the first hash: 4 + 16 = 20, so status and both hashes take 36 bytes.
        /// The byte sum widens to int, which matches the return type.
        /// </summary>
        public static int AccControlSecondHashOffset { get { return AccControlFirstHashOffset + HashSize; } }

        #endregion
        #region Configuration commands
        #region Header
        /// <summary>
        /// Config header: the motor count at byte 0 and the axis count at byte 1. The motor array
        /// starts at 4, so motor n sits at 4 + n * 28, which puts motor 2 at 60.
        /// </summary>
        public static byte MotorsMaxOffset { get { return 0; } }
        public static byte AxesMaxOffset { get { return 1; } }
        public static byte MotorsArrayOffset { get { return 4; } }
        #endregion
        #region Configuration of one motor
        /// <summary>
        /// Six 4-byte pin descriptors take 24 bytes, and the 4-byte axis mapping at 24 brings a
        /// motor record to 28.
        /// </summary>
        public static byte PinsInConfigMotor { get { return 6; } }
        public static byte PinDescriptorSize { get { return 4; } }
        /// <summary>
        /// Offsets inside one pin descriptor: the pin index at 0 and its flags at 2.
        /// </summary>
        public static byte PinIndexOffset { get { return 0; } }
        public static byte PinFlagsOffset { get { return 2; } }
        public static byte ConfigMotorSize { get { return 28; } }
        #endregion
        #region Pins offsets
        /// <summary>
        /// Each pin offset is its place in the record times PinDescriptorSize; the home pin is
        /// sixth, so 5 * 4 = 20.
        /// </summary>
        public static byte StepPinOffset { get { return 0; } }
        public static byte DirPinOffset { get { return 4; } }
        public static byte EnablePinOffset { get { return 8; } }
        public static byte LimitLowPinOffset { get { return 12; } }
        public static byte LimitHighPinOffset { get { return 16; } }
        public static byte HomePinOffset { get { return 20; } }
        public static byte MappedToAxisOffset { get { return 24; } }
        #endregion
        #region Configuration of one axis
        /// <summary>
        /// An axis record holds three 4-byte fields (acceleration, velocity, steps per unit) in 12
        /// bytes.
        /// </summary>
        public static byte ConfigAxisSize { get { return 12; } }
        public static byte AxisAccelerationOffset { get { return 0; } }
        public static byte AxisVelocityOffset { get { return 4; } }
        public static byte AxisStepsPerUnitOffset { get { return 8; } }
        #endregion
        #endregion
        #region Queueing commands
        /// <summary>
        /// Size in bytes of one time-slice entry in a queueing command.
        /// </summary>
        public static byte TimeSliceSize { get { return 4; } }
        #endregion
        #endregion
        #region UI constant parameters
        /// <summary>
        /// Plain factors; these properties do not say what they are multiplied with.
        /// </summary>
        public static double ButtonMinHeightMultiplier { get { return 3; } }
        public static double ButtonMinWidthMultiplier { get { return 9; } }

        public static double ButtonMaxWidthMultiplier { get { return 15; } }

        /// <summary>
        /// Window height and width factors, each below 1; the settings window is largest at 0.9 on
        /// both sides.
        /// </summary>
        public static float CloseWindowHeightMultiplier { get { return 0.3f; } }
        public static float CloseWindowWidthMultiplier { get { return 0.35f; } }

        public static float RecentFilesWindowHeightMultiplier { get { return 0.6f; } }
        public static float RecentFilesWindowWidthMultiplier { get { return 0.4f; } }

        public static float BugReportWindowHeightMultiplier { get { return 0.6f; } }
        public static float BugReportWindowWidthMultiplier { get { return 0.4f; } }

        public static float PluginControlWindowHeightMultiplier { get { return 0.5f; } }
        public static float PluginControlWindowWidthMultiplier { get { return 0.4f; } }

        public static float ProgressWindowHeightMultiplier { get { return 0.15f; } }
        public static float ProgressWindowWidthMultiplier { get { return 0.3f; } }

        public static float SettingsWindowHeightMult { get { return 0.9f; } }
        public static float SettingsWindowWidthMult { get { return 0.9f; } }

        public static float DetectionWindowHeightMultiplier { get { return 0.4f; } }
        public static float DetectionWindowWidthMultiplier { get { return 0.3f; } }

        public static float ServerLogsWindowHeightMultiplier { get { return 0.24f; } }
        public static float ServerLogsWindowWidthMultiplier { get { return 0.23f; } }

        public static float ToolTableWindowHeightMultiplier { get { return 0.75f; } }
        public static float ToolTableWindowWidthMultiplier { get { return 0.8f; } }

        public static float PresetApplyForEachWindowHeightMultiplier { get { return 0.6f; } }
        public static float PresetApplyForEachWindowWidthMultiplier { get { return 0.5f; } }

        public static float AccessControlWindowHeightMultiplier { get { return 0.48f; } }
        public static float AccessControlWindowWidthMultiplier { get { return 0.42f; } }

        public static float SheetAlignmentWindowHeightMultiplier { get { return 0.48f; } }
        public static float SheetAlignmentlWindowWidthMultiplier { get { return 0.42f; } }

        /// <summary>
        /// Amounts for move, rotate and zoom: 0.05 for moving, 5 for rotating, 0.25 for zooming.
        /// </summary>
        public static float VisMoveDelta { get { return 0.05f; } }
        public static float VisRotDelta { get { return 5f; } }
        public static float VisZoomDelta { get { return 0.25f; } }

        /// <summary>
        /// -1 is the default value for numbers of these types.
        /// </summary>
        public static double DoubleDefaultValue { get { return -1; } }
        public static int Int32DefaultValue { get { return -1; } }
        public static int Int64DefaultValue { get { return -1; } }
        public static int MaxPinCount { get { return 100; } }
        /// <summary>
        /// Axis steps per unit default to 800; every other axis default below is 0.
        /// </summary>
        public static double AxisStepsPerDefault { get { return 800; } }
        public static double AxisLimLowDefault { get { return 0; } }
        public static double AxisLimHighDefault { get { return 0; } }
        public static double AxisVelocityDefault { get { return 0; } }
        public static double AxisAccelerationDefault { get { return 0; } }
        public static double AxisHomePositionDefault { get { return 0; } }
        public static double AxisHomingMoveAwayDefault { get { return 0; } }
        public static double AxisHomeVelocityForwardDefault { get { return 0; } }
        public static double AxisHomeVelocityBackwardDefault { get { return 0; } }
        /// <summary>
        /// The two minimums are the same length in different units: 10 mm divided by 25.4 mm per
        /// inch is about 0.3937, cut to 0.393.
        /// </summary>
        public static double AxisParametersMinMm { get { return 10; } }
        public static double AxisParametersMinInc { get { return 0.393; } }
        /// <summary>
        /// From here to the end each property returns a class field, not a literal, so it always
        /// gives the field's current value.
        /// </summary>
        public static int MaxToolsCount { get { return maxToolsCount; } }
        public static int MaxPocketsCount { get { return maxPocketsCount; } }

        /// <summary>
        /// Values for sorting window shapes by aspect ratio; their numbers are held in the fields.
        /// </summary>
        public static double ProportionsValueDifference { get { return proportionsValueDifference; } }
        public static double WideScreenBoundaryProportion { get { return wideScreenBoundaryProportion; } }

        public static double MinWindowWidthGlyph { get { return minWindowWidthGlyph; } }

        /// <summary>
        /// Size values for the settings window, separate from the 0.9 factors above.
        /// </summary>
        public static double OfferedSettingsWindowHeight { get { return offeredSettingsWindowHeight; } }
        public static double OfferedSettingsWindowWidth { get { return offeredSettingsWindowWidth; } }

        /// <summary>
        /// Upper bounds for the sizes of these windows, paired with their factors above.
        /// </summary>
        public static double MaxToolTableWindowHeight { get { return maxToolTableWindowHeight; } }
        public static double MaxToolTableWindowWidth { get { return maxToolTableWindowWidth; } }

        public static double MaxPresetApplyForEachWindowHeight { get { return maxPresetApplyForEachWindowHeight; } }
        public static double MaxPresetApplyForEachWindowWidth { get { return maxPresetApplyForEachWindowWidth; } }

        public static double MaxAccessControlWindowHeight { get { return maxAccessControlWindowHeight; } }
        public static double MaxAccessControlWindowWidth { get { return maxAccessControlWindowWidth; } }

        public static double MaxSheetAlignmentWindowHeight { get { return maxSheetAlignmentWindowHeight; } }
        public static double MaxSheetAlignmentWindowWidth { get { return maxSheetAlignmentWindowWidth; } }

        public static double FontSizeScale { get { return fontSizeScale; } }

        public static double MinLandscapeWidthHeightRatio { get { return minLandscapeWidthHeightRatio; } }

        public static int MinDeviceParamsCount { get { return minDeviceParamsCount; } }

        /// <summary>
        /// Caps on the number of suggestions shown and of recent commands kept.
        /// </summary>
        public static int MaxSuggestionsCount { get { return maxSuggestionsCount; } }
        public static int MaxLastCommandCount { get { return maxLastCommandCount; } }

        /// <summary>
        /// Notification position offsets, plus separate caps for how many are visible and how many
        /// are buffered.
        /// </summary>
        public static int NotificationsTopOffset { get { return notificationsTopOffset; } }
        public static int NotificationsLeftOffset { get { return notificationsLeftOffset; } }
        public static int NotificationsVisibleMaxCount { get { return notificationsVisibleMaxCount; } }
        public static int NotificationsBufferMaxCount { get { return notificationsBufferMaxCount; } }

        /// <summary>
        /// Cap on the number of server log entries.
        /// </summary>
        public static int ServerLogsMaxCount { get { return serverLogsMaxCount; } }
        #endregion
        #region Application updates

        /// <summary>
        /// Internal, so it can only be read from inside this assembly.
        /// </summary>
        internal static int UpdatesCheckInterval
        {
            get
            {
                return updatesCheckInterval;
            }
        }

        #endregion

        #region Localization
        public static string LocalhostIpAddress
        {
            get
            {
                return localhostIpAddress;
            }
        }

        #endregion
    }
}
