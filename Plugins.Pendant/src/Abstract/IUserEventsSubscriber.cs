/*
 * Exposes a handler for user events that carry a user event context.
 */
using System;
using Common.EventArgs;
using Plugins.Pendant.Models;

namespace Plugins.Pendant.Abstract {
    public interface IUserEventsSubscriber {
        EventHandler<EventArgs<UserEventContext>> UserEventsHandler { get; }
    }
}
