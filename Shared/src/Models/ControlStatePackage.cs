using System.Runtime.Serialization;

namespace Shared.Models
{
    /// <summary>
    /// The current value of a numeric control.
    /// </summary>
    [DataContract]
    public class ControlState
    {
        [DataMember]
        public CompositeID ID { get; private set; }

        [DataMember]
        public double Value { get; private set; }

        public ControlState(CompositeID id, double value)
        {
            ID = id;
            Value = value;
        }
    }

    /// <summary>
    /// The current text of a string control.
    /// </summary>
    [DataContract]
    public class StringControlState
    {
        [DataMember]
        public CompositeID ID { get; private set; }

        [DataMember]
        public string Value { get; private set; }

        public StringControlState(CompositeID id, string value)
        {
            ID = id;
            Value = value;
        }
    }

    /// <summary>
    /// Control values the host sends to a subscribed plug-in; either part may be null.
    /// </summary>
    [DataContract]
    public class ControlStatePackage
    {
        [DataMember]
        public ControlState[] ControlsData { get; private set; }

        [DataMember]
        public StringControlState[] StringsData { get; private set; }

        public ControlStatePackage(ControlState[] controlsData, StringControlState[] stringsData)
        {
            ControlsData = controlsData;
            StringsData = stringsData;
        }
    }
}
