/*
 * Carries a MvvmLight message about a switch between two ModbusMaster instances, the old one and
 * its replacement. Both references start null and are plain settable properties that raise no
 * change notification.
 */
using GalaSoft.MvvmLight.Messaging;
using Ui.Modbus.Models;

namespace Ui.Modbus.Messages
{
    internal class ModbusMasterChangedMessage : MessageBase
    {
        private ModbusMaster _oldMaster;
        private ModbusMaster _newMaster;

        public ModbusMaster OldMaster
        {
            get
            {
                return _oldMaster;
            }
            set
            {
                _oldMaster = value;
            }
        }

        public ModbusMaster NewMaster
        {
            get
            {
                return _newMaster;
            }
            set
            {
                _newMaster = value;
            }
        }
    }
}
