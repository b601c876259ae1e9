namespace Ui.XmlConfiguration.Resources
{
    /// <summary>
    /// Texts of the server settings import: the names it merges (the same as the controller's
    /// configuration uses) and its log message.
    /// </summary>
    internal static class Strings
    {
        internal const string Log_ImportServerSettingsFailed = "The server settings file could not be read or has another version.";

        internal const string XmlNode_Device = Xml.Device;
        internal const string XmlAttrkey_Ip = Xml.Ip;
        internal const string XmlAttrkey_Mask = Xml.Mask;
        internal const string XmlAttrkey_Gate = Xml.Gate;
        internal const string XmlNode_Server = Xml.Server;
        internal const string XmlNode_DeviceLastUsed = Xml.LastUsedPluginName;
        internal const string XmlNode_ClientPort = Xml.ClientPort;
        internal const string XmlNode_DevicePins = Xml.DevicePins;
        internal const string XmlNode_SrvName = Xml.SrvName;
        internal const string XmlNode_CurDevLicenseRequestKey = Xml.LicenseRequestKey;
        internal const string XmlNode_ThcLastUsed = Xml.LastUsedThc;
        internal const string XmlNode_PrepMoveStrategy = Xml.PrepPathStrategy;
        internal const string XmlNode_UseSafeZ = Xml.UseSafeZ;
        internal const string XmlNode_SafeZHeight = Xml.SafeZValue;
        internal const string XmlNode_IgnoreToolchange = Xml.IgnoreThc;
        internal const string XmlNode_FiringSparkDelay = Xml.FiringSparkPrepDelay;
        internal const string XmlNode_FiringDelay = Xml.FiringDelay;
        internal const string XmlNode_ProbingPlateHeight = Xml.PlateHeight;
        internal const string XmlNode_ProbingSpeed = Xml.ProbingSpeed;
        internal const string XmlNode_G92Persistence = Xml.G92Persistence;
        internal const string XmlNode_SafeZType = Xml.SafeZType;
        internal const string XmlNode_MaxCacheSize = Xml.MaxCacheSize;
        internal const string XmlNode_ProbingTipDiameter = Xml.TipDiameter;
        internal const string XmlNode_RateOfSearching = Xml.SearchingStep;
        internal const string XmlNode_GeneralProbingHeight = Xml.ProbingHeight;
    }
}
