/*
 * Builds a pendant profile from an ID and the supported module types.
 */
using Shared.Enumerations;

namespace Plugins.Pendant.Abstract {
    interface IProfileBuilder {
        PendantProfile Build(int id, ModuleType supportedModules);
    }
}
