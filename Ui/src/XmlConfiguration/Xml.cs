namespace Ui.XmlConfiguration
{
    using Ui.XmlConfiguration.Models;

    /// <summary>
    /// Element and attribute names of the server configuration the controller sends. Pins, motors
    /// and axes carry the attributes of FileStringConstants; the spindle is read by the XML
    /// serializer under its class's root name.
    /// </summary>
    internal static class Xml
    {
        internal const string AutoCalcTime = nameof(AutoCalcTime);
        internal const string AutoSpindleStop = nameof(AutoSpindleStop);
        internal const string Axis = nameof(ConfigAxis);
        internal const string ChargePumpFrequency = nameof(ChargePumpFrequency);
        internal const string ClientPort = nameof(ClientPort);
        internal const string DelayInputs = nameof(DelayInputs);
        internal const string Device = nameof(Device);
        internal const string DevicePins = nameof(DevicePins);
        internal const string FiringDelay = nameof(FiringDelay);
        internal const string FiringSparkPrepDelay = nameof(FiringSparkPrepDelay);
        internal const string FixedMotors = nameof(FixedMotors);
        internal const string G92Persistence = nameof(G92Persistence);
        internal const string GCodeInitString = nameof(GCodeInitString);
        internal const string Gate = nameof(Gate);
        internal const string GeneralPos = nameof(GeneralPos);
        internal const string GeneralPosX = "X";
        internal const string GeneralPosY = "Y";
        internal const string HomingType = nameof(HomingType);
        internal const string IgnoreThc = nameof(IgnoreThc);
        internal const string IgnoreUnknownGCodes = nameof(IgnoreUnknownGCodes);
        internal const string IgnoreZMoves = nameof(IgnoreZMoves);
        internal const string InitOnM30 = nameof(InitOnM30);
        internal const string Ip = nameof(Ip);
        internal const string LastUsedPluginName = nameof(LastUsedPluginName);
        internal const string LastUsedThc = nameof(LastUsedThc);
        internal const string LicenseRequestKey = nameof(LicenseRequestKey);
        internal const string LookAhead = nameof(LookAhead);
        internal const string Mask = nameof(Mask);
        internal const string MaxCacheSize = nameof(MaxCacheSize);
        internal const string MotorInstance = nameof(ConfigMotor);
        internal const string MotorInstancesMax = nameof(MotorInstancesMax);
        internal const string Mpg = nameof(Mpg);
        internal const string MpgEncoderPpr = nameof(MpgEncoderPpr);
        internal const string MpgSupported = nameof(MpgSupported);
        internal const string MultiplexerEnable = nameof(MultiplexerEnable);
        internal const string OxyAutoprobing = nameof(OxyAutoprobing);
        internal const string Pin = "pin";
        internal const string PlateHeight = nameof(PlateHeight);
        internal const string PrepMoveFeed = nameof(PrepMoveFeed);
        internal const string PrepPathRowOrder = nameof(PrepPathRowOrder);
        internal const string PrepPathStrategy = nameof(PrepPathStrategy);
        internal const string ProbingHeight = nameof(ProbingHeight);
        internal const string ProbingSpeed = nameof(ProbingSpeed);
        internal const string SafeZType = nameof(SafeZType);
        internal const string SafeZValue = nameof(SafeZValue);
        internal const string SearchingStep = nameof(SearchingStep);
        internal const string SendStat = nameof(SendStat);
        internal const string SensorType = nameof(SensorType);
        internal const string Server = nameof(Server);
        internal const string SpindleEncoderPpr = nameof(SpindleEncoderPpr);
        internal const string SpindleEncoderSupported = nameof(SpindleEncoderSupported);
        internal const string Spinlde = "spindle";
        internal const string SrvName = nameof(SrvName);
        internal const string StepsMaxFrequency = nameof(StepsMaxFrequency);
        internal const string StopOnToolChange = nameof(StopOnToolChange);
        internal const string ThcRegAccelleration = nameof(ThcRegAccelleration);
        internal const string ThcUsingThcAccelleration = nameof(ThcUsingThcAccelleration);
        internal const string TimeSlice = nameof(TimeSlice);
        internal const string TipDiameter = nameof(TipDiameter);
        internal const string ToolHeightCurPlaneRefPoint = nameof(ToolHeightCurPlaneRefPoint);
        internal const string UseGcodeFilesCaching = nameof(UseGcodeFilesCaching);
        internal const string UseGeneralPos = nameof(UseGeneralPos);
        internal const string UseSafeZ = nameof(UseSafeZ);
        internal const string WireDrawingMode = nameof(WireDrawingMode);
    }
}
