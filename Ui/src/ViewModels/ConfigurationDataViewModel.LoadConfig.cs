using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Common;
using Common.Collections;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using Shared.Models;
using Ui.Abstract;
using Ui.Core;
using Ui.Enumerations;
using Ui.Helpers;
using Ui.Models;
using static VisualizationControl.VisualizationUserControl;

namespace Ui.ViewModels
{
    public partial class ConfigurationDataViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        #region [Private Methods]

        // Another design's init-string item names and commands: InitStringParam here carries neither, and nothing calls this.
#if FOREIGN_DESIGN
        private void UpdateGCodeInitStringParams(ObservableCollection<InitStringParam> initStringParams)
        {
            if (GCodeInitStringParams == null)
            {
                GCodeInitStringParams = initStringParams;
            }
            else
            {
                // Existing items are reset and then updated in place rather than replaced, so
                // bindings to GCodeInitStringParams and its items keep their references.
                foreach (InitStringParam param in GCodeInitStringParams)
                {
                    param.IsDefined = false;
                    param.Parameters.Clear();
                }

                // Items are matched with Equals, not by position. A new item with no match is
                // dropped, and an existing item with no match stays undefined with empty
                // Parameters.
                foreach (InitStringParam newParam in initStringParams)
                {
                    foreach (InitStringParam param in GCodeInitStringParams)
                    {
                        if (newParam.Equals(param))
                        {
                            param.IsDefined = newParam.IsDefined;
                            foreach (KeyValuePair<string, double> pair in newParam.Parameters)
                            {
                                // The indexer adds or overwrites, so a key repeated in the new set
                                // keeps its last value.
                                param.Parameters[pair.Key] = pair.Value;
                            }
                            break;
                        }
                    }
                }
            }

            // Falls back to 0.1 when there is no "Tolerance"/"Set CV Tolerance" entry or the entry
            // has no "V" key, as happens after the reset loop above.
            InitStringParam toleranceParams = GCodeInitStringParams.FirstOrDefault((item) =>
            {
                return item.Name == "Tolerance" && item.Command == "Set CV Tolerance";
            });
            if (toleranceParams != null && toleranceParams.Parameters.ContainsKey("V"))
            {
                CVTolerance = toleranceParams.Parameters["V"];
            }
            else
            {
                CVTolerance = 0.1;
            }

            // Matched on Command only; when several items carry "Set Feedrate", the first one in
            // collection order wins.
            InitStringParam initialAdvanceRate = GCodeInitStringParams.FirstOrDefault((item) =>
            {
                return item.Command == "Set Feedrate";
            });
            if (initialAdvanceRate != null && initialAdvanceRate.Parameters.ContainsKey("V"))
            {
                FeedrateInit = initialAdvanceRate.Parameters["V"];
                return;
            }
            // Default when there is no feedrate entry or it has no "V" value.
            FeedrateInit = 0d;
        }
#endif

        // Another design's update handler (control ids as enum constants, config flags): nothing here subscribes it; OnControlsUpdated handles the updates.
#if FOREIGN_DESIGN
        void PmControlConfigurationDataUpdatedComplete(object sender, EventArgs<HashSet<CompositeID>> e)
        {
            // The flag set is rebuilt from zero for every batch; GetAllTagsWithinCompositeIdFilter
            // ORs one flag into it for each matching tag in e.Data.
            _notificationsPropertyChange = 0;

            foreach (var tag in e.Data)
            {
                GetAllTagsWithinCompositeIdFilter(tag);
            }

            if (_notificationsPropertyChange.HasFlag(GeneralConfigParamsIdentifiers.StartHmi) && _isViewModelCreated)
            {
                HelperMethods.StartNewTask(() => ConsolidateConfigData(), null);

                // Resetting to None here also drops any refresh-period, keyboard-layout or device
                // flags collected in the same batch, so a StartHmi update never runs the later
                // reloads.
                _notificationsPropertyChange = GeneralConfigParamsIdentifiers.None; //At first time only the HMI should equal to 1
                                                                                    // because of instantiating the PmControlsConfigData and we don't need to update the configurations respectively.
            }
            if (_notificationsPropertyChange.HasFlag(GeneralConfigParamsIdentifiers.VisualizationRefreshPeriodInMiliseconds))
            {
                LoadConfigVisRefresh();
                _notificationsPropertyChange &= ~(GeneralConfigParamsIdentifiers.VisualizationRefreshPeriodInMiliseconds);
            }
            if (_notificationsPropertyChange.HasFlag(GeneralConfigParamsIdentifiers.KeyboardLayouts))
            {
                HelperMethods.StartNewTask(() => LoadConfigKeyboardLayouts(), _syncRoot);

                // A keyboard-layout reload already covers the device change, so the SelectedDevice
                // flag is cleared to keep the device reload from running as well.
                if (_notificationsPropertyChange.HasFlag(GeneralConfigParamsIdentifiers.SelectedDevice))
                {
                    _notificationsPropertyChange &= ~(GeneralConfigParamsIdentifiers.SelectedDevice);
                }
            }
            // Only a SelectedDevice flag that is still set at this point starts the device-related
            // reload; in every other case the method returns here.
            if (!_notificationsPropertyChange.HasFlag(GeneralConfigParamsIdentifiers.SelectedDevice))
            {
                return;
            }

            HelperMethods.StartNewTask(() => LoadConfigDeviceRelatedParameters(), _syncRoot);
            // Cleared after the reload is queued, so leftover flags never carry over into the next
            // batch.
            _notificationsPropertyChange = GeneralConfigParamsIdentifiers.None;
        }

