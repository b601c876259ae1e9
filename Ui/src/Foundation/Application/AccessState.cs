/*
 * Holds an access status as flag bits plus two optional byte arrays set at construction, and
 * reports changes to the status through PropertyChanged.
 */
using System;
using System.ComponentModel;
using Common.Helpers.Methods;
namespace Ui.Foundation.Application
{
    class AccessState : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private AccessFlags _status;
        [Flags]
        internal enum AccessFlags
        {
            PassRequired = 0x02,
        }
        public AccessFlags Status
        {
            get { return _status; }
            // Assigns and notifies on every set, even when the value is unchanged; constructors
            // write _status directly, so building an instance raises nothing.
            set
            {
                _status = value;
                global::Common.Helpers.Methods.ExtensionMethods.Raise(PropertyChanged, this, "UNREADABLE_PROPERTY_NAME");
            }
        }
        private object _firstData, _secondData;
        public AccessState()
        {
            _firstData = null;
            _secondData = null;
        }
        public AccessState(AccessFlags status)
            : this()
        {
            _status = status;
        }
        /// <summary>
        /// Casts any int to the flags type, keeping bits that have no named member; for example
        /// 0x03 keeps PassRequired plus bit 0x01.
        /// </summary>
        public AccessState(int status)
            : this((AccessFlags)status)
        {
            _firstData = null;
            _secondData = null;
        }
        public AccessState(byte[] first)
            : this()
        {
            _firstData = first;
            _secondData = null;
        }
        public AccessState(byte[] first, byte[] second)
            : this()
        {
            _firstData = first;
            _secondData = second;
        }
    }
}
