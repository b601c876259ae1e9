using System;
using Common.EventArgs;

namespace Ui.Controllers.PM
{
    /// <summary>
    /// Turns the packets received from the controller into <see cref="PmAction"/> events.
    /// </summary>
    internal interface IUiHandler
    {
        /// <summary>
        /// Raised with each parsed packet.
        /// </summary>
        event EventHandler<EventArgs<PmAction>> StrValActionReceived;

        /// <summary>
        /// Raised with a message for the user.
        /// </summary>
        event EventHandler<EventArgs<string>> NotificationSent;
    }
}
