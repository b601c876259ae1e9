namespace Ui.Models
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Machine position used for every tool change when the tool table asks for a general
    /// tool change position.
    /// </summary>
    [Serializable]
    [XmlType("general_toolchange_pos")]
    public class GeneralToolChangePosition
    {
        [XmlAttribute(AttributeName = "X")]
        public double PosX { get; set; }

        [XmlAttribute(AttributeName = "Y")]
        public double PosY { get; set; }

        [XmlAttribute(AttributeName = "Z")]
        public double PosZ { get; set; }

        [XmlAttribute(AttributeName = "A")]
        public double PosA { get; set; }

        [XmlAttribute(AttributeName = "B")]
        public double PosB { get; set; }

        [XmlAttribute(AttributeName = "C")]
        public double PosC { get; set; }

        [XmlAttribute(AttributeName = "U")]
        public double PosU { get; set; }

        [XmlAttribute(AttributeName = "V")]
        public double PosV { get; set; }

        [XmlAttribute(AttributeName = "W")]
        public double PosW { get; set; }
    }
}
