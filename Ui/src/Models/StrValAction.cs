/*
 * Carries a text value for one control together with a command header, as a serializable data
 * object.
 */
using System;

namespace Ui.Models
{
    [Serializable]
    public class StrValAction
    {
        private CMDHeader _header;
        private ControlId _controlInfo;
        private string _value;
        
        /// <summary>
        /// The content argument becomes the Value property.
        /// </summary>
        public StrValAction(CMDHeader header, ControlId controlInfo, string content)
        {
            _header = header;
            _controlInfo = controlInfo;
            _value = content;
        }

        /// <summary>
        /// Leaves all three fields null until the properties are set.
        /// </summary>
        public StrValAction()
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

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
