using System.Collections.Generic;
using Common.EventArgs;
using Shared.Models;
using Ui.Core;
using Ui.ViewModels;
using Xunit;

namespace Ui.Tests
{
    /// <summary>
    /// The tube diameter box (TbTubeDiam): it follows the controller's pipe diameter and sends a
    /// typed one.
    /// </summary>
    public class TubeDiameterTests
    {
        [Fact]
        public void TheBoxFollowsTheControllerAndSendsATypedDiameter()
        {
            var controls = new PmControls();
            var tube = new mTubeDiamControlViewModel(controls);
            var raised = new List<string>();
            var sent = new List<ControlAction>();
            tube.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
            tube.ControlActionDone += (sender, e) => sent.Add(e.Data);

            controls.SetValue(PMID.PipeDiameterId, 40);
            tube.ControlsUpdatedEventHandler(controls, new EventArgs<HashSet<CompositeID>>(new HashSet<CompositeID> { PMID.PipeDiameterId }));
            tube.TubeDiam = 55;

            Assert.Contains(nameof(mTubeDiamControlViewModel.TubeDiam), raised);
            Assert.Equal(40, tube.TubeDiam);
            var action = Assert.Single(sent);
            Assert.Equal(PMID.PipeDiameterId, action.ControlID);
            Assert.Equal(55, action.ControlValue);
        }
    }
}
