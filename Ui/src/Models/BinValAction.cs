/*
 * Pairs a command header and a control identifier with a raw byte payload, and all three can be
 * set by the constructor or by the properties.
 */
using System;

namespace Ui.Models
{
    public class BinValAction
    {
        private CMDHeader _header;
        private ControlId _id;
        private Byte[] _value;

        public BinValAction(CMDHeader header, ControlId controlId, Byte[] value)
        {
            _header = header;
            _id = controlId;
            _value = value;
        }

        public BinValAction()
        {
        }

        public CMDHeader Header
        {
            get { return _header; }
            set { _header = value; }
        }

        public ControlId Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Stores and returns the caller's array reference rather than a copy, so later edits to
        /// that array show through here.
        /// </summary>
        public Byte[] Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
