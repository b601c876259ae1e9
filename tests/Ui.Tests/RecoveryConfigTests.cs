using Common.EventArgs;
using GalaSoft.MvvmLight.Ioc;
using Shared.Models;
using Ui.Core;
using Ui.ViewModels;
using Xunit;

namespace Ui.Tests
{
    /// <summary>
    /// The recovery window's list, as ShowRecoveryWindow fills it when the window opens: each
    /// backup configuration the controller reports is one entry, and the chosen one goes back to
    /// the controller as it was reported. (The keyboard shortcuts are not tested here: the
    /// KeyboardManager and PMConstants, which hold the default gestures, have WPF-typed fields and
    /// do not load under Mono.)
    /// </summary>
    public class RecoveryConfigTests
    {
        private const string Oxyfuel = "bk_Oxyfuel_2024_fri_05_17_1030_12345678.zip";
        private const string Plasma = "bk_Plasma_2024_sat_05_18_0915_main.dll.zip";

        [Fact]
        public void ReportedBackupsAreListedAndTheChosenOneIsSentBack()
        {
            var controls = new PmControls();
            controls.SetStringValue(PMID.StrListBackupConfig, Oxyfuel + "|" + Plasma);
            if (SimpleIoc.Default.IsRegistered<PmControls>()) SimpleIoc.Default.Unregister<PmControls>();
            SimpleIoc.Default.Register(() => controls);
            // The settings view model imports the chosen file; it is a WPF class, and this test
            // stops before the import.
            if (!SimpleIoc.Default.IsRegistered<SettingsViewModel>()) SimpleIoc.Default.Register<SettingsViewModel>(() => null);
            var viewModel = new RecoveryConfigViewModel(null);
            ControlAction sent = null;
            viewModel.ControlActionDone += (sender, e) => sent = e.Data;

            viewModel.SeparateServerString();
            viewModel.SelectedIndex = 1;
            viewModel.ShowSelectedIndex.Execute(null);

            Assert.Equal(2, viewModel.RecoveryData.Count);
            Assert.Equal("Oxyfuel", viewModel.RecoveryData[0].FileName);
            Assert.Equal("12345678", viewModel.RecoveryData[0].ControlNumber);
            Assert.Equal(1, viewModel.RecoveryData[0].CountFile);
            Assert.Equal("Plasma", viewModel.RecoveryData[1].FileName);
            Assert.Equal("-", viewModel.RecoveryData[1].ControlNumber);
            Assert.Equal(2, viewModel.RecoveryData[1].CountFile);
            Assert.Equal(PMID.StrSelectedBackupConfig, sent.ControlID);
            Assert.Equal(Plasma, sent.ControlStrValue);
        }
    }
}
