using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using Common.Collections;
using Common.Constants;
using Shared.Constants;
using Ui.Constants;
using Ui.XmlConfiguration.Models;

namespace Ui.XmlConfiguration
{
    public partial class XmlConfig
    {
        private sealed partial class ak
        {
            /// <summary>
            /// The configuration that builds the document.
            /// </summary>
            internal XmlConfig hv;

            /// <summary>
            /// The distance units the user edits in.
            /// </summary>
            internal DistanceUnits cdu;

            /// <summary>
            /// Builds one motor's XML element. Steps-per-unit and the roller base values go through
            /// the same converter from the display units to the machine units; the flag differs per
            /// value (true for both steps-per-unit values, false for the diameter), so it is kept
            /// distinct per value.
            /// </summary>
            internal XElement CreateMotorElement(ConfigMotor motor)
            {
                // Attribute order follows the model's field order, and the seven signal child
                // elements each carry the peripheral's config name, the index and the inversion
                // flag. Every signal and its PeriphInfo must be non-null here, or building the
                // element throws.
                return new XElement("",
                    new XAttribute("", motor.MotorId),
                    new XAttribute("", motor.MotorName),
                    new XAttribute("", motor.MappedToAxis),
                    new XAttribute("", motor.HomingCorrection),
                    new XAttribute("", motor.DirSwitchDelayUs),
                    new XAttribute("", hv.m_pmControls.ConvertControlValue(cdu, StoredDistanceUnits, motor.Spu, true)),
                    new XAttribute("", hv.m_pmControls.ConvertControlValue(cdu, StoredDistanceUnits, motor.RollgangDiamBase, false)),
                    new XAttribute("", hv.m_pmControls.ConvertControlValue(cdu, StoredDistanceUnits, motor.RollgangSpuBase, true)),
                    new XAttribute("", motor.LimitLowGraceful),
                    new XAttribute("", motor.LimitHighGraceful),
                    new XAttribute("", motor.LimitMidGraceful),
                    new XElement("",
                        new XAttribute("", motor.DirSignal.PeriphInfo.ConfigName),
                        new XAttribute("", motor.DirSignal.Index),
                        new XAttribute("", motor.DirSignal.Inverted)),
                    new XElement("",
                        new XAttribute("", motor.StepSignal.PeriphInfo.ConfigName),
                        new XAttribute("", motor.StepSignal.Index),
                        new XAttribute("", motor.StepSignal.Inverted)),
                    new XElement("",
                        new XAttribute("", motor.EnableSignal.PeriphInfo.ConfigName),
                        new XAttribute("", motor.EnableSignal.Index),
                        new XAttribute("", motor.EnableSignal.Inverted)),
                    new XElement("",
                        new XAttribute("", motor.HomeSignal.PeriphInfo.ConfigName),
                        new XAttribute("", motor.HomeSignal.Index),
                        new XAttribute("", motor.HomeSignal.Inverted)),
                    new XElement("",
                        new XAttribute("", motor.LimitLowSignal.PeriphInfo.ConfigName),
                        new XAttribute("", motor.LimitLowSignal.Index),
                        new XAttribute("", motor.LimitLowSignal.Inverted)),
                    new XElement("",
                        new XAttribute("", motor.LimitMiddleSignal.PeriphInfo.ConfigName),
                        new XAttribute("", motor.LimitMiddleSignal.Index),
                        new XAttribute("", motor.LimitMiddleSignal.Inverted)),
                    new XElement("",
                        new XAttribute("", motor.LimitHighSignal.PeriphInfo.ConfigName),
                        new XAttribute("", motor.LimitHighSignal.Index),
                        new XAttribute("", motor.LimitHighSignal.Inverted)));
            }

