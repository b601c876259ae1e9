/*
 * Adds a table from control combinations to action pairs on top of analog-axis holding.
 */
using System.Collections.Generic;
using Plugins.Pendant.Models;

namespace Plugins.Pendant.Abstract {
    interface IGamepadJogger : IAnalogAxisHolder {
        Dictionary<ControlCombination, ActionMappingPair> StickMapping { get; }
    }
}
