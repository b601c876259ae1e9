using System;
using Common.EventArgs;
using Ui.Models;

namespace Ui.Controllers.PM
{
    /// <summary>
    /// Turns the packets received from the controller into <see cref="ClientActionData"/> events.
    /// </summary>
    internal interface IUiHandler
    {
        /// <summary>
        /// Raised with each parsed packet.
        /// </summary>
        event EventHandler<EventArgs<ClientActionData>> ClientActionReceived;

        /// <summary>
        /// Raised with a message for the user.
        /// </summary>
        event EventHandler<EventArgs<string>> NotificationSent;
    }
}
