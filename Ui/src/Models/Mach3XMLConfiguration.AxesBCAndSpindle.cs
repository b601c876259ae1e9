/*
 * Maps Mach3 XML preference elements onto properties of the nested PreferencesAttribute: the rest
 * of the A axis, the B and C axes and the spindle. Properties tagged with XmlElementAttribute are
 * read from and written to the named element. XmlIgnore properties are computed on each read from
 * those stored values and never appear in the XML. Element suffixes follow motor numbers: A uses
 * 3, B uses 4, C uses 5 and the spindle uses 6. The spindle CW output number is decoded through
 * the class's GetPort, GetOutputPin and GetInverted helpers.
 */
namespace Ui.Models
{
    public partial class Mach3XMLConfiguration
    {
        public partial class PreferencesAttribute
        {
            /// <summary>
            /// Steps per unit for axis A. AxisAHomeOffset divides by this value, so it must be set
            /// before that offset means anything.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Steps3")]
            public double AxisASteps { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "M3Max")]
            public double AxisALimitHigh { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "M3Min")]
            public double AxisALimitLow { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "RefSpeed3")]
            public int AxisAHomeSpeedPercent { get; set; }

            /// <summary>
            /// Home position as stored, counted in motor steps. AxisAHomeOffset converts it to axis
            /// units.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName = "M3RefHome")]
            public double AxisAHomeOffsetInSteps { get; set; }

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public double AxisAHomeOffset
            {
                // Divides the step count by steps per unit, e.g. M3RefHome 2000 with Steps3 400
                // gives 5. The zero guard returns 0 because double division by 0 would produce
                // Infinity or NaN rather than throw.
                get
                {
                    if (AxisASteps == 0)
                        return 0;

                    return AxisAHomeOffsetInSteps / AxisASteps;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "M3Neg")]
            public int AxisAHomeNeg { get; set; }

            /// <summary>
            /// Fixed ID that matches the 4 suffix of the B axis elements. It is read-only and kept
            /// out of the XML.
            /// </summary>
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public int AxisBID { get; } = 4;

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Vel4")]
            public double AxisBVel { get; set; }

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public double AxisBVelMmMin
            {
                // Scales the stored velocity by 60, so a Vel4 of 10 reads as 600.
                get { return AxisBVel * 60; }
            }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Acc4")]
            public double AxisBAccel { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Steps4")]
            public double AxisBSteps { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "M4Max")]
            public double AxisBLimitHigh { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "M4Min")]
            public double AxisBLimitLow { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "RefSpeed4")]
            public int AxisBHomeSpeedPercent { get; set; }

            /// <summary>
            /// Raw B home position in steps, decoded by AxisBHomeOffset below.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName = "M4RefHome")]
            public double AxisBHomeOffsetInSteps { get; set; }

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public double AxisBHomeOffset
            {
                // Same conversion as axis A, using B's steps per unit: 1500 / 300 = 5. It also
                // returns 0 when Steps4 is 0.
                get
                {
                    if (AxisBSteps == 0)
                        return 0;

                    return AxisBHomeOffsetInSteps / AxisBSteps;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "M4Neg")]
            public int AxisBHomeNeg { get; set; }

            /// <summary>
            /// Fixed ID that matches the 5 suffix of the C axis elements. It is excluded from
            /// serialization.
            /// </summary>
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public int AxisCID { get; } = 5;

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Vel5")]
            public double AxisCVel { get; set; }

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public double AxisCVelMmMin
            {
                // Same factor of 60 as the B axis, e.g. 2.5 becomes 150.
                get { return AxisCVel * 60; }
            }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Acc5")]
            public double AxisCAccel { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Steps5")]
            public double AxisCSteps { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "M5Max")]
            public double AxisCLimitHigh { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "M5Min")]
            public double AxisCLimitLow { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "RefSpeed5")]
            public int AxisCHomeSpeedPercent { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "M5RefHome")]
            public double AxisCHomeOffsetInSteps { get; set; }

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public double AxisCHomeOffset
            {
                // Step-to-unit conversion for C. The guard avoids Infinity or NaN when Steps5 is 0
                // or missing.
                get
                {
                    if (AxisCSteps == 0)
                        return 0;

                    return AxisCHomeOffsetInSteps / AxisCSteps;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "M5Neg")]
            public int AxisCHomeNeg { get; set; }

            /// <summary>
            /// Fixed ID that matches the Motor6 and 6-suffixed spindle elements. It is not
            /// serialized.
            /// </summary>
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public int AxisSpindleID { get; } = 6;

            /// <summary>
            /// The spindle motor's flags and port/pin numbers stay as raw ints, exactly as the XML
            /// stores them.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Motor6Active")]
            public int SpindleMotorActive { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Motor6DirNeg")]
            public int SpindleDirNeg { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Motor6DirPort")]
            public int SpindleDirPort { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Motor6DirPin")]
            public int SpindleDirPin { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Motor6StepNeg")]
            public int SpindleStepNeg { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Motor6StepPort")]
            public int SpindleStepPort { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Motor6StepPin")]
            public int SpindleStepPin { get; set; }

            /// <summary>
            /// Step/dir motion settings for the spindle motor. They follow the same VelN, AccN and
            /// StepsN element pattern as the axes.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Vel6")]
            public double SpindleStepDirVel { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Acc6")]
            public double SpindleStepDirAccel { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Steps6")]
            public double SpindleStepDirStepsCnt { get; set; }

            /// <summary>
            /// Stored as an int flag, not a bool, so any value the file holds round-trips
            /// unchanged.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName = "NoSpindle")]
            public int IsSpindleRelayDisabled { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "PWM")]
            public int IsPWMControl { get; set; }

            /// <summary>
            /// Delays are doubles taken directly from the SpinDelayCW and SpinDownCW elements, with
            /// no unit conversion here.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName = "SpinDelayCW")]
            public double SpindleUpDelay { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "SpinDownCW")]
            public double SpindleDownDelay { get; set; }

            /// <summary>
            /// Raw output number from SpinCW. The three CW properties below decode it.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName = "SpinCW")]
            public int SpindleCWOutput { get; set; }

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public int SpindleCWPort
            {
                get
                {
                    // Subtracts 6 before the lookup, so a SpinCW of 7 passes index 1 to GetPort.
                    // SpindleCWPin and SpindleCWInverted apply the same offset, so all three must
                    // change together to describe the same output.
                    return GetPort(SpindleCWOutput - 6);
                }
            }

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public int SpindleCWPin
            {
                get
                {
                    return GetOutputPin(SpindleCWOutput - 6);
                }
            }

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public int SpindleCWInverted
            {
                get
                {
                    return GetInverted(SpindleCWOutput - 6);
                }
            }

            /// <summary>
            /// CCW output number kept raw. No decoded port, pin or inversion is derived from it
            /// here.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName = "SpinCCW")]
            public int SpindleCCWOutput { get; set; }
        }
    }
}
