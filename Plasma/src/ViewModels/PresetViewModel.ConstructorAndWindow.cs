/*
 * Manages the preset window's view model. The constructor gets the shared services from the
 * MvvmLight container and builds a view over the preset list, sorted by name. It also maps each
 * cutting parameter to the four properties used to edit it. When the window loads, it focuses a
 * default element and refreshes the parameters. When a preset is chosen and a plasma license is
 * active, the close path applies and saves that preset, records its name as the last used process,
 * closes the window and raises PresetSelected. PresetSelected is raised on every path through the
 * close method, including when no preset is chosen.
 */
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
using static Shared.Core.Logger;
using Shared.Core;
using Ui;
using Ui.Core;
using Ui.Models;
using Ui.ViewModels;
using Ui.XmlConfiguration.Client;
using Shared.Enumerations;
using Preset = Plasma.Models.Preset;
using System.Windows.Data;

namespace Plasma.ViewModels
{
    public partial class PresetViewModel : ViewModelBase
    {
        #region Constructors
        /// <summary>
        /// Builds all shared state in a set order. Services come first, then the preset list and
        /// its sorted view, then the parameter map, which looks up properties by reflection on the
        /// runtime type.
        /// </summary>
        public PresetViewModel()
        {
            // Each of these services must already be registered in SimpleIoc.Default before this
            // view model is created. The same shared instances are then used by every view model
            // that resolves them.
            _clientVisualState = SimpleIoc.Default.GetInstance<ClientVisualState>();
            _moveParamsViewModel = SimpleIoc.Default.GetInstance<MoveParamsViewModel>();
            _regulationParamsViewModel = SimpleIoc.Default.GetInstance<RegulationParamsViewModel>();
            // The parameter provider is the only dependency created here rather than taken from
            // the container, so this view model gets its own instance.
            _parameterProvider = new();
            _pmControls = SimpleIoc.Default.GetInstance<PmControls>();
            _accessControlViewModel = SimpleIoc.Default.GetInstance<AccessControlViewModel>();
            _configurationDataViewModel = SimpleIoc.Default.GetInstance<ConfigurationDataViewModel>();
            _presetNames = new ObservableCollection<string>();
            // The handlers are stored in fields, so the same delegate instances can be used for
            // both subscribing and unsubscribing. A newly created delegate would not match one
            // that is already attached to an event.
            _licenseInfoChangedEventHandler = new EventHandler(OnLicenseChanged);
            _replaceParametersHandler = new EventHandler<Common.EventArgs.EventArgs<List<CuttingParameterType>>>(Preset_CuttingParameterChanged);
            // _presets is a plain List, which does not report additions or removals. After
            // changing it, the view built over it below must be refreshed before the change
            // appears or the sort is applied again.
            _presets = new List<Preset>();

            // A CollectionViewSource is used only to obtain a default collection view over
            // _presets. That view supplies the sorting and the current-item tracking used below.
            CollectionViewSource collectionViewSource = new CollectionViewSource();
            collectionViewSource.Source = _presets;
            _presetsView = collectionViewSource.View;
            // Presets are sorted by name in ascending order.
            AllPresetsView.SortDescriptions.Add(new SortDescription("Metadata.Name", ListSortDirection.Ascending));

            // OnCurrentPresetChanged runs whenever the current item of the sorted view moves. This
            // is how moving to a different preset in the list reaches the view model.
            AllPresetsView.CurrentChanged += OnCurrentPresetChanged;

            // Maps each cutting parameter to four properties, all looked up by name on this view
            // model's own type: the edited value, its step, and the states of its minus and plus
            // buttons (StepParameter). A parameter missing from this map has no settings to look up.
            _parameterProperties = new Dictionary<CuttingParameterType, Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>>
            {
                { CuttingParameterType.CuttingFeed, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(CuttingFeed)), GetType().GetProperty(nameof(CuttingFeedIncValue)), GetType().GetProperty(nameof(BtnCutFeedMinusState)), GetType().GetProperty(nameof(BtnCutFeedPlusState))) },
                { CuttingParameterType.ProbeStartHeight, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(ProbeStartHeight)), GetType().GetProperty(nameof(ProbeStartHeightIncValue)), GetType().GetProperty(nameof(BtnProbeStartHeightMinusState)), GetType().GetProperty(nameof(BtnProbeStartHeightPlusState))) },
                { CuttingParameterType.ProbeFeed, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(ProbeFeed)), GetType().GetProperty(nameof(ProbeFeedIncValue)), GetType().GetProperty(nameof(BtnProbeFeedMinusState)), GetType().GetProperty(nameof(BtnProbeFeedPlusState))) },
                { CuttingParameterType.PierceHeight, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(PierceHeight)), GetType().GetProperty(nameof(PierceHeightIncValue)), GetType().GetProperty(nameof(BtnPierceHeightMinusState)), GetType().GetProperty(nameof(BtnPierceHeightPlusState))) },
                { CuttingParameterType.PierceDelay, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(PierceDelay)), GetType().GetProperty(nameof(PierceDelayIncValue)), GetType().GetProperty(nameof(BtnPierceDelayMinusState)), GetType().GetProperty(nameof(BtnPierceDelayPlusState))) },
                { CuttingParameterType.CuttingHeight, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(CuttingHeight)), GetType().GetProperty(nameof(CuttingHeightIncValue)), GetType().GetProperty(nameof(BtnCuttingHeightMinusState)), GetType().GetProperty(nameof(BtnCuttingHeightPlusState))) },
                { CuttingParameterType.DurationArcTransfer, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(DurationArcTransfer)), GetType().GetProperty(nameof(DurationArcTransferIncValue)), GetType().GetProperty(nameof(BtnDurationArcTransferMinusState)), GetType().GetProperty(nameof(BtnDurationArcTransferPlusState))) },
                { CuttingParameterType.RapidHeight, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(RapidHeight)), GetType().GetProperty(nameof(RapidHeightIncValue)), GetType().GetProperty(nameof(BtnRapidHeightMinusState)), GetType().GetProperty(nameof(BtnRapidHeightPlusState))) },
                { CuttingParameterType.ProbeRadius, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(ProbeRadius)), GetType().GetProperty(nameof(ProbeRadiusIncValue)), GetType().GetProperty(nameof(BtnProbeRadiusMinusState)), GetType().GetProperty(nameof(BtnProbeRadiusPlusState))) },
                { CuttingParameterType.NozzleHeight, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(NozzleHeight)), GetType().GetProperty(nameof(NozzleHeightIncValue)), GetType().GetProperty(nameof(BtnNozzleHeightMinusState)), GetType().GetProperty(nameof(BtnNozzleHeightPlusState))) },
                { CuttingParameterType.VoltageDesired, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(VoltageDesired)), GetType().GetProperty(nameof(VoltageDesiredIncValue)), GetType().GetProperty(nameof(BtnVoltageDesiredMinusState)), GetType().GetProperty(nameof(BtnVoltageDesiredPlusState))) },
                { CuttingParameterType.VoltageExcess, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(VoltageExcess)), GetType().GetProperty(nameof(VoltageExcessIncValue)), GetType().GetProperty(nameof(BtnVoltageExcessMinusState)), GetType().GetProperty(nameof(BtnVoltageExcessPlusState))) },
                { CuttingParameterType.VoltageDivider, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(VoltageDivider)), GetType().GetProperty(nameof(VoltageDividerIncValue)), GetType().GetProperty(nameof(BtnVoltageDividerMinusState)), GetType().GetProperty(nameof(BtnVoltageDividerPlusState))) },
                { CuttingParameterType.RegulationDelay, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(RegulationDelay)), GetType().GetProperty(nameof(RegulationDelayIncValue)), GetType().GetProperty(nameof(BtnRegulationDelayMinusState)), GetType().GetProperty(nameof(BtnRegulationDelayPlusState))) },
                { CuttingParameterType.RegulationSpeed, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(RegulationSpeed)), GetType().GetProperty(nameof(RegulationSpeedIncValue)), GetType().GetProperty(nameof(BtnRegulationSpeedMinusState)), GetType().GetProperty(nameof(BtnRegulationSpeedPlusState))) },
                { CuttingParameterType.TubeDiameter, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(TubeDiameter)), GetType().GetProperty(nameof(TubeDiameterIncValue)), GetType().GetProperty(nameof(BtnTubeDiameterMinusState)), GetType().GetProperty(nameof(BtnTubeDiameterPlusState))) },
                { CuttingParameterType.SmartBurnHeight, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(SmartBurnHeight)), GetType().GetProperty(nameof(SmartBurnHeightIncValue)), GetType().GetProperty(nameof(BtnSmartBurnHeightMinusState)), GetType().GetProperty(nameof(BtnSmartBurnHeightPlusState))) },
                { CuttingParameterType.RegulationSpeedMin, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(RegulationSpeedMin)), GetType().GetProperty(nameof(RegulationSpeedMinIncValue)), GetType().GetProperty(nameof(BtnRegulationSpeedMinMinusState)), GetType().GetProperty(nameof(BtnRegulationSpeedMinPlusState))) },
                { CuttingParameterType.ArcSlowdownRadius, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(ArcSlowdownRadius)), GetType().GetProperty(nameof(ArcSlowdownRadiusIncValue)), GetType().GetProperty(nameof(BtnArcSlowdownRadiusMinusState)), GetType().GetProperty(nameof(BtnArcSlowdownRadiusPlusState))) },
                { CuttingParameterType.ArcSlowdownPercent, new Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo>(GetType().GetProperty(nameof(ArcSlowdownPercent)), GetType().GetProperty(nameof(ArcSlowdownPercentIncValue)), GetType().GetProperty(nameof(BtnArcSlowdownPercentMinusState)), GetType().GetProperty(nameof(BtnArcSlowdownPercentPlusState))) }
            };
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Handles closing the preset window. The window is closed only when a preset is selected.
        /// The preset is saved only when the Plasma or PlasmaPro license is also active.
        /// PresetSelected is raised afterwards in every case.
        /// </summary>
        private void ClosingPresetWindow(Window window)
        {
            // With no preset selected, nothing is applied, saved or recorded. The window is left
            // open, and only a trace message is written before PresetSelected is raised with a
            // null preset.
            if (SelectedPreset != null)
            {
                // Either license is enough; if neither is active, the preset is not applied.
                if (_pmControls.FeatureIsActive(LicenseCode.Plasma) ||
                    _pmControls.FeatureIsActive(LicenseCode.PlasmaPro))
                {
                    // Parameters are applied before saving, so the save sees whatever
                    // ApplyPresetParameters has written into the preset.
                    ApplyPresetParameters();
                    SavePreset();

                    // The last preset name is stored in two separate configurations, the client
                    // settings in use and the settings window's copy of them. Both are keyed by the
                    // module type, and a configuration with no entry for it is skipped without
                    // notice.
                    if (_pmControls.ClientSettings.Modules.Entities.TryGetValue(ModuleType.Plasma, out var entity))
                    {
                        entity.LastUsedProcess = SelectedPreset.Metadata.Name;
                    }

                    if (_configurationDataViewModel.ClientSettingsLocalCopy.Modules.Entities.TryGetValue(ModuleType.Plasma, out entity))
                    {
                        entity.LastUsedProcess = SelectedPreset.Metadata.Name;
                    }

                    // The info log is written only on the licensed path, after both settings
                    // copies have been updated.
                    Logger.Log($"Closing PresetDataWindow with PresetName={SelectedPreset.Metadata.Name}",
                        Level.Info,
                        "");
                }
                else
                {
                    // Without a license, the user sees the resource error message and a warning is
                    // logged. The window is still closed below, so the selection is not applied
                    // and not saved.
                    SimpleIoc.Default.GetInstance<MainWindowViewModel>().ShowClientError(Properties.Resources.ResourceManager.GetString("PresetLicenseMissing"));

                    Logger.Log(string.Format("Preset {0} was not applied: {1}", SelectedPreset.Metadata.Name, Properties.Resources.ResourceManager.GetString("PresetLicenseMissing")),
                        Level.Warning,
                        "");
                }

                // A null window is accepted: no window is closed, but the method carries on and
                // still raises PresetSelected.
                if (window != null)
                {
                    window.Close();
                }
            }
            else
            {
                Logger.Log("SelectedPreset is null",
                    Level.Trace,
                    "");
            }

            // Listeners receive the current SelectedPreset, which may be null when this runs from
            // the unselected branch. They must handle that case.
            PresetSelected.Raise(this, new Common.EventArgs.EventArgs<Preset>(SelectedPreset));
        }

        /// <summary>
        /// Runs when the preset window has loaded. It marks the window as open, moves focus to the
        /// element named by the window's DefaultFocusedElement attached property, and then brings
        /// the parameter display up to date.
        /// </summary>
        private void PresetWindow_Loaded(RoutedEventArgs routedEventArgs)
        {
            PresetWindowOpened = true;
            // The event source is cast directly to Window, so this handler only works for events
            // raised by a Window. If the attached property is unset or is not a FrameworkElement,
            // the as cast gives null and no focus is set.
            _focusElement = ((Window)routedEventArgs.Source).GetValue(AttachedProperties.DefaultFocusedElementProperty) as FrameworkElement;

            if (_focusElement == null)
            {
                Logger.Log("_focusElement is null",
                    Level.Trace,
                    "");
            }
            else
            {
                _focusElement.Focus();
            }

            // PresetIsSelected is recomputed each time the window loads, so it matches a selection
            // made while the window was closed.
            PresetIsSelected = SelectedPreset != null;
            // This refresh runs after PresetIsSelected has been set, so the refresh sees the
            // current selection state.
            RefreshCuttingParameters();
        }

        /// <summary>
        /// Only clears the open flag; the selection and the preset data are left as they are.
        /// </summary>
        private void PresetWindow_Closed()
        {
            PresetWindowOpened = false;
        }

        /// <summary>
        /// Takes an object, so it can receive an untyped value such as a command parameter. Null is
        /// ignored, but any other value that is not a Window throws on the cast.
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
