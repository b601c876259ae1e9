/*
 * Turns configuration models into the XML elements of the server configuration document.
 * MotorAxisElementBuilder writes one element per motor, with seven signal child elements, and one
 * per axis, and passes distance values from UserDistanceUnits to StoredDistanceUnits through
 * Config.m_pmControls on the way. Config and UserDistanceUnits must be set before either create
 * method is called, because both methods read them. PinElementBuilder is stateless: it lets each
 * SignalDescriptor write its own pin element and hands back the root of what was written.
 */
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
using static ProtectionRuntime.HiddenStrings;

namespace Ui.XmlConfiguration
{
    public partial class XmlConfig
    {
        private sealed partial class MotorAxisElementBuilder
        {
            /// <summary>
            /// The configuration that builds the document.
            /// </summary>
            internal XmlConfig Config;

            /// <summary>
            /// The distance units the user edits in.
            /// </summary>
            internal DistanceUnits UserDistanceUnits;

            /// <summary>
            /// The names of these elements and attributes are hidden strings that the source holds
            /// as empty literals, which XML can't take. Each gets a placeholder made from its place
            /// in its element, in the form the protection-runtime stand-in gives hidden names.
            /// </summary>
            private static XName Hidden(int place) => cum("str#" + place);

            /// <summary>
            /// Motor values go through ConvertControlValue, with true as the last argument for Spu
            /// and RollgangSpuBase and false for RollgangDiamBase. A null Config, signal or
            /// PeriphInfo raises NullReferenceException while the tree is built, so no element is
            /// returned.
            /// </summary>
            internal XElement CreateMotorElement(ConfigMotor motor)
            {
                // Eleven attributes come first, then the signals in a fixed order: direction,
                // step, enable, home, low, middle and high limit. Each child element is built with
                // the same Hidden places, name at 1, index at 2 and inverted at 3, so only its
                // position tells a reader which signal it is. Keep the order if children are added
                // or moved.
                return new XElement(Hidden(0),
                    new XAttribute(Hidden(1), motor.MotorId),
                    new XAttribute(Hidden(2), motor.MotorName),
                    new XAttribute(Hidden(3), motor.MappedToAxis),
                    new XAttribute(Hidden(4), motor.HomingCorrection),
                    new XAttribute(Hidden(5), motor.DirSwitchDelayUs),
                    new XAttribute(Hidden(6), Config.m_pmControls.ConvertControlValue(UserDistanceUnits, StoredDistanceUnits, motor.Spu, true)),
                    new XAttribute(Hidden(7), Config.m_pmControls.ConvertControlValue(UserDistanceUnits, StoredDistanceUnits, motor.RollgangDiamBase, false)),
                    new XAttribute(Hidden(8), Config.m_pmControls.ConvertControlValue(UserDistanceUnits, StoredDistanceUnits, motor.RollgangSpuBase, true)),
                    new XAttribute(Hidden(9), motor.LimitLowGraceful),
                    new XAttribute(Hidden(10), motor.LimitHighGraceful),
                    new XAttribute(Hidden(11), motor.LimitMidGraceful),
                    new XElement(Hidden(0),
                        new XAttribute(Hidden(1), motor.DirSignal.PeriphInfo.ConfigName),
                        new XAttribute(Hidden(2), motor.DirSignal.Index),
                        new XAttribute(Hidden(3), motor.DirSignal.Inverted)),
                    new XElement(Hidden(0),
                        new XAttribute(Hidden(1), motor.StepSignal.PeriphInfo.ConfigName),
                        new XAttribute(Hidden(2), motor.StepSignal.Index),
                        new XAttribute(Hidden(3), motor.StepSignal.Inverted)),
                    new XElement(Hidden(0),
                        new XAttribute(Hidden(1), motor.EnableSignal.PeriphInfo.ConfigName),
                        new XAttribute(Hidden(2), motor.EnableSignal.Index),
                        new XAttribute(Hidden(3), motor.EnableSignal.Inverted)),
                    new XElement(Hidden(0),
                        new XAttribute(Hidden(1), motor.HomeSignal.PeriphInfo.ConfigName),
                        new XAttribute(Hidden(2), motor.HomeSignal.Index),
                        new XAttribute(Hidden(3), motor.HomeSignal.Inverted)),
                    new XElement(Hidden(0),
                        new XAttribute(Hidden(1), motor.LimitLowSignal.PeriphInfo.ConfigName),
                        new XAttribute(Hidden(2), motor.LimitLowSignal.Index),
                        new XAttribute(Hidden(3), motor.LimitLowSignal.Inverted)),
                    new XElement(Hidden(0),
                        new XAttribute(Hidden(1), motor.LimitMiddleSignal.PeriphInfo.ConfigName),
                        new XAttribute(Hidden(2), motor.LimitMiddleSignal.Index),
                        new XAttribute(Hidden(3), motor.LimitMiddleSignal.Inverted)),
                    new XElement(Hidden(0),
                        new XAttribute(Hidden(1), motor.LimitHighSignal.PeriphInfo.ConfigName),
                        new XAttribute(Hidden(2), motor.LimitHighSignal.Index),
                        new XAttribute(Hidden(3), motor.LimitHighSignal.Inverted)));
            }

