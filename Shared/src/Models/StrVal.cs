/*
 * An IControl that holds a string control value. It stores a name, the current string and a
 * default string. Its numeric ControlValue starts at -1, and its type is fixed to StrVal.
 */
using Shared.Abstract;
using Shared.Enumerations;

namespace Shared.Models
{
    public class StrVal : IControl
    {
        private string _defaultStringValue;
        /// <summary>
        /// This has no setter; the value is set only by the constructor.
        /// </summary>
        public string DefaultStringValue
        {
            get { return _defaultStringValue; }
        }

        private double _defaultControlValue;
        public double DefaultControlValue
        {
            // _defaultControlValue is never assigned, so this returns 0.
            get { return _defaultControlValue; }
        }

        private string _controlName;
        public string ControlName
        {
            get { return _controlName; }
            private set { _controlName = value; }
        }

        private double _controlValue;
        public double ControlValue
        {
            get { return _controlValue; }
            set { _controlValue = value; }
        }

        private string _controlStrValue;
        public string ControlStrValue
        {
            get { return _controlStrValue; }
            set { _controlStrValue = value; }
        }

        private PMControlType _controlType;
        public PMControlType ControlType
        {
            get { return _controlType; }
            private set { _controlType = value; }
        }       

        /// <summary>
        /// Both string values default to an empty string. The name and type cannot change after
        /// construction.
        /// </summary>
        public StrVal(string controlName, string controlStrValue = "", string defaultStringValue = "")
        {
            _controlName = controlName;
            _controlStrValue = controlStrValue;
            _defaultStringValue = defaultStringValue;
            // ControlValue starts at -1 instead of coming from the arguments; the string fields
            // hold this control's data.
            this._controlValue = -1;
            this._controlType = PMControlType.StrVal;
        }
    }
}
