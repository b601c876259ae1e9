using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using static ProtectionRuntime.HiddenStrings;

namespace Ui.XmlConfiguration
{
    public partial class XmlConfig
    {
        /// <summary>
        /// Kept out of inlining so this public entry point stays a distinct frame, separate from
        /// the document builder it delegates to.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string CreateServerConfigString(Ui.XmlConfiguration.Models.ServerConfig config)
        {
            // The XML tree is built first and only then turned into text, so building and
            // formatting stay apart and the same document could be written by other means.
            return SerializeToXML(CreateServerConfigDocument(config));
        }


        /// <summary>
        /// Builds the whole server configuration tree in one expression. The root holds a device
        /// section, a server section and the serialized spindle settings, in that order, so a
        /// reader expecting that order finds each section where it was before.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private XDocument CreateServerConfigDocument(Ui.XmlConfiguration.Models.ServerConfig a)
        {
            // Closure holder that carries the instance and the distance units into the per-motor
            // and per-axis selectors, which run outside this method's scope.
            ak d;
            d = new XmlConfig.ak();
            // The motor and axis selectors are instance callbacks on the holder, so they need the
            // owning XmlConfig to reach its helpers.
            d.hv = this;
            d.cdu = m_pmControls.ClientSettings.System.DistanceUnits;
            return new XDocument(new XDeclaration((string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(72696), (string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(72706), null), new object[]
                        {
                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(7524)), new object[]
                                        {
                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(7540)), new object[]
                                                        {
                                                            new XAttribute(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(72810)), a.Device.MotorsMax), 
                                                            new XAttribute(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(72822)), a.Device.TimeSlice), 
                                                            new XAttribute(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(72846)), a.Device.CurDeviceIp), 
                                                            new XAttribute(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(72864)), a.Device.CurDeviceMask), 
                                                            new XAttribute(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(72882)), a.Device.CurDeviceGate), 
                                                            new XAttribute(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(72896)), a.Device.StepsMaxFrequency * 1000d), 
                                                            new XAttribute(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(72916)), a.Device.ChargePumpFreqHz), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73050)), a.Device.UseMpg), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73068)), a.Device.MpgEncoderPpr), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73156)), a.Device.SpindleEncoderPpr), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73020)), a.Device.MpgSupported), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73102)), a.Device.SpindleEncoderSupported), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73198)), a.Device.UseThcAcc), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(72958)), a.Device.ThcRegAcc), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73224)), a.Device.WireDrawingModeOn), 
                                                            a.Device.InputPins.Select(
                                                            XmlConfig.aj.hc ?? (XmlConfig.aj.hc = 
                                                            new Func<KeyValuePair<string, Ui.XmlConfiguration.Models.SignalDescriptor>, XElement>(XmlConfig.aj.gn.ht))), 
                                                            a.Device.OutputPins.Select(
                                                            XmlConfig.aj.hd ?? (XmlConfig.aj.hd = 
                                                            new Func<KeyValuePair<string, Ui.XmlConfiguration.Models.SignalDescriptor>, XElement>(XmlConfig.aj.gn.hu))), 
                                                            a.Device.Motors.Select(new Func<Ui.XmlConfiguration.Models.ConfigMotor, XElement>(d.CreateMotorElement)), 
                                                            a.Device.Axes.Select(new Func<Ui.XmlConfiguration.Models.ConfigAxis, XElement>(d.CreateAxisElement))
                                                        }), 
                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(7552)), new object[]
                                                        {
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73262)), a.Server.LookAhead), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73284)), a.Server.DeviceLastUsed), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73320)), a.Server.ClientPort), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73346)), a.Server.DevicePins), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73378)), a.Server.GCodeInitString), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73416)), a.Server.SrvName), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73478)), a.Server.PrepMoveOrder), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73512)), 
                                                            m_pmControls.ConvertControlValue(d.cdu, StoredDistanceUnits, a.Server.PrepMoveFeedrate, false)), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73436)), a.Server.CurDevLicenseRequestKey), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73592)), a.Server.IgnoreUnknownCodes), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73638)), a.Server.StopOnToolChange), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73678)), a.Server.IgnoreZMoves), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73732)), a.Server.ThcLastUsed), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73762)), a.Server.OxyAutoprobing), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73796)), (int)a.Server.PrepMoveStrategy), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73836)), a.Server.UseSafeZ), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73860)), 
                                                            m_pmControls.ConvertControlValue(d.cdu, StoredDistanceUnits, a.Server.SafeZHeight, false)), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73890)), a.Server.IgnoreToolchange), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73928)), a.Server.FiringSparkPrepDelay), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73978)), a.Server.FiringSparkDelay), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73710)), a.Server.UseGCodeCaching), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73552)), 
                                                            m_pmControls.ConvertControlValue(d.cdu, StoredDistanceUnits, a.Server.ProbingSpeed, false)), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74018)), a.Server.SendStat), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74040)), 
                                                            m_pmControls.ConvertControlValue(d.cdu, StoredDistanceUnits, a.Server.ProbingPlateHeight, false)), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74080)), a.Server.G92Persistence), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74114)), (int)a.Server.SafeZType), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74140)), a.Server.MaxCacheSize), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74172)), a.Server.AutoSpindleStop), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74210)), a.Server.AutoRefForced), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74244)), 
                                                            m_pmControls.ConvertControlValue(d.cdu, StoredDistanceUnits, a.Server.ProbingTipDiameter, false)), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74280)), a.Server.InitOnM30), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74306)), a.Server.InputStartDelay), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74344)), a.Server.IsFixedMotors), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74372)), a.Server.UseGeneralProbePos), 
                                                            // The sensor type is written as its number, like the other enums here and as
                                                            // the reader takes it; its format string is hidden and no enum format.
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74418)), 
                                                            (int)a.Server.ProbeSensorType), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74444)), new object[]
                                                                        {
                                                                            new XAttribute(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(68210)), a.Server.GeneralProbePos.X), 
                                                                            new XAttribute(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(68216)), a.Server.GeneralProbePos.Y)
                                                                        }), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74576)), a.Server.GeneralProbingHeight), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74624)), a.Server.ProbingSearchingStep), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74482)), a.Server.MultiplexerEnable), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74522)), a.Server.AutoCalcTime), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74554)), (int)a.Server.HomingType)
                                                        }), 
                                            Common.Configurations.SerializationOperations<Ui.XmlConfiguration.Models.SpindleSettings>.
                                            SerializeToXElement(a.Spindle)
                                        })
                        });
        }
    }
}
