using System;
using System.Linq;
using System.Xml.Linq;
using Common.Collections;
using Common.Constants;
using Shared.Constants;
using Shared.Device;
using Shared.Device.Interfaces;
using Shared.InputMapping;
using Shared.Physical;
using Ui.Constants;
using Ui.XmlConfiguration.Models;

namespace Ui.XmlConfiguration
{
    public partial class XmlConfig
    {
        private sealed partial class ak
        {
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
                    new XAttribute("", hv._unitConverter.ConvertControlValue(cdu, hv._machineUnits, motor.Spu, true)),
                    new XAttribute("", hv._unitConverter.ConvertControlValue(cdu, hv._machineUnits, motor.RollgangDiamBase, false)),
                    new XAttribute("", hv._unitConverter.ConvertControlValue(cdu, hv._machineUnits, motor.RollgangSpuBase, true)),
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
                double homeVelocityForward = hv._unitConverter.ConvertAxisValue(cdu, hv._machineUnits, axis.HomeVelocityForward / 60d, axis.IsRotaryAxis, false);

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
                    new XAttribute("", hv._unitConverter.ConvertAxisValue(cdu, hv._machineUnits, axis.Acceleration, axis.IsRotaryAxis, false)),
                    new XAttribute("", hv._unitConverter.ConvertAxisValue(cdu, hv._machineUnits, axis.Velocity / 60d, axis.IsRotaryAxis, false)),
                    new XAttribute("", hv._unitConverter.ConvertAxisValue(cdu, hv._machineUnits, axis.StepsPerUnit, axis.IsRotaryAxis, true)),
                    new XAttribute("", hv._unitConverter.ConvertAxisValue(cdu, hv._machineUnits, axis.SoftLimitLow, axis.IsRotaryAxis, false)),
                    new XAttribute("", hv._unitConverter.ConvertAxisValue(cdu, hv._machineUnits, axis.SoftLimitHigh, axis.IsRotaryAxis, false)),
                    new XAttribute("", axis.SoftLimitsEnabled),
                    new XAttribute("", hv._unitConverter.ConvertAxisValue(cdu, hv._machineUnits, axis.HomePosition, axis.IsRotaryAxis, false)),
                    new XAttribute("", homeVelocityForward),
                    new XAttribute("", hv._unitConverter.ConvertAxisValue(cdu, hv._machineUnits, axis.HomeVelocityBackward / 60d, axis.IsRotaryAxis, false)),
                    new XAttribute("", hv._unitConverter.ConvertAxisValue(cdu, hv._machineUnits, axis.HomingMoveAwayDist, axis.IsRotaryAxis, false)),
                    new XAttribute("", axis.HomingRequiredForJogs),
                    new XAttribute("", axis.InverseJogs));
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
