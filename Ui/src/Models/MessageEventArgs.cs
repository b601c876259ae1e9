/*
 * Event data naming a source kind and a string. Both are set once in the constructor.
 */
using System;

namespace Ui.Models
{
    class MessageEventArgs : EventArgs
    {
        /// <summary>
        /// File is the only member, so every instance reports File as its source.
        /// </summary>
        public enum SourceType
        {
            File
        }

        readonly SourceType _sourceType;
        readonly string _gCodeName;

        internal SourceType Source => _sourceType;
        internal string GCodeName => _gCodeName;

        public MessageEventArgs(SourceType sourceType, string gCodeName)
        {
            _sourceType = sourceType;
            _gCodeName = gCodeName;
        }
    }
}
