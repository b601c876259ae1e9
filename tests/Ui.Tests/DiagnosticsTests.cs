using System.Collections.Generic;
using Common.EventArgs;
using GalaSoft.MvvmLight.Ioc;
using Shared.Models;
using Ui.Core;
using Ui.ViewModels;
using Xunit;

namespace Ui.Tests
{
    /// <summary>
    /// The main window's diagnostics: the outputs can be set by hand only while the machine is
    /// enabled, so the button that allows it follows the enable state the controller reports.
    /// (The axis and program panels' view models can't be tested here: AxisControlViewModel holds
    /// a WPF window field and ProgramControlViewModel resolves the preview's view model, which
    /// holds a WPF control; neither loads under Mono.)
    /// </summary>
    public class DiagnosticsTests
    {
        [Fact]
        public void ReportedMachineEnableRefreshesOutputControl()
        {
            if (!SimpleIoc.Default.IsRegistered<PmControls>())
                SimpleIoc.Default.Register<PmControls>();
            var diagnostics = new DiagnosticViewModel(new PmControls(), new AccessControlViewModel(null));
            var raised = new List<string>();
            diagnostics.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            diagnostics.ControlsUpdatedEventHandler(this, new EventArgs<HashSet<CompositeID>>(new HashSet<CompositeID> { PMID.BtnMachineEnableId }));

            Assert.Contains(nameof(DiagnosticViewModel.OutputControlIsEnabled), raised);
        }
    }
}
