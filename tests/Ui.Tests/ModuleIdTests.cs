using Shared.Enumerations;
using Ui.Core;
using Xunit;

namespace Ui.Tests
{
    /// <summary>
    /// The module manager accepts a module by the GUID its IModule.GetId returns.
    /// </summary>
    public class ModuleIdTests
    {
        [Fact]
        public void ModuleIdsNameTheirModules()
        {
            Assert.True(ModuleManager.TryGetModuleType(ModuleManager.OxyfuelModuleId, out var oxyfuel));
            Assert.True(ModuleManager.TryGetModuleType(ModuleManager.PlasmaModuleId.ToUpperInvariant(), out var plasma));

            Assert.Equal((ModuleType.Oxyfuel, ModuleType.Plasma), (oxyfuel, plasma));
            Assert.False(ModuleManager.TryGetModuleType("Oxy", out _));
        }
    }
}
