using System;
using Common.EventArgs;
using Plugins.Pendant.Models;

namespace Plugins.Pendant.Abstract {
    public interface IControllerEventsSubscriber {
        /// <summary>
        /// Exposed as a delegate so a controller can attach it to its ControllerEventFired event.
        /// </summary>
        EventHandler<EventArgs<ControllerEventContext>> ControllerEventsHandler { get; }
    }
}
