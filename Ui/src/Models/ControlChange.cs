/*
 * Describes a batch of numeric control updates. Each ControlChangeInfo pairs one control
 * identifier with a double value, and ControlChange groups an array of them under a single command
 * header. Both types are serializable and can be filled through their properties after the empty
 * constructor.
 */
using System;

namespace Ui.Models
{
    [Serializable]
    public class ControlChangeInfo
    {
        private ControlId _controlInfo;
        private double _controlValue;

        public ControlChangeInfo(ControlId controlInfo, double controlValue)
        {
            _controlInfo = controlInfo;
            _controlValue = controlValue;
        }

        /// <summary>
        /// Leaves the value at 0 and the identifier null until the properties are set.
        /// </summary>
        public ControlChangeInfo()
        {
        }

        public ControlId controlInfo
        {
            get { return _controlInfo; }
            set { _controlInfo = value; }
        }

        public double ControlValue
        {
            get { return _controlValue; }
            set { _controlValue = value; }
        }

    }
    [Serializable]
    public class ControlChange
    {
        private CMDHeader _header;
        private ControlChangeInfo[] _changeInfo;

        public ControlChange(CMDHeader header, ControlChangeInfo[] changeInfo)
        {
            _header = header;
            _changeInfo = changeInfo;
        }

        public ControlChange()
        {
        }

        public CMDHeader Header
        {
            get { return _header; }
            set { _header = value; }
        }

        /// <summary>
        /// Returns the array held by reference, which is null after the empty constructor.
        /// </summary>
        public ControlChangeInfo[] ChangeInfo
        {
            get { return _changeInfo; }
            set { _changeInfo = value; }
        }

    }
}
