using System;

namespace Plugins.Pendant.Models {
    /// <summary>
    /// Asks for the device on InterfacePath to be handled as NewType from now on.
    /// </summary>
    public class ChangeDeviceTypeEventArgs : EventArgs {
        public PendantInputType NewType { get; }
        public string InterfacePath { get; }

        public ChangeDeviceTypeEventArgs(PendantInputType newType, string interfacePath) {
            NewType = newType;
            InterfacePath = interfacePath;
        }
    }
}
