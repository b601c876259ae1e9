/*
 * Reads peripheral signals, motors and axes from XML configuration elements and builds the
 * matching model objects. GetMotor finds each named signal element among a motor element's
 * descendants and passes it to GetMotorSignal, which resolves peripherals through the motor
 * peripheral set, while GetSignal resolves them through the general peripheral dictionary. Numeric
 * settings for motors and axes are parsed from attributes and passed through m_pmControls'
 * conversion methods, from StoredDistanceUnits to the client's configured distance units.
 * Malformed or missing identifying attributes make the builders return null rather than throw.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Common.Collections;
using Common.Constants;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using Ui.Constants;
using Ui.Core;
using Ui.IO.Models;
using Ui.XmlConfiguration.Models;

namespace Ui.XmlConfiguration
{
    public partial class XmlConfig
    {
        #region Private Methods

        /// <summary>
        /// Returns null when the peripheral attribute is empty or names no key in the peripheral
        /// dictionary. The key check comes first so that the indexer below only ever sees a known
        /// name.
        /// </summary>
        private SignalDescriptor GetSignal(XElement setting)
        {
            var periphName = setting.AttributeValueOrEmpty(FileStringConstants.SignalPeriphAttribute);

            if (string.IsNullOrEmpty(periphName))
                return null;

            if (!m_pmControls.PeriphConfig.Periphs.PeriphDictionary.ContainsKey(periphName))
                return null;

            // An absent or non-numeric line attribute yields -1 instead of failing the whole
            // signal. For example, "abc" gives -1 and "3" gives 3.
            int line;
            if (!int.TryParse(setting.AttributeValueOrEmpty(FileStringConstants.SignalLineNumberAttribute), out line))
                line = -1;

            var inverted = HelperMethods.StringToBoolean(setting.AttributeValueOrEmpty(FileStringConstants.SignalInverted));

            var narrowDiag = HelperMethods.StringToBoolean(setting.AttributeValueOrEmpty(FileStringConstants.SignalNarrowDiag));

            return new SignalDescriptor(line, inverted, m_pmControls.PeriphConfig.Periphs[periphName])
            {
                Description = setting.AttributeValueOrEmpty(FileStringConstants.SignalDescriptionAttribute),
                HideInDiagnosticsTab = narrowDiag
            };
        }

        /// <summary>
        /// A null element means the motor has no element for this signal role. A descriptor is then
        /// built from the motor peripheral found under defaultPeriphName, so the role name doubles
        /// as the peripheral lookup name. Unlike GetSignal, a non-empty name is not checked against
        /// a dictionary here; it goes straight to FindPeriph.
        /// </summary>
        private SignalDescriptor GetMotorSignal(XElement setting, string defaultPeriphName)
        {
            if (setting == null)
                return new SignalDescriptor(m_pmControls.PeriphConfig.MotorPeriphs.FindPeriph(defaultPeriphName));

            var periphName = setting.AttributeValueOrEmpty(FileStringConstants.SignalPeriphAttribute);

            // An element that exists but has an empty peripheral attribute gives null. This
            // differs from a missing element, which gets the default descriptor.
            if (string.IsNullOrEmpty(periphName))
                return null;

            int motorLine;
            // Same fallback as in GetSignal: an unparsable line becomes -1.
            if (!int.TryParse(setting.AttributeValueOrEmpty(FileStringConstants.SignalLineNumberAttribute), out motorLine))
                motorLine = -1;

            var inverted = HelperMethods.StringToBoolean(setting.AttributeValueOrEmpty(FileStringConstants.SignalInverted));

            var narrowDiagnosticDisplay = HelperMethods.StringToBoolean(setting.AttributeValueOrEmpty(FileStringConstants.SignalNarrowDiag));

            return new SignalDescriptor(motorLine, inverted, m_pmControls.PeriphConfig.MotorPeriphs.FindPeriph(periphName))
            {
                Description = setting.AttributeValueOrEmpty(FileStringConstants.SignalDescriptionAttribute),
                HideInDiagnosticsTab = narrowDiagnosticDisplay
            };
        }

        /// <summary>
        /// Returns null for a null element or a non-integer axis number, so callers must handle a
        /// missing motor. The mapped axis is optional, and MappedToAxis is only assigned when it
        /// parses.
        /// </summary>
        private ConfigMotor GetMotor(XElement setting)
        {
            if (setting == null)
                return null;

            if (!int.TryParse(setting.AttributeValueOrEmpty(FileStringConstants.AttributeAxisNumber), out var axisNumber))
                return null;

            var motor = new ConfigMotor(axisNumber)
            {
                MotorName = setting.AttributeValueOrEmpty(FileStringConstants.AttributeName)
            };

            if (int.TryParse(setting.AttributeValueOrEmpty(FileStringConstants.SettingMotorMappedAxis), out var mappedAxis))
                motor.MappedToAxis = mappedAxis;

            // Descendants searches every nesting level, not just direct children. The list is
            // built once so that each signal-role lookup below reuses it instead of re-walking the
            // tree.
            var descendants = setting.Descendants(FileStringConstants.MotorSignalElement).ToList();

            // FirstOrDefault means that when two signal elements share a name, only the first in
            // document order is used. Each of the role lookups that follow relies on the same
            // rule.
            var dirSignalElement = descendants.FirstOrDefault(d => d.AttributeValueOrEmpty(FileStringConstants.MotorElementSignalNameAttribute) == FileStringConstants.SignalDirectionName);
            motor.DirSignal = GetMotorSignal(dirSignalElement, FileStringConstants.SignalDirectionName);

            var stepSignalElement = descendants.FirstOrDefault(d => d.AttributeValueOrEmpty(FileStringConstants.MotorElementSignalNameAttribute) == FileStringConstants.SignalStepName);
            motor.StepSignal = GetMotorSignal(stepSignalElement, FileStringConstants.SignalStepName);

            var enableSignalElement = descendants.FirstOrDefault(d => d.AttributeValueOrEmpty(FileStringConstants.MotorElementSignalNameAttribute) == FileStringConstants.SignalEnableName);
            motor.EnableSignal = GetMotorSignal(enableSignalElement, FileStringConstants.SignalEnableName);

            var limitLowSignalElement = descendants.FirstOrDefault(d => d.AttributeValueOrEmpty(FileStringConstants.MotorElementSignalNameAttribute) == FileStringConstants.SignalLowLimitName);
            motor.LimitLowSignal = GetMotorSignal(limitLowSignalElement, FileStringConstants.SignalLowLimitName);

            var limitHighSignalElement = descendants.FirstOrDefault(d => d.AttributeValueOrEmpty(FileStringConstants.MotorElementSignalNameAttribute) == FileStringConstants.SignalHighLimitName);
            motor.LimitHighSignal = GetMotorSignal(limitHighSignalElement, FileStringConstants.SignalHighLimitName);

            var homeSignalElement = descendants.FirstOrDefault(d => d.AttributeValueOrEmpty(FileStringConstants.MotorElementSignalNameAttribute) == FileStringConstants.SignalHomeName);
            motor.HomeSignal = GetMotorSignal(homeSignalElement, FileStringConstants.SignalHomeName);

            motor.HomingCorrection = HelperMethods.GetDouble(setting.AttributeValueOrEmpty(FileStringConstants.SettingMotorHomingCorrectionAttribute));

            motor.DirSwitchDelayUs = HelperMethods.GetInt32(setting.AttributeValueOrEmpty(FileStringConstants.SettingMotorDirSwitchDelayAttribute));

            // All distance-based motor values are converted from StoredDistanceUnits into the
            // client's current units at load time, so the model holds display-unit values.
            var units = m_pmControls.ClientSettings.System.DistanceUnits;

            var value = HelperMethods.GetDouble(setting.AttributeValueOrEmpty(FileStringConstants.SettingMotorSpuAttribute));
            var convertedValue = m_pmControls.ConvertControlValue(StoredDistanceUnits, units, value);

            motor.Spu = convertedValue;

            value = HelperMethods.GetDouble(setting.AttributeValueOrEmpty(FileStringConstants.SettingMotorRollgangBaseObjAttribute));
            // The rollgang base value is converted with an extra false argument, unlike Spu and
            // RollgangSpuBase.
            convertedValue = m_pmControls.ConvertControlValue(StoredDistanceUnits, units, value, false);

            motor.RollgangDiamBase = convertedValue;

            value = HelperMethods.GetDouble(setting.AttributeValueOrEmpty(FileStringConstants.SettingMotorRollgangBaseSpuAttribute));
            convertedValue = m_pmControls.ConvertControlValue(StoredDistanceUnits, units, value);

            motor.RollgangSpuBase = convertedValue;

            // The middle limit is looked up after the numeric settings, using the same descendant
            // list and default-descriptor rule as the other signals.
            var limitMiddleSignalElement = descendants.FirstOrDefault(d => d.AttributeValueOrEmpty(FileStringConstants.MotorElementSignalNameAttribute) == FileStringConstants.SignalMiddleLimitName);
            motor.LimitMiddleSignal = GetMotorSignal(limitMiddleSignalElement, FileStringConstants.SignalMiddleLimitName);

            // The three graceful flags fall back to false when the attribute is missing or cannot
            // be read as a boolean.
            motor.LimitLowGraceful = HelperMethods.StringToBoolean(setting.AttributeValueOrEmpty(FileStringConstants.MotorElementLowGraceful), false);

            motor.LimitMidGraceful = HelperMethods.StringToBoolean(setting.AttributeValueOrEmpty(FileStringConstants.MotorElementMidGraceful), false);

            motor.LimitHighGraceful = HelperMethods.StringToBoolean(setting.AttributeValueOrEmpty(FileStringConstants.MotorElementHighGraceful), false);


            return motor;
        }

        /// <summary>
        /// Returns null for a null element or a non-integer axis number. IsEnabled falls back to
        /// true when the attribute is absent.
        /// </summary>
        private ConfigAxis GetAxis(XElement setting)
        {
            if (setting == null)
                return null;

            if (!int.TryParse(setting.AttributeValueOrEmpty(FileStringConstants.AttributeAxisNumber), out var axisNumber))
                return null;

            var isEnabled = HelperMethods.StringToBoolean(setting.AttributeValueOrEmpty(FileStringConstants.AxisIsEnabledAttribute), true);

            var axis = new ConfigAxis(axisNumber)
            {
                IsEnabled = isEnabled
            };

            DistanceUnits units = m_pmControls.ClientSettings.System.DistanceUnits;
            double value;
            double convertedValue;

            // PMConstants.DoubleDefaultValue is passed as GetDouble's fallback, so a value within
            // DoubleValueDifference of it is treated as "not set". In that case the property keeps
            // whatever ConfigAxis set. The same sentinel check guards velocity, steps per unit,
            // both home speeds and the move-away distance.
            value = HelperMethods.GetDouble(setting.AttributeValueOrEmpty(FileStringConstants.SettingMotorAccelerationAttribute), PMConstants.DoubleDefaultValue);
            if (Math.Abs(value - PMConstants.DoubleDefaultValue) > CommonSharedConstants.DoubleValueDifference)
            {
                // The conversion takes axis.IsRotaryAxis, read from the axis already constructed
                // with axisNumber, so rotary and linear axes can convert differently.
                convertedValue = m_pmControls.ConvertAxisValue(StoredDistanceUnits, units, value, axis.IsRotaryAxis);
                axis.Acceleration = convertedValue;
            }

            value = HelperMethods.GetDouble(setting.AttributeValueOrEmpty(FileStringConstants.SettingMotorVelocityAttribute), PMConstants.DoubleDefaultValue);
            if (Math.Abs(value - PMConstants.DoubleDefaultValue) > CommonSharedConstants.DoubleValueDifference)
            {
                convertedValue = m_pmControls.ConvertAxisValue(StoredDistanceUnits, units, value, axis.IsRotaryAxis);
                // The converted velocity is multiplied by 60 before storing. For example, a
                // converted 10 is stored as 600. The home speeds below are scaled the same way.
                axis.Velocity = convertedValue * 60;
            }

            value = HelperMethods.GetDouble(setting.AttributeValueOrEmpty(FileStringConstants.SettingMotorSpuAttribute), PMConstants.DoubleDefaultValue);
            if (Math.Abs(value - PMConstants.DoubleDefaultValue) > CommonSharedConstants.DoubleValueDifference)
            {
                // Steps per unit is converted with an extra true argument, unlike the other axis
                // values.
                double convertedValueBackward = m_pmControls.ConvertAxisValue(StoredDistanceUnits, units, value, axis.IsRotaryAxis, true);
                axis.StepsPerUnit = convertedValueBackward;
            }

            // Soft limits and home position use 0 rather than the sentinel as their fallback. They
            // are always converted and assigned, even when the attribute is missing.
            value = HelperMethods.GetDouble(setting.AttributeValueOrEmpty(FileStringConstants.SettingMotorSoftLimitLowAttribute), 0);
            convertedValue = m_pmControls.ConvertAxisValue(StoredDistanceUnits, units, value, axis.IsRotaryAxis);
            axis.SoftLimitLow = convertedValue;

            value = HelperMethods.GetDouble(setting.AttributeValueOrEmpty(FileStringConstants.SettingMotorSoftLimitHighAttribute), 0);
            convertedValue = m_pmControls.ConvertAxisValue(StoredDistanceUnits, units, value, axis.IsRotaryAxis);
            axis.SoftLimitHigh = convertedValue;

            bool softLimitsEnabled;

            // The check runs on the converted limits. If either one is non-zero, soft limits
            // default to enabled; an explicit attribute overrides this. For example, low 0 and
            // high 500 with no enabled attribute give SoftLimitsEnabled = true, while both 0 give
            // false.
            var hasAnyLimit = Math.Abs(axis.SoftLimitHigh) > CommonSharedConstants.DoubleValueDifference
                || Math.Abs(axis.SoftLimitLow) > CommonSharedConstants.DoubleValueDifference;

            softLimitsEnabled = HelperMethods.StringToBoolean(setting.AttributeValueOrEmpty(FileStringConstants.SettingMotorSoftLimitEnabledAttribute), hasAnyLimit);
            axis.SoftLimitsEnabled = softLimitsEnabled;

            value = HelperMethods.GetDouble(setting.AttributeValueOrEmpty(FileStringConstants.SettingMotorHomePositionAttribute), 0);
            convertedValue = m_pmControls.ConvertAxisValue(StoredDistanceUnits, units, value, axis.IsRotaryAxis);
            axis.HomePosition = convertedValue;

            value = HelperMethods.GetDouble(setting.AttributeValueOrEmpty(FileStringConstants.SettingMotorHomeSpeedAttribute), PMConstants.DoubleDefaultValue);
            if (Math.Abs(value - PMConstants.DoubleDefaultValue) > CommonSharedConstants.DoubleValueDifference)
            {
                convertedValue = m_pmControls.ConvertAxisValue(StoredDistanceUnits, units, value, axis.IsRotaryAxis);

                var convertedValueForHome = convertedValue * 60;
                axis.HomeVelocityForward = convertedValueForHome;

                // The forward home speed is stored as a magnitude, with its sign kept in
                // IsNegative. For example, a converted -5 becomes -300 after scaling, so
                // IsNegative is set and HomeVelocityForward becomes 300. IsNegative is only set
                // here, never cleared.
                if (axis.HomeVelocityForward < 0)
                {
                    axis.IsNegative = true;
                    axis.HomeVelocityForward = -axis.HomeVelocityForward;
                }
            }

            value = HelperMethods.GetDouble(setting.AttributeValueOrEmpty(FileStringConstants.SettingMotorHomeSpeedBackwardAttribute), PMConstants.DoubleDefaultValue);
            if (Math.Abs(value - PMConstants.DoubleDefaultValue) > CommonSharedConstants.DoubleValueDifference)
            {
                convertedValue = m_pmControls.ConvertAxisValue(StoredDistanceUnits, units, value, axis.IsRotaryAxis);
                // The backward home speed is scaled by 60 like the forward one, but goes through
                // no sign handling.
                axis.HomeVelocityBackward = convertedValue * 60;
            }

            value = HelperMethods.GetDouble(setting.AttributeValueOrEmpty(FileStringConstants.SettingMotorHomeMoveAwayAttribute), PMConstants.DoubleDefaultValue);
            if (Math.Abs(value - PMConstants.DoubleDefaultValue) > CommonSharedConstants.DoubleValueDifference)
            {
                convertedValue = m_pmControls.ConvertAxisValue(StoredDistanceUnits, units, value, axis.IsRotaryAxis);
                axis.HomingMoveAwayDist = convertedValue;
            }

            // Both jog flags default to false when the attribute is missing or cannot be read as a
            // boolean.
            axis.HomingRequiredForJogs = HelperMethods.StringToBoolean(setting.AttributeValueOrEmpty(FileStringConstants.SettingMotorHomingNeededJogs), false);

            axis.InverseJogs = HelperMethods.StringToBoolean(setting.AttributeValueOrEmpty(FileStringConstants.SettingAxisInverseJogs), false);

            return axis;
        }

        #endregion Private Methods
    }
}
