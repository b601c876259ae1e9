/*
 * Turns a ServerConfig model into an XML string. CreateServerConfigString is the public entry; it
 * hands the model to CreateServerConfigDocument and passes the resulting XDocument to
 * SerializeToXML. The document has a declaration and one root element with three children, in this
 * order: a device part, a server part, and the spindle settings. Element and attribute names are
 * not literals; each comes from a numbered AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL call passed
 * through cum. Distance-like server values are converted through m_pmControls using the client's
 * current distance units. Motors and axes are written by a MotorAxisElementBuilder that is set up
 * fresh on every call.
 */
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
        /// NoInlining makes the JIT keep this method as its own call, not folded into callers. The
        /// result is whatever SerializeToXML makes of the tree built below, so the order of
        /// elements and attributes in that tree is the order in the returned text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string CreateServerConfigString(Ui.XmlConfiguration.Models.ServerConfig config)
        {
            // No state is kept between calls. Each call builds a whole new document from the
            // current model and the current client settings, then serializes it, so two calls with
            // the same model can still differ if the user's distance units changed in between.
            return SerializeToXML(CreateServerConfigDocument(config));
        }


        /// <summary>
        /// Builds the tree eagerly. LINQ to XML walks any IEnumerable content, such as the Select
        /// calls for pins, motors and axes, while the XElement constructor runs. So every per-item
        /// builder runs inside this method while elementBuilder is set up as shown, and an empty
        /// collection just adds no children. A null value passed to an XAttribute throws
        /// ArgumentNullException. A null element value gives an empty element instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private XDocument CreateServerConfigDocument(Ui.XmlConfiguration.Models.ServerConfig config)
        {
            // A local builder rather than a shared one, because it carries per-call settings (the
            // owning config and the user's units) that CreateMotorElement and CreateAxisElement
            // read.
            MotorAxisElementBuilder elementBuilder;
            // Created before the document expression so that its fields are set before the Select
            // calls that use it are enumerated.
            elementBuilder = new XmlConfig.MotorAxisElementBuilder();
            // Gives the builder a way back to this XmlConfig instance, so the motor and axis code
            // can use its members while building elements.
            elementBuilder.Config = this;
            // The units are read once here and used twice: by the motor and axis builder, and as
            // the source units in every ConvertControlValue call in the server part. This keeps
            // the whole document on one units snapshot even if the client setting changes during
            // the call.
            elementBuilder.UserDistanceUnits = m_pmControls.ClientSettings.System.DistanceUnits;
            // The declaration's third argument is null, so no standalone value is set. In the
            // device part, the attributes come first. StepsMaxFrequency is written multiplied by
            // 1000, so a model value of 25 is stored as 25000, and reading it back needs the
            // inverse scaling. Input and output pins use static delegates that are created on
            // first use through ??= style assignment and reused afterwards. Motor and axis
            // delegates are bound to this call's elementBuilder. In the server part, only
            // PrepMoveFeedrate, SafeZHeight, ProbingSpeed, ProbingPlateHeight and
            // ProbingTipDiameter go through ConvertControlValue. GeneralProbePos,
            // GeneralProbingHeight and ProbingSearchingStep are written as stored.
            // PrepMoveStrategy, SafeZType and HomingType are cast to int, so they are written as
            // numbers. GeneralProbePos is written as one element with X and Y attributes. The
            // spindle child is whatever XElement SerializationOperations builds for
            // SpindleSettings.
            return new XDocument(new XDeclaration((string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(72696), (string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(72706), null), new object[]
                        {
                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(7524)), new object[]
                                        {
                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(7540)), new object[]
                                                        {
                                                            new XAttribute(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(72810)), config.Device.MotorsMax), 
                                                            new XAttribute(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(72822)), config.Device.TimeSlice), 
                                                            new XAttribute(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(72846)), config.Device.CurDeviceIp), 
                                                            new XAttribute(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(72864)), config.Device.CurDeviceMask), 
                                                            new XAttribute(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(72882)), config.Device.CurDeviceGate), 
                                                            new XAttribute(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(72896)), config.Device.StepsMaxFrequency * 1000d), 
                                                            new XAttribute(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(72916)), config.Device.ChargePumpFreqHz), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73050)), config.Device.UseMpg), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73068)), config.Device.MpgEncoderPpr), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73156)), config.Device.SpindleEncoderPpr), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73020)), config.Device.MpgSupported), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73102)), config.Device.SpindleEncoderSupported), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73198)), config.Device.UseThcAcc), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(72958)), config.Device.ThcRegAcc), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73224)), config.Device.WireDrawingModeOn), 
                                                            config.Device.InputPins.Select(
                                                            XmlConfig.PinElementBuilder.InputPinSelector ?? (XmlConfig.PinElementBuilder.InputPinSelector = 
                                                            new Func<KeyValuePair<string, Ui.XmlConfiguration.Models.SignalDescriptor>, XElement>(XmlConfig.PinElementBuilder.Instance.CreateInputPinElement))), 
                                                            config.Device.OutputPins.Select(
                                                            XmlConfig.PinElementBuilder.OutputPinSelector ?? (XmlConfig.PinElementBuilder.OutputPinSelector = 
                                                            new Func<KeyValuePair<string, Ui.XmlConfiguration.Models.SignalDescriptor>, XElement>(XmlConfig.PinElementBuilder.Instance.CreateOutputPinElement))), 
                                                            config.Device.Motors.Select(new Func<Ui.XmlConfiguration.Models.ConfigMotor, XElement>(elementBuilder.CreateMotorElement)), 
                                                            config.Device.Axes.Select(new Func<Ui.XmlConfiguration.Models.ConfigAxis, XElement>(elementBuilder.CreateAxisElement))
                                                        }), 
                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(7552)), new object[]
                                                        {
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73262)), config.Server.LookAhead), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73284)), config.Server.DeviceLastUsed), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73320)), config.Server.ClientPort), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73346)), config.Server.DevicePins), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73378)), config.Server.GCodeInitString), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73416)), config.Server.SrvName), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73478)), config.Server.PrepMoveOrder), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73512)), 
                                                            m_pmControls.ConvertControlValue(elementBuilder.UserDistanceUnits, StoredDistanceUnits, config.Server.PrepMoveFeedrate, false)), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73436)), config.Server.CurDevLicenseRequestKey), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73592)), config.Server.IgnoreUnknownCodes), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73638)), config.Server.StopOnToolChange), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73678)), config.Server.IgnoreZMoves), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73732)), config.Server.ThcLastUsed), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73762)), config.Server.OxyAutoprobing), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73796)), (int)config.Server.PrepMoveStrategy), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73836)), config.Server.UseSafeZ), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73860)), 
                                                            m_pmControls.ConvertControlValue(elementBuilder.UserDistanceUnits, StoredDistanceUnits, config.Server.SafeZHeight, false)), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73890)), config.Server.IgnoreToolchange), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73928)), config.Server.FiringSparkPrepDelay), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73978)), config.Server.FiringSparkDelay), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73710)), config.Server.UseGCodeCaching), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(73552)), 
                                                            m_pmControls.ConvertControlValue(elementBuilder.UserDistanceUnits, StoredDistanceUnits, config.Server.ProbingSpeed, false)), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74018)), config.Server.SendStat), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74040)), 
                                                            m_pmControls.ConvertControlValue(elementBuilder.UserDistanceUnits, StoredDistanceUnits, config.Server.ProbingPlateHeight, false)), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74080)), config.Server.G92Persistence), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74114)), (int)config.Server.SafeZType), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74140)), config.Server.MaxCacheSize), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74172)), config.Server.AutoSpindleStop), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74210)), config.Server.AutoRefForced), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74244)), 
                                                            m_pmControls.ConvertControlValue(elementBuilder.UserDistanceUnits, StoredDistanceUnits, config.Server.ProbingTipDiameter, false)), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74280)), config.Server.InitOnM30), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74306)), config.Server.InputStartDelay), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74344)), config.Server.IsFixedMotors), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74372)), config.Server.UseGeneralProbePos), 
                                                            // The sensor type is written as its number, like the other enums here and as
                                                            // the reader takes it; its format string is hidden and no enum format.
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74418)), 
                                                            (int)config.Server.ProbeSensorType), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74444)), new object[]
                                                                        {
                                                                            new XAttribute(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(68210)), config.Server.GeneralProbePos.X), 
                                                                            new XAttribute(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(68216)), config.Server.GeneralProbePos.Y)
                                                                        }), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74576)), config.Server.GeneralProbingHeight), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74624)), config.Server.ProbingSearchingStep), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74482)), config.Server.MultiplexerEnable), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74522)), config.Server.AutoCalcTime), 
                                                            new XElement(cum(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(74554)), (int)config.Server.HomingType)
                                                        }), 
                                            Common.Configurations.SerializationOperations<Ui.XmlConfiguration.Models.SpindleSettings>.
                                            SerializeToXElement(config.Spindle)
                                        })
                        });
        }
    }
}
