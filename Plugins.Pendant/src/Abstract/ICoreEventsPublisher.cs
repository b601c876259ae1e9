using System;
using Common.EventArgs;
using Plugins.Pendant.Models;

namespace Plugins.Pendant.Abstract {
    public interface ICoreEventsPublisher {
        /// <summary>
        /// Raised for the events listed in CoreEventType.
        /// </summary>
        event EventHandler<EventArgs<CoreEventContext>> CoreEventFired;
    }
}
