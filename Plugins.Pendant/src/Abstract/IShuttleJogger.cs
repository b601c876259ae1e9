/*
 * Shuttle jogging contract: the jog modes a device supports, plus MPG axis-range mappings and
 * per-control step and continuous jog mappings.
 */
using System.Collections.Generic;
using Plugins.Pendant.Models;

namespace Plugins.Pendant.Abstract {
    interface IShuttleJogger {
        PendantJogMode SupportedJogModes { get; }
        List<AxisMinMaxFunction> MpgJogMappings { get; set; }
        Dictionary<PendantControl, ActionMappingPair> StepJogMappings { get; set; }
        Dictionary<PendantControl, ActionMappingPair> ContJogMappings { get; set; }
    }
}
