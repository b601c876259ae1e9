using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using Oxyfuel.Enumerations;
using Oxyfuel.ViewModels;

namespace Oxyfuel.ViewModel.PresetLibraryWindow
{
    /// <summary>
    /// Joins the rows of the preset library's second parameter view to the selected preset: each
    /// row's text box shows one value, its first button steps it down and its last button up.
    /// </summary>
    public class PresetParamsSecondVm : ViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PresetParamsSecondVm"/> class.
        /// </summary>
        /// <param name="arcSlowdownRadius">The row of the arc slowdown radius.</param>
        /// <param name="arcSlowdownPercent">The row of the arc slowdown percentage.</param>
        /// <param name="preheatDelay">The row of the preheat delay.</param>
        /// <param name="preheatOffDelay">The row of the preheat-off delay.</param>
        /// <param name="burningDelay">The row of the burning delay.</param>
        /// <param name="cutOffDelay">The row of the cut-off delay.</param>
        public PresetParamsSecondVm(Grid arcSlowdownRadius, Grid arcSlowdownPercent, Grid preheatDelay, Grid preheatOffDelay, Grid burningDelay, Grid cutOffDelay)
        {
            this.PresetViewModel = SimpleIoc.Default.GetInstance<OxyfuelPresetViewModel>();

            JoinRow(arcSlowdownRadius, nameof(OxyfuelPresetViewModel.ArcSlowdownRadius), OxyfuelParameterType.ArcSlowdownRadius);
            JoinRow(arcSlowdownPercent, nameof(OxyfuelPresetViewModel.ArcSlowdownPercent), OxyfuelParameterType.ArcSlowdownPercent);
            JoinRow(preheatDelay, nameof(OxyfuelPresetViewModel.PreheatDelay), OxyfuelDelayType.Preheat);
            JoinRow(preheatOffDelay, nameof(OxyfuelPresetViewModel.PreheatOffDelay), OxyfuelDelayType.PreheatOff);
            JoinRow(burningDelay, nameof(OxyfuelPresetViewModel.BurningDelay), OxyfuelDelayType.Burning);
            JoinRow(cutOffDelay, nameof(OxyfuelPresetViewModel.CutOffDelay), OxyfuelDelayType.CutOff);
        }

        /// <summary>
        /// Gets the preset view model the rows edit.
        /// </summary>
        public OxyfuelPresetViewModel PresetViewModel { get; }

        private void JoinRow(Grid row, string property, Enum parameter)
        {
            var buttons = row.Children.OfType<Button>().ToList();
            var textBox = row.Children.OfType<TextBox>().First();

            textBox.SetBinding(TextBox.TextProperty, new Binding(property) { Source = this.PresetViewModel });
            buttons.First().Command = this.PresetViewModel.MinusCommand;
            buttons.First().CommandParameter = parameter;
            buttons.Last().Command = this.PresetViewModel.PlusCommand;
            buttons.Last().CommandParameter = parameter;
        }
    }
}