            /// <summary>
            /// Builds one axis element. Velocities are divided by 60 before conversion, so a value
            /// per minute is written per second: 1200 becomes 20 before unit conversion.
            /// </summary>
            internal XElement CreateAxisElement(ConfigAxis axis)
            {
                // The forward homing velocity is converted first so its sign can still be adjusted
                // before it is written.
                double homeVelocityForward = hv.m_pmControls.ConvertAxisValue(cdu, StoredDistanceUnits, axis.HomeVelocityForward / 60d, axis.IsRotaryAxis, false);

                // The sign is flipped only for negative axes and only when the stored value
                // differs from zero by more than the tolerance, so a zero or near-zero speed is
                // never written as a negated value.
                if (axis.IsNegative && Math.Abs(axis.HomeVelocityForward) > CommonSharedConstants.DoubleValueDifference)
                {
                    homeVelocityForward = -homeVelocityForward;
                }

                return new XElement("",
                    new XAttribute("", axis.Id),
                    new XAttribute("", axis.IsEnabled),
                    new XAttribute("", axis.AxisName),
                    new XAttribute("", hv.m_pmControls.ConvertAxisValue(cdu, StoredDistanceUnits, axis.Acceleration, axis.IsRotaryAxis, false)),
                    new XAttribute("", hv.m_pmControls.ConvertAxisValue(cdu, StoredDistanceUnits, axis.Velocity / 60d, axis.IsRotaryAxis, false)),
                    new XAttribute("", hv.m_pmControls.ConvertAxisValue(cdu, StoredDistanceUnits, axis.StepsPerUnit, axis.IsRotaryAxis, true)),
                    new XAttribute("", hv.m_pmControls.ConvertAxisValue(cdu, StoredDistanceUnits, axis.SoftLimitLow, axis.IsRotaryAxis, false)),
                    new XAttribute("", hv.m_pmControls.ConvertAxisValue(cdu, StoredDistanceUnits, axis.SoftLimitHigh, axis.IsRotaryAxis, false)),
                    new XAttribute("", axis.SoftLimitsEnabled),
                    new XAttribute("", hv.m_pmControls.ConvertAxisValue(cdu, StoredDistanceUnits, axis.HomePosition, axis.IsRotaryAxis, false)),
                    new XAttribute("", homeVelocityForward),
                    new XAttribute("", hv.m_pmControls.ConvertAxisValue(cdu, StoredDistanceUnits, axis.HomeVelocityBackward / 60d, axis.IsRotaryAxis, false)),
                    new XAttribute("", hv.m_pmControls.ConvertAxisValue(cdu, StoredDistanceUnits, axis.HomingMoveAwayDist, axis.IsRotaryAxis, false)),
                    new XAttribute("", axis.HomingRequiredForJogs),
                    new XAttribute("", axis.InverseJogs));
            }
        }

        /// <summary>
        /// Builds the pin elements of the server configuration document, with its delegates
        /// cached once.
        /// </summary>
        private sealed class aj
        {
            internal static readonly aj gn = new aj();

            internal static Func<KeyValuePair<string, SignalDescriptor>, XElement> hc;

            internal static Func<KeyValuePair<string, SignalDescriptor>, XElement> hd;

            /// <summary>
            /// The element of an input pin.
            /// </summary>
            internal XElement ht(KeyValuePair<string, SignalDescriptor> pin)
            {
                return CreatePinElement(pin.Value);
            }

            /// <summary>
            /// The element of an output pin.
            /// </summary>
            internal XElement hu(KeyValuePair<string, SignalDescriptor> pin)
            {
                return CreatePinElement(pin.Value);
            }

            /// <summary>
            /// The pin element the signal writes itself, as its reader reads it back.
            /// </summary>
            private static XElement CreatePinElement(SignalDescriptor signal)
            {
                var document = new XDocument();
                using (var writer = document.CreateWriter())
                {
                    ((IXmlSerializable)signal).WriteXml(writer);
                }

                return document.Root;
            }
        }

        #region Private Methods

        /// <summary>
        /// Only the success value is defined.
        /// </summary>
        private enum ErrorCode
        {
            Ok = 0
        }
        #endregion
    }
}
