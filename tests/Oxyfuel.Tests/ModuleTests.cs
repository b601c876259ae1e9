using System;
using System.Collections.Generic;
using System.Reflection;
using Shared.Models;
using Common.Collections;
using Shared.Enumerations;
using Ui.Core;
using Xunit;

namespace Oxyfuel.Tests
{
    /// <summary>
    /// What the host reads from the module before it loads it: its id and type, and its axes.
    /// </summary>
    public class ModuleTests
    {
        [Fact]
        public void ModuleIsKnownToTheHostAsOxyfuel()
        {
            var module = new Main();

            Assert.True(Guid.TryParse(module.GetId(), out Guid id) && id != Guid.Empty);
            Assert.Equal(ModuleManager.OxyfuelModuleId, module.GetId());
            Assert.Equal(ModuleType.Oxyfuel, module.GetModuleType());
        }

        [Fact]
        public void EveryCallerGetsItsOwnAxes()
        {
            var module = new Main();
            var axes = module.GetSupportedAxes();
            axes[0] = Axis.C;

            Assert.DoesNotContain(Axis.Unknown, module.GetSupportedAxes());
            Assert.Equal(Axis.X, module.GetSupportedAxes()[0]);
        }

        [Fact]
        public void TheToolTableAndTheProbingResultsAreSubscribed()
        {
            var module = new Main();
            HashSet<CompositeID> announced = null;
            module.PmControlsReady += (sender, e) => announced = e.Data;
            typeof(Main).GetMethod("InitSharedControls", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(module, null);

            Assert.Contains(PMID.ToolTableConfigId, announced);
            Assert.Contains(PMID.CenterXRoundHole, announced);
        }
    }
}
