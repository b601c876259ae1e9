/*
 * Event data carrying two booleans, which are fixed at construction.
 */
using System;

namespace Ui.Models
{
    class FlagsEventArgs : EventArgs
    {
        readonly bool _firstFlag;
        readonly bool _secondFlag;

        /// <summary>
        /// These accessors are internal, so only code in this assembly can read the flags.
        /// </summary>
        internal bool FirstFlag => _firstFlag;
        internal bool SecondFlag => _secondFlag;

        public FlagsEventArgs(bool firstFlag, bool secondFlag)
        {
            _firstFlag = firstFlag;
            _secondFlag = secondFlag;
        }
    }
}
