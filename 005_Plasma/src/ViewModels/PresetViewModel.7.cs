using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using Common;
using Common.EventArgs;
using Common.Helpers;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using Plasma;
using Plasma.Enumerations;
using Plasma.Models;
using EvlaRix.Model;
using Shared.Core.Logger;
using Ui;
using Ui.Core;
using Ui.Models;
using Ui.ViewModels;
using Ui.XmlConfiguration.Client;
using Preset = Plasma.Models.Preset;
using System.Windows.Data;

namespace Plasma.ViewModels
{
    public partial class PresetViewModel : ViewModelBase
    {
        #region Constructors
        public PresetViewModel()
        {
            KHKKAAAOPPKHDCFBPBLCBNDMNHEGOGFPKICG = SimpleIoc.Default.GetInstance<ClientVisualState>();
            AIGHKMOAFHEOMBANODPNCJDFBACBCNKHOCEN = SimpleIoc.Default.GetInstance<MoveParamsViewModel>();
            NHBKICCDOJNONKICOLFEKOFOPJFLDEOPGIOL = SimpleIoc.Default.GetInstance<RegulationParamsViewModel>();
            LAMKKGGGHNHBJEOKFDCMIAFOHHDMHNIIGMMP = new();
            BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN = SimpleIoc.Default.GetInstance<PmControls>();
            KHBDBMPECNFMELFBMPIAIHFGGKLBEMFGCMCH = SimpleIoc.Default.GetInstance<AccessControlViewModel>();
            EDLHADMALKMOFPPGMIHPCIPGAMAHEAJKCEMP = SimpleIoc.Default.GetInstance<ConfigurationDataViewModel>();
            OIBCLMIGOCAJFLGECPBHBBCKOBPMEIGMIPIE = new ObservableCollection<string>();
            // Handler instances are kept in fields so the same delegate can be used to attach and
            // later detach the preset and parameter change notifications.
            MLAFACPAJKCNDGCAOODGDHHHPKMDKLMFFGIP = new EventHandler(OnPresetsChanged);
            OEBDECJKLMPOFMLFFIFBLIINHMHKBJEPFHAC = new EventHandler<Common.EventArgs.EventArgs<List<CuttingParameterType>>>(OnCuttingParametersChanged);
            // The list is created empty. It gets its presets after construction, so the view
            // starts with no items.
            AEOBKNIMNJKJAMFKMADEHKOFLDALFNDMLPOP = new List<Preset>();

            // Sorting is done on the collection view, so the backing list keeps its own order.
            // Code that needs presets sorted by name must read them through AllPresetsView.
            CollectionViewSource collectionViewSource = new CollectionViewSource();
            collectionViewSource.Source = AEOBKNIMNJKJAMFKMADEHKOFLDALFNDMLPOP;
            CENBNGLFPJIEIHFLGHDPHINPABNHMHBFGDKG = collectionViewSource.View;
            // Presets are sorted by PresetName in ascending order.
            AllPresetsView.SortDescriptions.Add(new SortDescription(nameof(Preset.PresetName), ListSortDirection.Ascending));

            // Subscribed after the sort description is added, so the handler sees the sorted view.
            AllPresetsView.CurrentChanged += AllPresetsView_CurrentChanged;

            // Maps each cutting parameter to four properties, all looked up by name on this view
            // model's own type: the edited value, the preset field, the units and the display
            // format. RegulationSpeedMin reuses the RegulationSpeed units and format rather than
            // having its own pair. A parameter missing from this map has no settings to look up.
            GFLNDECLAIOCBGIKGHLGGEIOKFJCALMDMCJC = new Dictionary<CuttingParameterType, Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>>
            {
                { CuttingParameterType.CuttingFeed, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(CuttingFeed)), GetType().GetProperty(nameof(Preset.CuttingFeed)), GetType().GetProperty(nameof(ConfigurationDataViewModel.CuttingFeedUnits)), GetType().GetProperty(nameof(ConfigurationDataViewModel.CuttingFeedFormat))) },
                { CuttingParameterType.ProbeStartHeight, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(ProbeStartHeight)), GetType().GetProperty(nameof(Preset.ProbeStartHeight)), GetType().GetProperty(nameof(ConfigurationDataViewModel.ProbeStartHeightUnits)), GetType().GetProperty(nameof(ConfigurationDataViewModel.ProbeStartHeightFormat))) },
                { CuttingParameterType.ProbeFeed, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(ProbeFeed)), GetType().GetProperty(nameof(Preset.ProbeFeed)), GetType().GetProperty(nameof(ConfigurationDataViewModel.ProbeFeedUnits)), GetType().GetProperty(nameof(ConfigurationDataViewModel.ProbeFeedFormat))) },
                { CuttingParameterType.PierceHeight, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(PierceHeight)), GetType().GetProperty(nameof(Preset.PierceHeight)), GetType().GetProperty(nameof(ConfigurationDataViewModel.PierceHeightUnits)), GetType().GetProperty(nameof(ConfigurationDataViewModel.PierceHeightFormat))) },
                { CuttingParameterType.PierceDelay, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(PierceDelay)), GetType().GetProperty(nameof(Preset.PierceDelay)), GetType().GetProperty(nameof(ConfigurationDataViewModel.PierceDelayUnits)), GetType().GetProperty(nameof(ConfigurationDataViewModel.PierceDelayFormat))) },
                { CuttingParameterType.CuttingHeight, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(CuttingHeight)), GetType().GetProperty(nameof(Preset.CuttingHeight)), GetType().GetProperty(nameof(ConfigurationDataViewModel.CuttingHeightUnits)), GetType().GetProperty(nameof(ConfigurationDataViewModel.CuttingHeightFormat))) },
                { CuttingParameterType.DurationArcTransfer, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(DurationArcTransfer)), GetType().GetProperty(nameof(Preset.DurationArcTransfer)), GetType().GetProperty(nameof(ConfigurationDataViewModel.DurationArcTransferUnits)), GetType().GetProperty(nameof(ConfigurationDataViewModel.DurationArcTransferFormat))) },
                { CuttingParameterType.RapidHeight, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(RapidHeight)), GetType().GetProperty(nameof(Preset.RapidHeight)), GetType().GetProperty(nameof(ConfigurationDataViewModel.RapidHeightUnits)), GetType().GetProperty(nameof(ConfigurationDataViewModel.RapidHeightFormat))) },
                { CuttingParameterType.ProbeRadius, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(ProbeRadius)), GetType().GetProperty(nameof(Preset.ProbeRadius)), GetType().GetProperty(nameof(ConfigurationDataViewModel.ProbeRadiusUnits)), GetType().GetProperty(nameof(ConfigurationDataViewModel.ProbeRadiusFormat))) },
                { CuttingParameterType.NozzleHeight, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(NozzleHeight)), GetType().GetProperty(nameof(Preset.NozzleHeight)), GetType().GetProperty(nameof(ConfigurationDataViewModel.NozzleHeightUnits)), GetType().GetProperty(nameof(ConfigurationDataViewModel.NozzleHeightFormat))) },
                { CuttingParameterType.VoltageDesired, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(VoltageDesired)), GetType().GetProperty(nameof(Preset.VoltageDesired)), GetType().GetProperty(nameof(ConfigurationDataViewModel.VoltageDesiredUnits)), GetType().GetProperty(nameof(ConfigurationDataViewModel.VoltageDesiredFormat))) },
                { CuttingParameterType.VoltageExcess, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(VoltageExcess)), GetType().GetProperty(nameof(Preset.VoltageExcess)), GetType().GetProperty(nameof(ConfigurationDataViewModel.VoltageExcessUnits)), GetType().GetProperty(nameof(ConfigurationDataViewModel.VoltageExcessFormat))) },
                { CuttingParameterType.VoltageDivider, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(VoltageDivider)), GetType().GetProperty(nameof(Preset.VoltageDivider)), GetType().GetProperty(nameof(ConfigurationDataViewModel.VoltageDividerUnits)), GetType().GetProperty(nameof(ConfigurationDataViewModel.VoltageDividerFormat))) },
                { CuttingParameterType.RegulationDelay, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(RegulationDelay)), GetType().GetProperty(nameof(Preset.RegulationDelay)), GetType().GetProperty(nameof(ConfigurationDataViewModel.RegulationDelayUnits)), GetType().GetProperty(nameof(ConfigurationDataViewModel.RegulationDelayFormat))) },
                { CuttingParameterType.RegulationSpeed, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(RegulationSpeed)), GetType().GetProperty(nameof(Preset.RegulationSpeed)), GetType().GetProperty(nameof(ConfigurationDataViewModel.RegulationSpeedUnits)), GetType().GetProperty(nameof(ConfigurationDataViewModel.RegulationSpeedFormat))) },
                { CuttingParameterType.TubeDiameter, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(TubeDiameter)), GetType().GetProperty(nameof(Preset.TubeDiameter)), GetType().GetProperty(nameof(ConfigurationDataViewModel.TubeDiameterUnits)), GetType().GetProperty(nameof(ConfigurationDataViewModel.TubeDiameterFormat))) },
                { CuttingParameterType.SmartBurnHeight, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(SmartBurnHeight)), GetType().GetProperty(nameof(Preset.SmartBurnHeight)), GetType().GetProperty(nameof(ConfigurationDataViewModel.SmartBurnHeightUnits)), GetType().GetProperty(nameof(ConfigurationDataViewModel.SmartBurnHeightFormat))) },
                { CuttingParameterType.RegulationSpeedMin, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(RegulationSpeedMin)), GetType().GetProperty(nameof(Preset.RegulationSpeedMin)), GetType().GetProperty(nameof(ConfigurationDataViewModel.RegulationSpeedUnits)), GetType().GetProperty(nameof(ConfigurationDataViewModel.RegulationSpeedFormat))) },
                { CuttingParameterType.ArcSlowdownRadius, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(ArcSlowdownRadius)), GetType().GetProperty(nameof(Preset.ArcSlowdownRadius)), GetType().GetProperty(nameof(ConfigurationDataViewModel.ArcSlowdownRadiusUnits)), GetType().GetProperty(nameof(ConfigurationDataViewModel.ArcSlowdownRadiusFormat))) },
                { CuttingParameterType.ArcSlowdownPercent, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(ArcSlowdownPercent)), GetType().GetProperty(nameof(Preset.ArcSlowdownPercent)), GetType().GetProperty(nameof(ConfigurationDataViewModel.ArcSlowdownPercentUnits)), GetType().GetProperty(nameof(ConfigurationDataViewModel.ArcSlowdownPercentFormat))) }
            };
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Confirms the selected preset and closes the window. With no selection, it only logs the
        /// missing preset and raises the event.
        /// </summary>
        private void ClosingPresetWindow(Window window)
        {
            if (SelectedPreset != null)
            {
                // Either the Plasma or the PlasmaPro licence is enough. Without one, nothing is
                // applied, saved or remembered.
                if (BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.HasLicense(LicenseCode.Plasma) ||
                    BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.HasLicense(LicenseCode.PlasmaPro))
                {
                    // The cutting parameters are applied first, then the presets are saved, then
                    // the preset name is recorded. The saved state therefore includes the values
                    // applied here.
                    ApplyCuttingParameters();
                    SavePresets();

                    // The last preset name is stored in two separate configurations, the license
                    // controls one and the configuration data one. Both are keyed by the current
                    // client visual state, and a configuration with no entry for that state is
                    // skipped without notice.
                    if (BIFNGOMIHEDHMEDDDLMAPEHLEJFFGFANIEHN.Configuration.Entities.TryGetValue(KHKKAAAOPPKHDCFBPBLCBNDMNHEGOGFPKICG, out var entity))
                    {
                        entity.LastSelectedPresetName = SelectedPreset.PresetName;
                    }

                    if (EDLHADMALKMOFPPGMIHPCIPGAMAHEAJKCEMP.Configuration.Entities.TryGetValue(KHKKAAAOPPKHDCFBPBLCBNDMNHEGOGFPKICG, out entity))
                    {
                        entity.LastSelectedPresetName = SelectedPreset.PresetName;
                    }

                    Logger.Log($"Closing PresetDataWindow with PresetName={SelectedPreset.PresetName}",
                        Level.Important,
                        "");
                }
                else
                {
                    SimpleIoc.Default.GetInstance<MainWindowViewModel>().ShowMessage(Properties.Resources.ResourceManager.GetString("PresetLicenseMissing"));

                    Logger.Log(string.Format("Preset {0} was not applied: {1}", SelectedPreset.PresetName, Properties.Resources.ResourceManager.GetString("PresetLicenseMissing")),
                        Level.Warning,
                        "");
                }

                // The window closes whether or not the preset was applied. It stays open only when
                // no preset is selected.
                if (window != null)
                {
                    window.Close();
                }
            }
            else
            {
                Logger.Log("SelectedPreset is null",
                    Level.VerboseTrace,
                    "");
            }

            // This event is raised on every call, including when no preset is selected (the
            // argument is then null) and when the licence check failed, so listeners must handle a
            // null preset and a preset that was not applied.
            LKAJMCMDMICPHJGLFMJFKBBFADEPBIJFOICI.Raise(this, new Common.EventArgs.EventArgs<Preset>(SelectedPreset));
        }

        private void PresetWindow_Loaded(RoutedEventArgs routedEventArgs)
        {
            PresetWindowOpened = true;
            // The event source is cast to Window, so this handler must only be wired to a Window's
            // Loaded event; any other source throws here. The focus target comes from the
            // DefaultFocusedElement attached property and may be absent.
            CIEDNGCNJJMIOFHFCPEONLMHBMFPAPBPKECE = ((Window)routedEventArgs.Source).GetValue(AttachedProperties.DefaultFocusedElementProperty) as FrameworkElement;

            // A window with no default focused element is allowed; the case is only traced, not
            // treated as an error.
            if (CIEDNGCNJJMIOFHFCPEONLMHBMFPAPBPKECE == null)
            {
                Logger.Log("_focusElement is null",
                    Level.VerboseTrace,
                    "");
            }
            else
            {
                CIEDNGCNJJMIOFHFCPEONLMHBMFPAPBPKECE.Focus();
            }

            // Set on load so the view reflects a preset selected before the window opened.
            PresetIsSelected = SelectedPreset != null;
            // Refreshed after focus and selection state are set, so the parameters match the
            // current preset when the window appears.
            RefreshCuttingParameters();
        }

        private void PresetWindow_Closed()
        {
            // Cleared so other code can tell that the preset window is no longer showing.
            PresetWindowOpened = false;
        }

        /// <summary>
        /// Accepts a plain object, as passed by a command parameter. A null argument does nothing,
        /// and a non-null one must be a Window or the cast throws.
        /// </summary>
        private static void CloseWindow(object window)
        {
            if (window != null)
            {
                ((Window)window).Close();
            }
        }
        #endregion
    }
}
