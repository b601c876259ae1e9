using System;
using Common.EventArgs;

namespace Ui.Controllers.PM
{
    /// <summary>
    /// A byte transport to the controller: raises each received packet and sends packets.
    /// </summary>
    internal interface IUart
    {
        /// <summary>
        /// Raised with each received packet, without its length prefix.
        /// </summary>
        event EventHandler<EventArgs<byte[]>> OnMessage;

        /// <summary>
        /// Sends a prepared packet.
        /// </summary>
        /// <param name="sender">The packet's producer.</param>
        /// <param name="e">The packet.</param>
        void HandleSendRequest(object sender, EventArgs<byte[]> e);
    }
}
