using System;
using Common.EventArgs;
using Plugins.Pendant.Models;

namespace Plugins.Pendant.Abstract {
    public interface ICoreEventsSubscriber {
        /// <summary>
        /// Exposed as a delegate so the core can attach it to its CoreEventFired event.
        /// </summary>
        EventHandler<EventArgs<CoreEventContext>> CoreEventsHandler { get; }
    }
}
