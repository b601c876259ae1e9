using System.Collections.Generic;
using Common.EventArgs;
using Shared.Models;
using Ui.Core;
using Ui.Enumerations;
using Ui.ViewModels;
using Xunit;

namespace Ui.Tests
{
    /// <summary>
    /// The probing panel: Start runs the routine of the chosen tab, Stop stops the machine, and
    /// a changed parameter is sent to the controller.
    /// </summary>
    public class ProbingTests
    {
        public static IEnumerable<object[]> Routines => new[]
        {
            new object[] { VisibilityProbingControl.RoundHole, PMID.BtnRoundHoleProbingRun },
            new object[] { VisibilityProbingControl.SquareHole, PMID.BtnRectangleHoleProbingRun },
            new object[] { VisibilityProbingControl.RoundWorkpiece, PMID.BtnRoundWorkpieceProbingRun },
            new object[] { VisibilityProbingControl.SquareWorkpiece, PMID.BtnRectangleWorkpieceProbingRun }
        };

        [Theory]
        [MemberData(nameof(Routines))]
        public void StartPressesTheRunButtonOfTheChosenRoutine(VisibilityProbingControl routine, CompositeID button)
        {
            var probing = new ProbingViewModel(new PmControls());
            var sent = new List<ControlAction>();
            probing.ControlActionDone += (sender, e) => sent.Add(e.Data);

            probing.VisibilityProbingControlProperty = routine;
            probing.StartMacroCommand.Execute(null);
            probing.StopMacroCommand.Execute(null);

            Assert.Equal(new[] { button, PMID.BtnMachineStopId },
                new[] { sent[0].ControlID, sent[1].ControlID });
            Assert.Equal(1, sent[0].ControlValue);
        }

        [Fact]
        public void AChangedParameterIsSent()
        {
            var probing = new ProbingViewModel(new PmControls());
            var sent = new List<ControlAction>();
            probing.ControlActionDone += (sender, e) => sent.Add(e.Data);

            probing.OrientalDiamRoundStockProperty = 80;

            var action = Assert.Single(sent);
            Assert.Equal(PMID.OrientalDiamRoundStock, action.ControlID);
            Assert.Equal(80, action.ControlValue);
        }
    }
}
