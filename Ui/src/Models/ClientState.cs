namespace Ui.Models
{
    using System;

    /// <summary>
    /// State of this client as the controller reports it.
    /// </summary>
    public class ClientState
    {
        [Flags]
        public enum StateFlags
        {
            None = 0,

            /// <summary>
            /// The device is being configured: the menu stays disabled.
            /// </summary>
            DeviceConfiguration = 1,

            /// <summary>
            /// The controller asks for the access password before changes.
            /// </summary>
            PassRequired = 2,

            /// <summary>
            /// The controller takes no changes from this client.
            /// </summary>
            ReadOnly = 4
        }

        public StateFlags State { get; set; }
    }
}
