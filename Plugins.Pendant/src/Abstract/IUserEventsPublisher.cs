/*
 * Publishes user actions as events that carry a user event context.
 */
using System;
using Common.EventArgs;
using Plugins.Pendant.Models;

namespace Plugins.Pendant.Abstract {
    public interface IUserEventsPublisher {
        event EventHandler<EventArgs<UserEventContext>> UserEventFired;
    }
}