        private void GetAllTagsWithinCompositeIdFilter(CompositeID tag)
        {
            DeviceConnectionState deviceConnectionState;

            switch (tag)
            {
                case CompositeID.SelectedDevice:
                    // The value is read again from _pmControls only once a device has already been
                    // set; the assignment runs on the dispatcher thread because SelectedDevice is
                    // bound to the UI.
                    if (_selectedDevice != null)
                    {
                        UtilityMethods.RunInDispatcherThread(() => SelectedDevice = (DeviceInfo)_pmControls.GetValue(CompositeID.SelectedDevice));
                    }
                    break;
                case CompositeID.ConnectToSimulator:
                    deviceConnectionState = (DeviceConnectionState)_pmControls.GetValue(CompositeID.ConnectToSimulator);
                    UpdateDisplayName(deviceConnectionState, false);
                    break;
                case CompositeID.KeyboardLayouts:
                    _notificationsPropertyChange |= GeneralConfigParamsIdentifiers.KeyboardLayouts;
                    break;
                case CompositeID.StartHmi:
                    _notificationsPropertyChange |= GeneralConfigParamsIdentifiers.StartHmi;
                    break;
                case CompositeID.VisualizationRefreshPeriodInMiliseconds:
                    _notificationsPropertyChange |= GeneralConfigParamsIdentifiers.VisualizationRefreshPeriodInMiliseconds;
                    break;
                default:
                    // Any other tag raises change notices for each property name listed for it in
                    // _controlsTokens; tags with no entry are ignored.
                    if (_controlsTokens.ContainsKey(tag))
                    {
                        for (int i = 0; i < _controlsTokens[tag].Length; i++)
                        {
                            RaisePropertyChanged(_controlsTokens[tag][i]);
                        }
                    }
                    break;
            }
        }
#endif

        private void LoadConfigAllLanguages()
        {
            // Leaves Language unchanged when there are no client settings or no culture string
            // matches the default language.
            if (_pmControls.ClientSettings == null) return;

            foreach (var culture in AllLanguages.Keys)
            {
                // Compared by string form, so the culture key and the DefaultLanguage value can be
                // of different types.
                if (culture.ToString() == _pmControls.ClientSettings.System.DefaultLanguage.ToString())
                {
                    Language = culture;
                    return;
                }
            }
        }
        // Another design's client-settings names and tab-strip/quality control ids: none here, and nothing calls these.
#if FOREIGN_DESIGN
        private void LoadConfigDistanceUnitsAndNames()
        {
            // The list is rebuilt in full, one entry per DistanceUnits value in enum order.
            DistanceUnitsModels.Clear();
            foreach (DistanceUnits distanceUnit in Common.Helpers.Methods.HelperMethods.GetAllValuesOfEnum<DistanceUnits>())
            {
                object strVal = _pmControls.GetControl(CompositeID.ClientSettings).TryToGetValue((ClientSettings c) => c.DistanceUnits.AvailableNames[distanceUnit]);
                // Falls back to the enum name when the settings lookup gives nothing or a
                // non-string. For example, a unit with no configured name shows as
                // "(Millimeters)".
                DistanceUnitsModels.Add(new DistanceUnitsModel(distanceUnit, String.Format("({0})", ((strVal as string) ?? distanceUnit.ToString("G")))));
            }
        }

