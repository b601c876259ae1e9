using System.IO;
using GalaSoft.MvvmLight.Ioc;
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

        [Fact]
        public void ALibraryThatDoesNotLoadIsSkippedNotTheWholeSearch()
        {
            if (!SimpleIoc.Default.IsRegistered<PmControls>()) SimpleIoc.Default.Register<PmControls>();
            var manager = new ModuleManager();
            Directory.CreateDirectory(manager.GetModulesDir());
            var broken = Path.Combine(manager.GetModulesDir(), "Plasma.dll");
            // A library still held open by its writer cannot be read.
            using (new FileStream(broken, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                Assert.Empty(manager.FindModules());
            }
            File.Delete(broken);
        }
    }
}
