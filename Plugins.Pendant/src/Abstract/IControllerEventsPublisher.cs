using System;
using Common.EventArgs;
using Plugins.Pendant.Models;

namespace Plugins.Pendant.Abstract {
    public interface IControllerEventsPublisher {
        /// <summary>
        /// Raised by a device backend for the events listed in ControllerEventType.
        /// </summary>
        event EventHandler<EventArgs<ControllerEventContext>> ControllerEventFired;
    }
}
