/*
 * Exposes five delay and slowdown values of the selected oxyfuel preset to the view. Each value is
 * converted between the preset's stored distance units and the client's display distance units
 * whenever the matching PMID entry says a conversion is needed, and edits are written back in
 * preset units. The constructor pulls shared services and sibling view models from the SimpleIoc
 * default container and builds an empty preset list. It then wraps that list in a collection view
 * sorted by name, whose current-item changes are handled by AllPresetsView_CurrentChanged. Window
 * load and close handlers keep PresetWindowOpened in step with the window and set the initial
 * keyboard focus.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using Common.Collections;
using Common.Constants;
using Common.EventArgs;
using Common.Helpers;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using Oxyfuel.Models;
using Oxyfuel.Services;
using Shared.Core;
using Shared.Models;
using Ui.Core;
using Ui.Models;
using Ui.ViewModels;

namespace Oxyfuel.ViewModels
{
    public partial class OxyfuelPresetViewModel : ViewModelBase
    {
        /// <summary>
        /// The getter converts the stored value from preset units to display units and the setter
        /// does the reverse, so a value read and written back unchanged lands on the stored figure
        /// within the tolerance below. With no preset selected, the getter reports 0 and the setter
        /// discards its input.
        /// </summary>
        public double ArcSlowdownPercent
        {
            get
            {
                if (null == SelectedPreset)
                    return 0;

                // When no conversion is flagged, the stored value passes through as it is,
                // whatever the two unit settings are.
                if (!PMID.OxyArcSlowdownPercent.UnitConversionNecessary)
                    return SelectedPreset.ArcSlowdownPercent;

                DistanceUnits displayUnit = parent.ClientSettings.System.DistanceUnits;
                DistanceUnits preset_unit = SelectedPreset.Metadata.DistanceUnits;

                // Arguments go from-unit first, then to-unit: preset units in, display units out;
                // the setter swaps them.
                return parent.ConvertControlValue(preset_unit, displayUnit, SelectedPreset.ArcSlowdownPercent, false);
            }

            set
            {
                if (null == SelectedPreset)
                    return;

                double finalArc_slowdownPercent = value;
                // The incoming value is in display units, so it is turned into preset units first;
                // the comparison below is then made in the units the preset stores.
                if (PMID.OxyArcSlowdownPercent.UnitConversionNecessary)
                {
                    DistanceUnits displayUnit = parent.ClientSettings.System.DistanceUnits;
                    DistanceUnits preset_unit = SelectedPreset.Metadata.DistanceUnits;
                    finalArc_slowdownPercent = parent.ConvertControlValue(displayUnit, preset_unit, value, false);
                }

                // Edits whose converted value differs from the stored one by less than
                // CommonSharedConstants.DoubleValueDifference are dropped, so the round trip from display units back to
                // preset units does not mark the preset changed or raise a notification for a
                // rounding difference.
                if (Math.Abs(SelectedPreset.ArcSlowdownPercent - finalArc_slowdownPercent) < CommonSharedConstants.DoubleValueDifference)
                    return;

                SelectedPreset.ArcSlowdownPercent = finalArc_slowdownPercent;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Same pattern as ArcSlowdownPercent, keyed on PMID.OxyPreheatDelay: the getter gives
        /// display units and the setter stores preset units.
        /// </summary>
        public double PreheatDelay
        {
            get
            {
                if (null == SelectedPreset)
                    return 0;

                if (!PMID.OxyPreheatDelay.UnitConversionNecessary)
                    return SelectedPreset.PreheatDelay;

                var _displayUnit = parent.ClientSettings.System.DistanceUnits;
                var _presetUnit = SelectedPreset.Metadata.DistanceUnits;

                return parent.ConvertControlValue(_presetUnit, _displayUnit, SelectedPreset.PreheatDelay, false);
            }
            set
            {
                if (null == SelectedPreset)
                    return;

                double final_delay = value;
                if (PMID.OxyPreheatDelay.UnitConversionNecessary)
                {
                    var displayUnit = parent.ClientSettings.System.DistanceUnits;
                    DistanceUnits preset_unit = SelectedPreset.Metadata.DistanceUnits;
                    final_delay = parent.ConvertControlValue(displayUnit, preset_unit, value, false);
                }

                // For example, with 2.0 stored and a converted input of 2.0 plus less than the
                // tolerance, the setter returns early: the preset keeps 2.0 and no change
                // notification is raised.
                if (Math.Abs(SelectedPreset.PreheatDelay - final_delay) < CommonSharedConstants.DoubleValueDifference)
                    return;

                SelectedPreset.PreheatDelay = final_delay;
                // Called with no argument, RaisePropertyChanged raises the change for the property
                // being set, here PreheatDelay.
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Same pattern again, keyed on PMID.OxyPreheatOffDelay and the preset's PreheatOffDelay
        /// field.
        /// </summary>
        public double PreheatOffDelay
        {
            get
            {
                if (null == SelectedPreset)
                    return 0;

                if (!PMID.OxyPreheatOffDelay.UnitConversionNecessary)
                    return SelectedPreset.PreheatOffDelay;

                var _displayUnit = parent.ClientSettings.System.DistanceUnits;
                var _presetUnit = SelectedPreset.Metadata.DistanceUnits;

                return parent.ConvertControlValue(_presetUnit, _displayUnit, SelectedPreset.PreheatOffDelay, false);
            }
            set
            {
                if (null == SelectedPreset)
                    return;

                double final_delay = value;
                if (PMID.OxyPreheatOffDelay.UnitConversionNecessary)
                {
                    var displayUnit = parent.ClientSettings.System.DistanceUnits;
                    DistanceUnits preset_unit = SelectedPreset.Metadata.DistanceUnits;
                    final_delay = parent.ConvertControlValue(displayUnit, preset_unit, value, false);
                }

                if (Math.Abs(SelectedPreset.PreheatOffDelay - final_delay) < CommonSharedConstants.DoubleValueDifference)
                    return;

                SelectedPreset.PreheatOffDelay = final_delay;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Same pattern, keyed on PMID.OxyBurningDelay and the preset's BurningDelay field.
        /// </summary>
        public double BurningDelay
        {
            get
            {
                if (null == SelectedPreset)
                    return 0;

                if (!PMID.OxyBurningDelay.UnitConversionNecessary)
                    return SelectedPreset.BurningDelay;

                var _displayUnit = parent.ClientSettings.System.DistanceUnits;
                var _presetUnit = SelectedPreset.Metadata.DistanceUnits;

                return parent.ConvertControlValue(_presetUnit, _displayUnit, SelectedPreset.BurningDelay, false);
            }
            set
            {
                if (null == SelectedPreset)
                    return;

                double final_delay = value;
                if (PMID.OxyBurningDelay.UnitConversionNecessary)
                {
                    var displayUnit = parent.ClientSettings.System.DistanceUnits;
                    DistanceUnits preset_unit = SelectedPreset.Metadata.DistanceUnits;
                    final_delay = parent.ConvertControlValue(displayUnit, preset_unit, value, false);
                }

                if (Math.Abs(SelectedPreset.BurningDelay - final_delay) < CommonSharedConstants.DoubleValueDifference)
                    return;

                SelectedPreset.BurningDelay = final_delay;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Same pattern, keyed on PMID.OxyCutOffDelay and the preset's CutOffDelay field.
        /// </summary>
        public double CutOffDelay
        {
            get
            {
                if (null == SelectedPreset)
                    return 0;

                if (!PMID.OxyCutOffDelay.UnitConversionNecessary)
                    return SelectedPreset.CutOffDelay;

                var _displayUnit = parent.ClientSettings.System.DistanceUnits;
                var _presetUnit = SelectedPreset.Metadata.DistanceUnits;

                return parent.ConvertControlValue(_presetUnit, _displayUnit, SelectedPreset.CutOffDelay, false);
            }
            set
            {
                if (null == SelectedPreset)
                    return;

                double final_delay = value;
                if (PMID.OxyCutOffDelay.UnitConversionNecessary)
                {
                    var displayUnit = parent.ClientSettings.System.DistanceUnits;
                    DistanceUnits preset_unit = SelectedPreset.Metadata.DistanceUnits;
                    final_delay = parent.ConvertControlValue(displayUnit, preset_unit, value, false);
                }

                if (Math.Abs(SelectedPreset.CutOffDelay - final_delay) < CommonSharedConstants.DoubleValueDifference)
                    return;

                SelectedPreset.CutOffDelay = final_delay;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Each GetInstance call needs its type already registered in SimpleIoc.Default, or the
        /// container throws, so this view model can only be built after those registrations.
        /// </summary>
        public OxyfuelPresetViewModel()
        {
            parent = SimpleIoc.Default.GetInstance<PmControls>();
            clientVisualState = SimpleIoc.Default.GetInstance<ClientVisualState>();
            configurationDataViewModel = SimpleIoc.Default.GetInstance<Ui.ViewModels.ConfigurationDataViewModel>();
            parametersViewModel = SimpleIoc.Default.GetInstance<ParametersViewModel>();
            preheatViewModel = SimpleIoc.Default.GetInstance<PreheatViewModel>();
            cuttingViewModel = SimpleIoc.Default.GetInstance<CuttingViewModel>();
            oxyfuelPresetImportExportService = new OxyfuelPresetService();
            accessControlViewModel = SimpleIoc.Default.GetInstance<AccessControlViewModel>();
            // The view built below reads from this same list instance, so assigning a new list to
            // the field would leave the view showing the old one.
            presetLibrary = new List<OxyPreset>();
            displayedPresetNames = new ObservableCollection<string>();
            // The handler methods are stored as delegate fields here, before any of them is used.
            setControlsAccessHandler = OnSetControlsAccessHandler;
            settingsUpdatedEventHandler = HandleParameterSettingsUpdated;
            replaceParametersHandler = HandleCustomParametersChanged;
            // The view wraps the preset list itself, so presets added to that list appear in it;
            // it is sorted by the preset name ascending.
            allPresetsView = new CollectionViewSource { Source = presetLibrary }.View;
            AllPresetsView.SortDescriptions.Add(new SortDescription("Metadata.Name", ListSortDirection.Ascending));

            // AllPresetsView_CurrentChanged runs whenever the view's current item moves, for
            // example when another row is picked or the current item leaves the list.
            AllPresetsView.CurrentChanged += AllPresetsView_CurrentChanged;
        }

        private void OnWindowLoaded(RoutedEventArgs e)
        {
            PresetWindowOpened = true;
            // The cast assumes the Loaded event's source is the window itself. The focus target
            // comes from the DefaultFocusedElement attached property on that window, and a missing
            // value or one that is not a FrameworkElement gives null.
            defaultFocusedElement = ((Window)e.Source).GetValue(AttachedProperties.DefaultFocusedElementProperty) as FrameworkElement;
            if (defaultFocusedElement == null)
            {
                Logger.Log("Default focused element is not set", Logger.Level.Error, "");
            }
            else
            {
                defaultFocusedElement.Focus();
            }
            // This is recomputed from the current selection on each load, so a window opened with
            // no preset reports false. FocusElement runs whether or not the default element was
            // found.
            PresetIsSelected = SelectedPreset != null;
            FocusElement();
        }

        private void OnWindowClosed()
        {
            // Only the flag is reset; the selected preset and the preset list are left as they
            // are.
            PresetWindowOpened = false;
        }
    }
}