            /// <summary>
            /// Velocities are divided by 60 before conversion, so a velocity of 1200 goes in as 20.
            /// Acceleration, limits, home position and move-away distance go in unscaled.
            /// StepsPerUnit alone passes true as the last argument to ConvertAxisValue.
            /// </summary>
            internal XElement CreateAxisElement(ConfigAxis axis)
            {
                // The forward home velocity is worked out ahead of the element because its sign
                // may still change.
                double homeVelocityForward = Config.m_pmControls.ConvertAxisValue(UserDistanceUnits, StoredDistanceUnits, axis.HomeVelocityForward / 60d, axis.IsRotaryAxis, false);

                // The flip depends on the raw, unconverted value. A velocity within
                // DoubleValueDifference of zero keeps its converted value, so IsNegative only
                // reverses a real motion. The backward home velocity is never flipped.
                if (axis.IsNegative && Math.Abs(axis.HomeVelocityForward) > CommonSharedConstants.DoubleValueDifference)
                {
                    homeVelocityForward = -homeVelocityForward;
                }

                // The axis element has fifteen attributes at places 1 to 15, the adjusted forward
                // velocity at place 11.
                return new XElement(Hidden(0),
                    new XAttribute(Hidden(1), axis.Id),
                    new XAttribute(Hidden(2), axis.IsEnabled),
                    new XAttribute(Hidden(3), axis.AxisName),
                    new XAttribute(Hidden(4), Config.m_pmControls.ConvertAxisValue(UserDistanceUnits, StoredDistanceUnits, axis.Acceleration, axis.IsRotaryAxis, false)),
                    new XAttribute(Hidden(5), Config.m_pmControls.ConvertAxisValue(UserDistanceUnits, StoredDistanceUnits, axis.Velocity / 60d, axis.IsRotaryAxis, false)),
                    new XAttribute(Hidden(6), Config.m_pmControls.ConvertAxisValue(UserDistanceUnits, StoredDistanceUnits, axis.StepsPerUnit, axis.IsRotaryAxis, true)),
                    new XAttribute(Hidden(7), Config.m_pmControls.ConvertAxisValue(UserDistanceUnits, StoredDistanceUnits, axis.SoftLimitLow, axis.IsRotaryAxis, false)),
                    new XAttribute(Hidden(8), Config.m_pmControls.ConvertAxisValue(UserDistanceUnits, StoredDistanceUnits, axis.SoftLimitHigh, axis.IsRotaryAxis, false)),
                    new XAttribute(Hidden(9), axis.SoftLimitsEnabled),
                    new XAttribute(Hidden(10), Config.m_pmControls.ConvertAxisValue(UserDistanceUnits, StoredDistanceUnits, axis.HomePosition, axis.IsRotaryAxis, false)),
                    new XAttribute(Hidden(11), homeVelocityForward),
                    new XAttribute(Hidden(12), Config.m_pmControls.ConvertAxisValue(UserDistanceUnits, StoredDistanceUnits, axis.HomeVelocityBackward / 60d, axis.IsRotaryAxis, false)),
                    new XAttribute(Hidden(13), Config.m_pmControls.ConvertAxisValue(UserDistanceUnits, StoredDistanceUnits, axis.HomingMoveAwayDist, axis.IsRotaryAxis, false)),
                    new XAttribute(Hidden(14), axis.HomingRequiredForJogs),
                    new XAttribute(Hidden(15), axis.InverseJogs));
            }
        }

        /// <summary>
        /// Builds the pin elements of the server configuration document, with its delegates
        /// cached once.
        /// </summary>
        private sealed class PinElementBuilder
        {
            /// <summary>
            /// One shared instance is enough, since the builder holds no instance fields.
            /// </summary>
            internal static readonly PinElementBuilder Instance = new PinElementBuilder();

            /// <summary>
            /// Its shape matches CreateInputPinElement, so it can hold that method for a Select
            /// over a dictionary from names to signals.
            /// </summary>
            internal static Func<KeyValuePair<string, SignalDescriptor>, XElement> InputPinSelector;

            /// <summary>
            /// Its shape matches CreateOutputPinElement, for the same kind of Select over output
            /// pins.
            /// </summary>
            internal static Func<KeyValuePair<string, SignalDescriptor>, XElement> OutputPinSelector;

            /// <summary>
            /// The element of an input pin.
            /// </summary>
            internal XElement CreateInputPinElement(KeyValuePair<string, SignalDescriptor> pin)
            {
                // The dictionary key is ignored, so the element carries only what the signal
                // writes about itself.
                return CreatePinElement(pin.Value);
            }

            /// <summary>
            /// The element of an output pin.
            /// </summary>
            internal XElement CreateOutputPinElement(KeyValuePair<string, SignalDescriptor> pin)
            {
                // It takes the same path as input pins, so input and output differ only in which
                // method the caller picks.
                return CreatePinElement(pin.Value);
            }

            /// <summary>
            /// The pin element the signal writes itself, as its reader reads it back.
            /// </summary>
            private static XElement CreatePinElement(SignalDescriptor signal)
            {
                // An empty document gives WriteXml a container whose first element becomes Root.
                var document = new XDocument();
                // The using block closes the writer before Root is read, so everything written has
                // reached the document.
                using (var writer = document.CreateWriter())
                {
                    ((IXmlSerializable)signal).WriteXml(writer);
                }

                // If WriteXml writes no element, Root is null and the caller gets null.
                return document.Root;
            }
        }

        #region Private Methods

        /// <summary>
        /// Ok is zero, the enum's default value, so an ErrorCode field that is never assigned reads
        /// as Ok.
        /// </summary>
        private enum ErrorCode
        {
            Ok = 0
        }
        #endregion
    }
}