        private void LoadConfigTabStripPlacement()
        {
            if (_tabStripPlacementVariants == null)
            {
                _tabStripPlacementVariants = new List<TabStripPlacementVariant>();
            }
            // Filled only when empty, so repeated calls do not add the five placements twice;
            // UpdateConfigTabStripPlacement refreshes the text afterwards.
            if (_tabStripPlacementVariants.Count <= 0)
            {
                _tabStripPlacementVariants.Add(new TabStripPlacementVariant(TabStripPlacement.Auto, (string)_pmControls.GetValue(CompositeID.TabStripAutoVariant)));
                _tabStripPlacementVariants.Add(new TabStripPlacementVariant(TabStripPlacement.Left, (string)_pmControls.GetValue(CompositeID.TabStripLeftVariant)));
                _tabStripPlacementVariants.Add(new TabStripPlacementVariant(TabStripPlacement.Top, (string)_pmControls.GetValue(CompositeID.TabStripTopVariant)));
                _tabStripPlacementVariants.Add(new TabStripPlacementVariant(TabStripPlacement.Right, (string)_pmControls.GetValue(CompositeID.TabStripRightVariant)));
                _tabStripPlacementVariants.Add(new TabStripPlacementVariant(TabStripPlacement.Bottom, (string)_pmControls.GetValue(CompositeID.TabStripBottomVariant)));
            }
        }

        private void LoadConfigVisQuality()
        {
            if (_visualizationQualityVariants == null)
            {
                _visualizationQualityVariants = new List<VisualizationQualityVariant>();
            }
            // Unlike the tab-strip list, nothing checks for existing entries here, so each call
            // appends three more variants.
            _visualizationQualityVariants.Add(new VisualizationQualityVariant { FriendlyName = (string)_pmControls.GetValue(CompositeID.VisualizationQualityLowVariant), VisualizationQuality = VisualizationUserControl.VisualizationQuality.Low });
            _visualizationQualityVariants.Add(new VisualizationQualityVariant {FriendlyName = (string)_pmControls.GetValue(CompositeID.VisualizationQualityMediumVariant), VisualizationQuality = VisualizationUserControl.VisualizationQuality.Medium });
            _visualizationQualityVariants.Add(new VisualizationQualityVariant { FriendlyName = (string)_pmControls.GetValue(CompositeID.VisualizationQualityHighVariant), VisualizationQuality = VisualizationUserControl.VisualizationQuality.High });
        }

        private void UpdateConfigTabStripPlacement()
        {
            // Expects LoadConfigTabStripPlacement to have run first; _tabStripPlacementVariants is only
            // created there.
            foreach (TabStripPlacementVariant itm in _tabStripPlacementVariants)
            {
                TabStripPlacement val = itm.Key;
                switch (val) 
                {
                    case TabStripPlacement.Top:
                        itm.Value = (string)_pmControls.GetValue(CompositeID.TabStripTopVariant);
                        break;
                    case TabStripPlacement.Right:
                        itm.Value = (string)_pmControls.GetValue(CompositeID.TabStripRightVariant);
                        break;
                    case TabStripPlacement.Left:
                        itm.Value = (string)_pmControls.GetValue(CompositeID.TabStripLeftVariant);
                        break;
                    case TabStripPlacement.Auto:
                        itm.Value = (string)_pmControls.GetValue(CompositeID.TabStripAutoVariant);
                        break;
                    case TabStripPlacement.Bottom:
                        itm.Value = (string)_pmControls.GetValue(CompositeID.TabStripBottomVariant);
                        break;
                }
            }
        }
        private void UpdateConfigVisVisQuality()
        {
            // Expects LoadConfigVisQuality to have run first; _visualizationQualityVariants is only
            // created there.
            foreach (VisualizationQualityVariant itm in _visualizationQualityVariants)
            {
                var val = itm.VisualizationQuality;
                switch (val)
                {
                    case VisualizationUserControl.VisualizationQuality.Low:
                        itm.FriendlyName = (string)_pmControls.GetValue(CompositeID.VisualizationQualityLowVariant);
                        break;
                    case VisualizationUserControl.VisualizationQuality.Medium:
                        itm.FriendlyName = (string)_pmControls.GetValue(CompositeID.VisualizationQualityMediumVariant);
                        break;
                    case VisualizationUserControl.VisualizationQuality.High:
                        itm.FriendlyName = (string)_pmControls.GetValue(CompositeID.VisualizationQualityHighVariant);
                        break;
                    default:
                        // A quality level outside Low, Medium and High has no display text, so the
                        // refresh fails instead of leaving a stale name.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        private void UpdateConfigDistanceUnits()
        {
            foreach (DistanceUnitsModel distanceUnitsModel in DistanceUnitsModels)
            {
                object strVal = _pmControls.TryGetValue<ClientSettings, string>(c => c.DistanceUnits.AvailableNames[distanceUnitsModel.Units]);
                // Uses the same "(name)" format as LoadConfigDistanceUnitsAndNames, with the same
                // fallback to the enum name, so refreshed entries match the freshly loaded ones.
                distanceUnitsModel.DisplayName = string.Format("({0})", ((strVal) ?? distanceUnitsModel.Units.ToString("G")));
            }
        }
#endif
        #endregion
    }
}
