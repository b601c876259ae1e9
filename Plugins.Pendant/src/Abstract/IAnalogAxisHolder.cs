using System.Collections.Generic;
using Plugins.Pendant.Models;

namespace Plugins.Pendant.Abstract {
    interface IAnalogAxisHolder {
        /// <summary>
        /// Analog axis mappings and the dead zones of the two thumb sticks.
        /// </summary>
        List<AnalogAxisPendantFunction> AnalogAxisMappings { get; }
        short LeftThumbDeadZone { get; }
        short RightThumbDeadZone { get; }
    }
}
