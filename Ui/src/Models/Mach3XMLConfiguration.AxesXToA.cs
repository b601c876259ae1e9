/*
 * Maps per-axis motion settings and motor 5 input pins from a Mach3 XML preferences block onto
 * typed properties, using the element names given to XmlSerializer. Each axis X, Y, Z and A reads
 * its values from elements ending in its index digit, 0 to 3. Properties marked XmlIgnore are
 * computed from the stored ones on each read and are never written back. Velocity is scaled by 60,
 * and the home offset is converted from steps by dividing by the axis's steps value.
 */
using System.Windows;
using System.Xml.Serialization;
using Common;

namespace Ui.Models
{
  public partial class Mach3XMLConfiguration
  {
    public partial class PreferencesAttribute
    {
      /// <summary>
      /// Input15 to Input17 each supply Active, Pin, Port and Neg ints, which the property names
      /// pair with motor 5 high, low and home. The serializer matches ElementName exactly and
      /// case-sensitively, so renaming a string breaks loading.
      /// </summary>
      [XmlElement(ElementName = "Input15Neg")]
      public int Motor5HighInverted { get; set; }

      [XmlElement(ElementName = "Input16Active")]
      public int Motor5LowEnabled { get; set; }

      [XmlElement(ElementName = "Input16Pin")]
      public int Motor5LowPin { get; set; }

      [XmlElement(ElementName = "Input16Port")]
      public int Motor5LowPort { get; set; }

      [XmlElement(ElementName = "Input16Neg")]
      public int Motor5LowInverted { get; set; }

      [XmlElement(ElementName = "Input17Active")]
      public int Motor5HomeEnabled { get; set; }

      [XmlElement(ElementName = "Input17Pin")]
      public int Motor5HomePin { get; set; }

      [XmlElement(ElementName = "Input17Port")]
      public int Motor5HomePort { get; set; }

      [XmlElement(ElementName = "Input17Neg")]
      public int Motor5HomeInverted { get; set; }



      #region Motor axis x

      /// <summary>
      /// This constant 0 matches the digit in Vel0, Acc0, Steps0, M0Max and the other X elements.
      /// Y, Z and A use 1, 2 and 3 in the same way.
      /// </summary>
      [XmlIgnore]
      public int AxisXID
      {
        get { return 0; }
      }
      [XmlElement(ElementName = "Vel0")]
      public double AxisXVel { get; set; }

      /// <summary>
      /// The stored Vel0 is multiplied by 60, so a value of 25 reads as 1500. XmlIgnore keeps this
      /// derived value out of the serialized XML.
      /// </summary>
      [XmlIgnore]
      public double AxisXVelMmMin
      {
        get { return AxisXVel * 60; }
      }

      [XmlElement(ElementName = "Acc0")]
      public double AxisXAccel { get; set; }


      [XmlElement(ElementName = "Steps0")]
      public double AxisXSteps { get; set; }

      [XmlElement(ElementName = "M0Max")]
      public double AxisXLimitHigh { get; set; }

      [XmlElement(ElementName = "M0Min")]
      public double AxisXLimitLow { get; set; }

      /// <summary>
      /// Percent speed for homing to be done at.
      /// </summary>
      [XmlElement(ElementName = "RefSpeed0")]
      public int AxisXHomeSpeedPercent { get; set; }

      /// <summary>
      /// Position after homing to offset the home point.
      /// </summary>
      [XmlElement(ElementName = "M0RefHome")]
      public double AxisXHomeOffsetInSteps { get; set; }

      /// <summary>
      /// Divides the raw M0RefHome step count by Steps0, so an offset of 800 with 400 steps reads
      /// as 2.
      /// </summary>
      [XmlIgnore]
      public double AxisXHomeOffset
      {
        get
        {
          // Double division by zero yields infinity or NaN rather than throwing, so an unset or
          // zero steps value returns 0 instead.
          if (AxisXSteps == 0)
          {
            return 0;
          }
          return AxisXHomeOffsetInSteps/AxisXSteps;
        }
      }


      /// <summary>
      /// 0 = positive, 1 = negative.
      /// </summary>
      [XmlElement(ElementName = "M0Neg")]
      public int AxisXHomeNeg { get; set; }


      /// <summary>
      /// The Slave0 value is kept as a raw int, with no conversion.
      /// </summary>
      [XmlElement(ElementName = "Slave0")]
      public int AxisXSlavedAxis { get; set; }

