using System.Linq;
using Shared.Enumerations;
using Shared.Models;
using Ui.Core;
using Xunit;

namespace Ui.Tests
{
    /// <summary>
    /// The actions the Ui offers its plug-ins (PluginManager answers RequestAvailableControls with
    /// PmControls.GetControlsAvailableData). A plug-in keeps those of the loaded module: the
    /// pendant takes an action that names no module or whose module holds the loaded one.
    /// (PluginManager, ClientVisualState, with the visual state sent on activation and the loaded
    /// module's licence check, and XmlConfig, which keeps the chosen plug-ins in ClientConfig.xml
    /// under PMConstants' names, reach WPF types and do not load under Mono.)
    /// </summary>
    public class PluginActionsTests
    {
        [Fact]
        public void TheLoadedModulesActionsAreTheCommonButtonsAndItsOwn()
        {
            var controls = new PmControls();
            controls.FillControlsAvailable();

            var ids = controls.GetControlsAvailableData(ControlActionFilter.AvailableToPlugins, PMControlType.Button, ModuleType.Plasma)
                .Select(a => a.ID).ToList();

            Assert.Contains(PMID.BtnMachineStartId, ids);
            Assert.Contains(PMID.PlasmaBtnMoveTorchUp, ids);
            Assert.DoesNotContain(PMID.OxyBtnSetPreheat, ids);
        }
    }
}
