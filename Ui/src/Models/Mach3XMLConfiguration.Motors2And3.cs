/*
 * Maps motor signal settings in the XML profile to typed integer properties that XmlSerializer
 * reads and writes. Attributed properties bind to the profile's generic InputN and OutputN element
 * names, so each motor's limit, home and enable signals are found under numbered slots rather than
 * motor names. Properties without an attribute use their own property names as element names. The
 * numbering follows a fixed stride: for motor N, high is Input(3N), low is Input(3N+1), home is
 * Input(3N+2) and enable is Output(N+1).
 */
using System;

namespace Ui.Models
{
    #region Mach3 Profile

    public partial class Mach3XMLConfiguration
    {
        #region Config Sub-Structures

        #region Preferences Stuff
        public partial class PreferencesAttribute
        {

            #region Axis 1
            /// <summary>
            /// Motor 1's home signal uses slot 5, which is 3×1+2 under the stride. Renaming these
            /// properties leaves the XML unchanged, but editing ElementName moves the binding to a
            /// different signal slot.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Input5Pin")]
            public int Motor1HomePin { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Input5Port")]
            public int Motor1HomePort { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Input5Neg")]
            public int Motor1HomeInverted { get; set; }

            #endregion

            #region Axis 2
            /// <summary>
            /// This constant identifier is computed rather than stored. It is excluded from the XML
            /// so a profile never carries or overrides it.
            /// </summary>
            [System.Xml.Serialization.XmlIgnoreAttribute]
            public int Motor2ID => 2;

            /// <summary>
            /// The element is named Motor2Active and stores a number rather than a bool, so the
            /// profile's integer form is kept on read and write.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Motor2Active")]
            public int Motor2IsEnabled { get; set; }

            /// <summary>
            /// Direction and step fields have no attribute, so their XML element names must stay
            /// exactly equal to these property names. Renaming any of them breaks loading existing
            /// profiles.
            /// </summary>
            public int Motor2DirNeg { get; set; }

            public int Motor2DirPort { get; set; }

            public int Motor2DirPin { get; set; }

            public int Motor2StepNeg { get; set; }

            public int Motor2StepPort { get; set; }

            public int Motor2StepPin { get; set; }

            /// <summary>
            /// Motor 2's enable output uses slot 3, which is N+1 for N=2.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Output3Active")]
            public int Motor2EnableEnabled { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Output3Pin")]
            public int Motor2EnablePin { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Output3Port")]
            public int Motor2EnablePort { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Output3Neg")]
            public int Motor2EnableInverted { get; set; }

            /// <summary>
            /// With N=2, the stride gives 3×2=6 for the high limit, 7 for the low limit and 8 for
            /// home.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Input6Active")]
            public int Motor2HighEnabled { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Input6Pin")]
            public int Motor2HighPin { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Input6Port")]
            public int Motor2HighPort { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Input6Neg")]
            public int Motor2HighInverted { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Input7Active")]
            public int Motor2LowEnabled { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Input7Pin")]
            public int Motor2LowPin { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Input7Port")]
            public int Motor2LowPort { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Input7Neg")]
            public int Motor2LowInverted { get; set; }

            /// <summary>
            /// Input8 is motor 2's home signal under the stride. Each signal slot has Active, Pin,
            /// Port and Neg elements, and all four must point at the same slot number.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Input8Active")]
            public int Motor2HomeEnabled { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Input8Pin")]
            public int Motor2HomePin { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Input8Port")]
            public int Motor2HomePort { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Input8Neg")]
            public int Motor2HomeInverted { get; set; }
            #endregion
            #region Axis 3
            /// <summary>
            /// Like Motor2ID, this fixed value is ignored by serialization.
            /// </summary>
            [System.Xml.Serialization.XmlIgnoreAttribute]
            public int Motor3ID => 3;

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Motor3Active")]
            public int Motor3IsEnabled { get; set; }

            /// <summary>
            /// As for motor 2, these unattributed properties serialize under their literal names.
            /// Motor3DirNeg, for example, is written as an element named Motor3DirNeg.
            /// </summary>
            public int Motor3DirNeg { get; set; }

            public int Motor3DirPort { get; set; }

            public int Motor3DirPin { get; set; }

            public int Motor3StepNeg { get; set; }

            public int Motor3StepPort { get; set; }

            public int Motor3StepPin { get; set; }

            /// <summary>
            /// Motor 3's enable output uses slot 4, which is N+1 for N=3.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Output4Active")]
            public int Motor3EnableEnabled { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Output4Pin")]
            public int Motor3EnablePin { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Output4Port")]
            public int Motor3EnablePort { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Output4Neg")]
            public int Motor3EnableInverted { get; set; }

            /// <summary>
            /// With N=3, the stride gives 3×3=9 for the high limit, so the low limit follows at
            /// slot 10.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Input9Active")]
            public int Motor3HighEnabled { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Input9Pin")]
            public int Motor3HighPin { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Input9Port")]
            public int Motor3HighPort { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Input9Neg")]
            public int Motor3HighInverted { get; set; }

            /// <summary>
            /// Input10 is 3×3+1, the low limit slot for motor 3.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Input10Active")]
            public int Motor3LowEnabled { get; set; }

            [System.Xml.Serialization.XmlElementAttribute(ElementName = "Input10Pin")]
            public int Motor3LowPin { get; set; }
            #endregion
        }
        #endregion
        #endregion
    }
    #endregion
}
