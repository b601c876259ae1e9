/*
 * Callbacks a controller view model receives when the current profile, the available controls or
 * the subscribed control states change.
 */
using Shared.Models;

namespace Plugins.Pendant.Abstract {
    public interface IPendantControllerViewModel {
        void HandleCurrentProfileChanged(PendantProfile profile);
        void HandleAvailableControlsUpdated();
        void HandleSubscribedControlsUpdated(ControlStatePackage updatedControls);
    }
}
