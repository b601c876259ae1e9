/*
 * Carries a command header and the identifier of one control, with no value attached, as a
 * serializable data object.
 */
using System;

namespace Ui.Models
{
    [Serializable]
    public class ButtonAction
    {
        private CMDHeader _header;
        private ControlId _controlInfo;
        
        public ButtonAction(CMDHeader header, ControlId controlInfo)
        {
            _header = header;
            _controlInfo = controlInfo;
        }

        /// <summary>
        /// Leaves both references null until the properties are set.
        /// </summary>
        public ButtonAction()
        {
        }

        public CMDHeader Header
        {
            get { return _header; }
            set { _header = value; }
        }

        public ControlId ControlInfo
        {
            get { return _controlInfo; }
            set { _controlInfo = value; }
        }
    }
}
