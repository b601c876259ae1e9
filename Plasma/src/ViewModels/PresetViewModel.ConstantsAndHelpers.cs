namespace Plasma.ViewModels
{
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Windows.Input;

    using Common.EventArgs;
    using Common.Helpers.Methods;

    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Threading;

    using Plasma.Enumerations;
    using Plasma.Models;

    using Shared.Models;

    /// <summary>
    /// The members of the preset view model that the other pieces use and none declares.
    /// </summary>
    public partial class PresetViewModel : ViewModelBase
    {
        /// <summary>
        /// The most names the name history of the new-name box keeps.
        /// </summary>
        private const int HistoryMaxCount = 10;

        private const string PresetDialogTitleKey = "Title";
        private const string PresetFileFilter = "XML (*.xml)|*.xml";
        private const string OpenPresetDefaultFileName = "PlasmaPresetLib.xml";
        private const string ExportPresetDefaultFileName = "PlasmaPresetLib.xml";
        private const string NewPresetNameKey = "NewPresetName";
        private const string NewPresetNameSeparator = " ";
        private const string NewPresetDateFormat = "yyyy-MM-dd HH-mm-ss";
        private const string PresetListPropertyName = nameof(PresetNames);
        private const string PresetDirectoryNotFoundMessage = "The presets directory was not found: ";
        private const string PresetsImportedMessage = "Presets imported from {0}.";
        private const string ExportPresetsMessage = "Exporting the plasma presets.";
        private const string DeletePresetFailedMessage = "The preset could not be deleted from the library: ";

        /// <summary>
        /// The control of each cutting parameter; its flag tells whether the controller converts it between distance units.
        /// </summary>
        private static readonly Dictionary<CuttingParameterType, CompositeID> ParameterControls = new Dictionary<CuttingParameterType, CompositeID>
        {
            { CuttingParameterType.CuttingFeed, PMID.PlasmaCuttingFeed },
            { CuttingParameterType.ProbeStartHeight, PMID.PlasmaProbeStartHeight },
            { CuttingParameterType.ProbeStartPosition, PMID.PlasmaProbeStartHeight },
            { CuttingParameterType.ProbeFeed, PMID.PlasmaProbeFeed },
            { CuttingParameterType.PierceHeight, PMID.PlasmaPierceHeight },
            { CuttingParameterType.PierceDelay, PMID.PlasmaPierceDelay },
            { CuttingParameterType.CuttingHeight, PMID.PlasmaCuttingHeight },
            { CuttingParameterType.DurationArcTransfer, PMID.PlasmaDurationArcTransfer },
            { CuttingParameterType.RapidHeight, PMID.PlasmaRapidHeight },
            { CuttingParameterType.ProbeRadius, PMID.PlasmaProbeRadius },
            { CuttingParameterType.NozzleHeight, PMID.PlasmaNozzleHeight },
            { CuttingParameterType.VoltageDesired, PMID.PlasmaVoltageDesired },
            { CuttingParameterType.VoltageExcess, PMID.PlasmaVoltageExcess },
            { CuttingParameterType.VoltageDivider, PMID.PlasmaVoltageDivider },
            { CuttingParameterType.RegulationDelay, PMID.PlasmaRegulationDelay },
            { CuttingParameterType.SmartBurnHeight, PMID.PlasmaSmartBurnHeight },
            { CuttingParameterType.RegulationSpeed, PMID.PlasmaRegulationSpeed },
            { CuttingParameterType.RegulationSpeedMin, PMID.PlasmaRegulationSpeedMin },
            { CuttingParameterType.TubeDiameter, PMID.PipeDiameterId },
            { CuttingParameterType.ArcSlowdownRadius, PMID.PlasmaArcSlowdownRadius },
            { CuttingParameterType.ArcSlowdownPercent, PMID.PlasmaArcSlowdownPercent }
        };

        private bool ABKIIJLBIBNAIGAKIAHDGGJFIHFEFHBBNALH;
        private string _presetNameBeforeEdit;

        /// <summary>
        /// Gets the folder the preset file dialogs start in: that of the library file.
        /// </summary>
        private string PresetsDirectory
        {
            get { return Path.GetDirectoryName(_parameterProvider.PresetsFilePath); }
        }

        /// <summary>
        /// Moves the current item of the preset list to a preset; null clears it. The view is
        /// refreshed first, so a preset just added to the list is in it.
        /// </summary>
        /// <param name="preset">The preset, or null.</param>
        internal void SetCurrentPreset(Preset preset)
        {
            AllPresetsView.Refresh();
            AllPresetsView.MoveCurrentTo(preset);
        }

        private static string GetName(Preset preset)
        {
            return preset.Metadata.Name;
        }

        /// <summary>
        /// Tells whether a parameter is a distance, shown in the client's units and stored in the preset's.
        /// </summary>
        private static bool UsesDistanceUnits(CuttingParameterType type)
        {
            return ParameterControls[type].UnitConversionNecessary;
        }

        private void ChangeSelectedPreset(Preset preset, bool notify)
        {
            SetCurrentPreset(preset);
            if (notify)
            {
                PresetSelected.Raise(this, new EventArgs<Preset>(SelectedPreset));
            }
        }

        private void ChangeSelectedPreset(int position, bool notify)
        {
            AllPresetsView.Refresh();
            AllPresetsView.MoveCurrentToPosition(position);
            if (notify)
            {
                PresetSelected.Raise(this, new EventArgs<Preset>(SelectedPreset));
            }
        }

        private void ClearPresets()
        {
            _presets.Clear();
            AllPresetsView.Refresh();
        }

        /// <summary>
        /// Has the bindings read every value of the selected preset again.
        /// </summary>
        private void RefreshCuttingParameters()
        {
            RaisePropertyChanged(string.Empty);
        }

        /// <summary>
        /// Releases a plus/minus button once its step is applied, and has the commands asked again whether they can run.
        /// </summary>
        /// <param name="buttonState">The button's state property.</param>
        private void UpdateCommands(PropertyInfo buttonState)
        {
            buttonState.SetValue(this, false, null);
            UpdateCommands();
        }

        private void UpdateCommands()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(CommandManager.InvalidateRequerySuggested);
        }
    }
}