      #endregion

      #region Motor axis y

      [XmlIgnore]
      public int AxisYID
      {
        get { return 1; }
      }
      [XmlElement(ElementName = "Vel1")]
      public double AxisYVel { get; set; }

      [XmlIgnore]
      public double AxisYVelMmMin
      {
        get { return AxisYVel * 60; }
      }

      [XmlElement(ElementName = "Acc1")]
      public double AxisYAccel { get; set; }


      [XmlElement(ElementName = "Steps1")]
      public double AxisYSteps { get; set; }

      [XmlElement(ElementName = "M1Max")]
      public double AxisYLimitHigh { get; set; }

      [XmlElement(ElementName = "M1Min")]
      public double AxisYLimitLow { get; set; }

      /// <summary>
      /// Percent speed for homing to be done at.
      /// </summary>
      [XmlElement(ElementName = "RefSpeed1")]
      public int AxisYHomeSpeedPercent { get; set; }

      /// <summary>
      /// Position after homing to offset the home point.
      /// </summary>
      [XmlElement(ElementName = "M1RefHome")]
      public double AxisYHomeOffsetInSteps { get; set; }

      /// <summary>
      /// Works like the X offset but uses M1RefHome and Steps1. For example, 1200 steps over 400
      /// gives 3, and zero steps gives 0.
      /// </summary>
      [XmlIgnore]
      public double AxisYHomeOffset
      {
        get
        {
          if (AxisYSteps == 0)
          {
            return 0;
          }
          return AxisYHomeOffsetInSteps/AxisYSteps;
        }
      }


      /// <summary>
      /// 0 = positive, 1 = negative.
      /// </summary>
      [XmlElement(ElementName = "M1Neg")]
      public int AxisYHomeNeg { get; set; }


      [XmlElement(ElementName = "Slave1")]
      public int AxisYSlavedAxis { get; set; }
      #endregion
      #region Motor axis z

      [XmlIgnore]
      public int AxisZID
      {
        get { return 2; }
      }
      [XmlElement(ElementName = "Vel2")]
      public double AxisZVel { get; set; }

      [XmlIgnore]
      public double AxisZVelMmMin
      {
        get { return AxisZVel * 60; }
      }

      [XmlElement(ElementName = "Acc2")]
      public double AxisZAccel { get; set; }


      [XmlElement(ElementName = "Steps2")]
      public double AxisZSteps { get; set; }

      [XmlElement(ElementName = "M2Max")]
      public double AxisZLimitHigh { get; set; }

      [XmlElement(ElementName = "M2Min")]
      public double AxisZLimitLow { get; set; }

      /// <summary>
      /// Percent speed for homing to be done at.
      /// </summary>
      [XmlElement(ElementName = "RefSpeed2")]
      public int AxisZHomeSpeedPercent { get; set; }

      /// <summary>
      /// Position after homing to offset the home point.
      /// </summary>
      [XmlElement(ElementName = "M2RefHome")]
      public double AxisZHomeOffsetInSteps { get; set; }

      /// <summary>
      /// Works like the X offset but uses M2RefHome and Steps2, with the same zero-steps guard.
      /// </summary>
      [XmlIgnore]
      public double AxisZHomeOffset
      {
        get
        {
          if (AxisZSteps == 0)
          {
            return 0;
          }
          return AxisZHomeOffsetInSteps/AxisZSteps;
        }
      }


      /// <summary>
      /// 0 = positive, 1 = negative.
      /// </summary>
      [XmlElement(ElementName = "M2Neg")]
      public int AxisZHomeNeg { get; set; }


      [XmlElement(ElementName = "Slave2")]
      public int AxisZSlavedAxis { get; set; }
      #endregion
      #region Motor axis a

      [XmlIgnore]
      public int AxisAID
      {
        get { return 3; }
      }
      /// <summary>
      /// Axis A maps velocity from Vel3 and acceleration from Acc3, using the same index convention
      /// as the other axes.
      /// </summary>
      [XmlElement(ElementName = "Vel3")]
      public double AxisAVel { get; set; }

      /// <summary>
      /// Uses the same ×60 scaling as the other axes, so a Vel3 of 10 reads as 600.
      /// </summary>
      [XmlIgnore]
      public double AxisAVelMmMin
      {
        get { return AxisAVel * 60; }
      }

      [XmlElement(ElementName = "Acc3")]
      public double AxisAAccel { get; set; }
      #endregion
    }
  }
}
