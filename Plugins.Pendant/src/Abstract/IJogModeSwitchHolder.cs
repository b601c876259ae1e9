/*
 * Exposes a table from pendant controls to jog-mode switch functions.
 */
using System.Collections.Generic;
using Plugins.Pendant.Models;

namespace Plugins.Pendant.Abstract {
    interface IJogModeSwitchHolder {
        Dictionary<PendantControl, JogModeSwitchFunction> JogModeMapping { get; }
    }
}
