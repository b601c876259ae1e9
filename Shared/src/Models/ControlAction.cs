using System.Runtime.Serialization;
using Shared.Abstract;
using Shared.Enumerations;

namespace Shared.Models
{
    /// <summary>
    /// A value sent to one control: a number, or a text for string controls, with the modifier
    /// bits that go into the command header. NewValue and NewStrValue read the values the action
    /// was made with.
    /// </summary>
    [DataContract]
    public class ControlAction : IControlAction
    {
        [DataMember]
        public CompositeID ControlID { get; set; }

        [DataMember]
        public double ControlValue { get; set; }

        [DataMember]
        public string ControlStrValue { get; set; }

        /// <summary>
        /// The value before the last <see cref="SetData"/>.
        /// </summary>
        [DataMember]
        public double OldValue { get; set; }

        [DataMember]
        public CMDModifiers Modifiers { get; set; }

        public double NewValue => ControlValue;

        public string NewStrValue => ControlStrValue;

        CompositeID IControlAction.controlID
        {
            get { return ControlID; }
            set { ControlID = value; }
        }

        public ControlAction()
        {
        }

        public ControlAction(CompositeID controlId, double value)
        {
            ControlID = controlId;
            ControlValue = value;
        }

        public ControlAction(CompositeID controlId, string value)
        {
            ControlID = controlId;
            ControlStrValue = value;
        }

        public void SetControlId(CompositeID controlId)
        {
            ControlID = controlId;
        }

        /// <summary>
        /// Sets a new value and keeps the previous one in <see cref="OldValue"/>.
        /// </summary>
        public void SetData(int value)
        {
            OldValue = ControlValue;
            ControlValue = value;
        }

        public CMDModifiers GetModifierActionOverMouse()
        {
            return Modifiers;
        }

        public void SetModifierActionOverMouse(CMDModifiers modifiers)
        {
            Modifiers = modifiers;
        }
    }
}
