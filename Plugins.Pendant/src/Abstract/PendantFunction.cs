using System;
using Plugins.Pendant.Models;
using Shared.Models;

namespace Plugins.Pendant.Abstract {
    /// <summary>
    /// Base of every mapping from a pendant control to a host action.
    /// </summary>
    [Serializable]
    public abstract class PendantFunction {
        public abstract PendantControl Control { get; set; }

        /// <summary>
        /// Turns the control's value into the action to send, or null when nothing is to be sent.
        /// </summary>
        public abstract ControlAction CreateAction(float arg);
    }
}
