/*
 * Implements IControl as a control identified only by its name and always typed
 * PMControlType.StrVal, with no numeric or string value supplied at construction.
 */
using Shared.Abstract;
using Shared.Enumerations;

namespace Ui.Utils
{
    internal class NamedControl : IControl
    {
        private readonly PMControlType controlType;
        private readonly string controlName;
        private double controlValue;
        private string controlStrValue;
        private readonly double defaultControlValue;
        private readonly string defaultStringValue;

        public PMControlType ControlType => controlType;
        public string ControlName => controlName;
        public double ControlValue { get => controlValue; set => controlValue = value; }
        public string ControlStrValue { get => controlStrValue; set => controlStrValue = value; }
        public double DefaultControlValue => defaultControlValue;
        public string DefaultStringValue => defaultStringValue;

        public NamedControl(string controlName)
        {
            this.controlType = PMControlType.StrVal;
            this.controlName = controlName;
            // The numeric value and its default both start at -1.0, and the string value and its
            // default both start as null. Only ControlValue and ControlStrValue can be reassigned
            // afterwards, so the two defaults stay at these values for the object's lifetime.
            this.ControlValue = -1.0;
            this.defaultStringValue = null;
            this.ControlStrValue = null;
            this.defaultControlValue = -1.0;
        }
    }
}
