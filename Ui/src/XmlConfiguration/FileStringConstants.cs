namespace Ui.XmlConfiguration
{
    using Ui.IO;

    /// <summary>
    /// Element and attribute names of the motor, axis and signal entries of the server
    /// configuration. Signals are pins with the attributes a pin writes (SignalDescriptor.WriteXml);
    /// a motor signal is picked by its periph's name, which is also the signal's name.
    /// </summary>
    internal static class FileStringConstants
    {
        internal const string AttributeAxisNumber = "id";
        internal const string AttributeName = "name";
        internal const string AxisIsEnabledAttribute = "isEnabled";
        internal const string MotorElementHighGraceful = "highGraceful";
        internal const string MotorElementLowGraceful = "lowGraceful";
        internal const string MotorElementMidGraceful = "midGraceful";
        internal const string MotorElementSignalNameAttribute = SignalPeriphAttribute;
        internal const string MotorSignalElement = "pin";
        internal const string SettingAxisInverseJogs = "inverseJogs";
        internal const string SettingMotorAccelerationAttribute = "acceleration";
        internal const string SettingMotorDirSwitchDelayAttribute = "dirSwitchDelay";
        internal const string SettingMotorHomeMoveAwayAttribute = "homeMoveAway";
        internal const string SettingMotorHomePositionAttribute = "homePosition";
        internal const string SettingMotorHomeSpeedAttribute = "homeSpeed";
        internal const string SettingMotorHomeSpeedBackwardAttribute = "homeSpeedBackward";
        internal const string SettingMotorHomingCorrectionAttribute = "homingCorrection";
        internal const string SettingMotorHomingNeededJogs = "homingNeededJogs";
        internal const string SettingMotorMappedAxis = "mappedAxis";
        internal const string SettingMotorRollgangBaseObjAttribute = "rollgangBaseObj";
        internal const string SettingMotorRollgangBaseSpuAttribute = "rollgangBaseSpu";
        internal const string SettingMotorSoftLimitEnabledAttribute = "softLimitEnabled";
        internal const string SettingMotorSoftLimitHighAttribute = "softLimitHigh";
        internal const string SettingMotorSoftLimitLowAttribute = "softLimitLow";
        internal const string SettingMotorSpuAttribute = "spu";
        internal const string SettingMotorVelocityAttribute = "velocity";
        internal const string SignalDescriptionAttribute = "description";
        internal const string SignalDirectionName = SignalConstants.MotorDirSignalKey;
        internal const string SignalEnableName = SignalConstants.MotorEnaSignalKey;
        internal const string SignalHighLimitName = SignalConstants.MotorLimHighSignalKey;
        internal const string SignalHomeName = SignalConstants.MotorHomeSignalKey;
        internal const string SignalInverted = "invert";
        internal const string SignalLineNumberAttribute = "idx";
        internal const string SignalLowLimitName = SignalConstants.MotorLimLowSignalKey;
        internal const string SignalMiddleLimitName = SignalConstants.MotorLimMidSignalKey;
        internal const string SignalNarrowDiag = "hideInDiagnosticsTab";
        internal const string SignalPeriphAttribute = "signal";
        internal const string SignalStepName = SignalConstants.MotorStepSignalKey;
    }
}
