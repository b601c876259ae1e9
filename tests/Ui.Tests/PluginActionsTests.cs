using System.Linq;
using Common.Collections;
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

        [Fact]
        public void OnlyTheHeldButtonsAreOfferedPressedAndReleased()
        {
            // The pendant sends the release of a press-and-release action too (PendantCore.ProcessButton),
            // which would run a spindle toggle, a ± step or a zero a second time.
            var controls = new PmControls();
            controls.FillControlsAvailable();

            var pressAndRelease = controls.GetControlsAvailableData(ControlActionFilter.AvailableToPlugins, PMControlType.Button)
                .Where(a => a.ActionType == ShortcutActionType.PressAndRelease).Select(a => a.ID).ToList();

            Assert.Contains(PMID.BtnJogXPlusId, pressAndRelease);
            Assert.Contains(PMID.BtnHoldRunForward, pressAndRelease);
            Assert.Contains(PMID.PlasmaBtnMoveTorchUp, pressAndRelease);
            Assert.Contains(PMID.OxyBtnRegUpManual, pressAndRelease);
            Assert.DoesNotContain(PMID.BtnSpToggleId, pressAndRelease);
            Assert.DoesNotContain(PMID.BtnSpPlusId, pressAndRelease);
            Assert.DoesNotContain(PMID.BtnZeroAllAxes, pressAndRelease);
            Assert.DoesNotContain(PMID.BtnHomeXId, pressAndRelease);
        }
    }
}
