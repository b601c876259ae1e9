/*
 * Groups an array of control identifiers under one command header, as a serializable data object
 * set by the constructor or the properties.
 */
using System;

namespace Ui.Models
{
    [Serializable]
    public class SubscribeAction
    {
        private CMDHeader _header;
        private ControlId[] _controlsInfo;
        
        public SubscribeAction(CMDHeader header, ControlId[] controlsInfo)
        {
            _header = header;
            _controlsInfo = controlsInfo;
        }

        public SubscribeAction()
        {
        }

        public CMDHeader Header
        {
            get { return _header; }
            set { _header = value; }
        }

        /// <summary>
        /// Holds the caller's array reference, which is null after the empty constructor.
        /// </summary>
        public ControlId[] ControlsInfo
        {
            get { return _controlsInfo; }
            set { _controlsInfo = value; }
        }
    }
}
