using Shared.Models;

namespace Plugins.Pendant.Models {
    /// <summary>
    /// The host controls that hold the work and the machine coordinate of one axis.
    /// </summary>
    public class AxisCoordPair {
        public CompositeID WorkCoordID { get; }
        public CompositeID MachineCoordID { get; }

        public AxisCoordPair(CompositeID workCoordId, CompositeID machineCoordId) {
            WorkCoordID = workCoordId;
            MachineCoordID = machineCoordId;
        }
    }
}
