/*
 * Exposes a plasma preset view model's selected preset, preset list and names, button enable flags
 * and three cutting parameters to bindings. The selected preset is always the current item of
 * AllPresetsView, so every parameter property reads and writes through that item and falls back to
 * zero or a no-op when nothing is current. Parameters that use distance units are converted from
 * the preset's stored units to the client's system units when read, and back again when written.
 * Written values are clamped at zero and stored and announced only when they differ.
 */
namespace Plasma.ViewModels
{
    using Common.Collections;
    using Common.EventArgs;
    using Common.Helpers.Methods;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.CommandWpf;
    using Plasma.Enumerations;
    using Plasma.Models;
    using Shared.Models;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Input;

    public partial class PresetViewModel : ViewModelBase
    {
        #region Public properties

        #region Commands

        /// <summary>
        /// Created on the first get and cached in _parameterMinusCommand, so every binding shares
        /// one instance; CanDecreaseParameter is asked per CuttingParameterType argument whether
        /// decreasing is allowed.
        /// </summary>
        public ICommand ParameterMinusCommand
        {
            get
            {
                if (_parameterMinusCommand == null)
                {
                    _parameterMinusCommand = new RelayCommand<CuttingParameterType>(DecreaseParameter, CanDecreaseParameter);
                }

                return _parameterMinusCommand;
            }
        }

        #endregion

        #region Views related

        public bool PresetWindowOpened
        {
            get { return _presetWindowOpened; }
            // MvvmLight's Set assigns the field and raises PropertyChanged under the given name
            // only when the value actually changes.
            set { Set("PresetWindowOpened", ref _presetWindowOpened, value); }
        }


        public Boolean ShowIncrementBlock
        {
            get { return _showIncrementBlock; }
        }

        #endregion

        #region Preset related

        public Preset SelectedPreset
        {
            // Null when the view has no current item or when the current item is not a Preset,
            // which every null check below relies on.
            get { return AllPresetsView.CurrentItem as Preset; }
        }

        public ICollectionView AllPresetsView
        {
            get { return _presetsView; }
        }

        public String SelectedPresetName
        {
            // Yields an empty string instead of null when nothing is selected.
            get { return SelectedPreset?.Metadata.Name ?? String.Empty; }
            set
            {
                if (SelectedPreset == null)
                {
                    return;
                }

                // Assigning a name creates a copy rather than renaming: the selected preset is
                // saved first, then a new Preset built from it with the given name is added to
                // _presets and persisted through _parameterProvider. No check for a duplicate name
                // is made here.
                var preset = new Preset(SelectedPreset, value);
                SavePreset();
                _presets.Add(preset);
                _parameterProvider.SavePreset(preset);
                // The events are raised only after the copy is stored, so handlers already find
                // the new preset in the library.
                PresetLibraryChanged.Raise(this);
                PresetSelected.Raise(this, new EventArgs<Preset>(preset));
            }
        }

        public List<String> PresetNames
        {
            // Builds a fresh list on every get, so it reflects _presets at read time but raises no
            // change notification of its own.
            get { return _presets.Select(GetName).ToList(); }
        }

        public ObservableCollection<String> PresetsNamesHistory
        {
            get { return _presetNames; }
        }

        #endregion

        #region Preset state

        public Boolean PresetIsSelected
        {
            get { return _presetIsSelected; }
            private set
            {
                if (_presetIsSelected != value)
                {
                    _presetIsSelected = value;
                    // The private setter raises PropertyChanged only on an actual change.
                    RaisePropertyChanged(() => PresetIsSelected);
                }
            }
        }

        /// <summary>
        /// These flags have no setter, so a bound view refreshes them only when PropertyChanged is
        /// raised for their own names.
        /// </summary>
        public Boolean BtnDeletePresetEnabled => PresetIsSelected;

        public Boolean BtnSavePresetEnabled => PresetIsSelected;

        public Boolean BtnCreatePresetCopyEnabled => PresetIsSelected;

        public Boolean BtnApplyForEachEnabled => PresetIsSelected;

        /// <summary>
        /// Selecting is also blocked while _accessControlViewModel reports
        /// ClientReadonly, not only when no preset is selected.
        /// </summary>
        public Boolean BtnSelectPresetEnabled => PresetIsSelected && !_accessControlViewModel.ClientReadonly;

        public Boolean BtnLBnavigationEnabled => PresetIsSelected;

        public Boolean BtnApplyForEachState
        {
            get { return _btnApplyForEachState; }
            // Unlike NewNameIsValid, this setter raises PropertyChanged even when the assigned
            // value equals the current one.
            set
            {
                _btnApplyForEachState = value;
                RaisePropertyChanged(() => BtnApplyForEachState);
            }
        }

        public Boolean NewNameIsValid
        {
            get { return _newNameIsValid; }
            private set
            {
                if (!_newNameIsValid.Equals(value))
                {
                    _newNameIsValid = value;
                    RaisePropertyChanged(() => NewNameIsValid);
                }
            }
        }

        public String PresetNewName
        {
            get { return _newName; }
            // Storing a new name does not touch NewNameIsValid; that flag changes only through its
            // own private setter.
            set
            {
                _newName = value;
                RaisePropertyChanged(() => PresetNewName);
            }
        }

        #endregion

        #region Cutting parameters

        public Double CuttingFeed
        {
            get
            {
                // With no selected preset the getter returns 0 and the setter returns without
                // effect.
                if (SelectedPreset == null)
                {
                    return 0d;
                }

                // When the parameter is not distance based, the preset's stored value passes
                // through unconverted.
                if (!UsesDistanceUnits(CuttingParameterType.CuttingFeed))
                {
                    return SelectedPreset.CuttingFeed;
                }

                DistanceUnits measureUnits = _pmControls.ClientSettings.System.DistanceUnits;
                DistanceUnits presetUnits = SelectedPreset.Metadata.DistanceUnits;
                // Converts from the preset's stored units to the client's system units, so the
                // view shows values in system units.
                return _pmControls.ConvertControlValue(presetUnits, measureUnits, SelectedPreset.CuttingFeed, false);
            }

            set
            {
                if (SelectedPreset == null)
                {
                    return;
                }

                double preferredValue;
                if (UsesDistanceUnits(CuttingParameterType.CuttingFeed))
                {
                    DistanceUnits measureUnits = _pmControls.ClientSettings.System.DistanceUnits;
                    DistanceUnits presetUnits = SelectedPreset.Metadata.DistanceUnits;
                    // Converts in the opposite direction, system units to preset units, so the
                    // preset keeps storing values in its own units.
                    preferredValue = _pmControls.ConvertControlValue(measureUnits, presetUnits, value, false);
                }
                else
                {
                    preferredValue = value;
                }

                // Negative input is clamped after conversion, so entering -5 stores 0.
                if (preferredValue < 0)
                {
                    preferredValue = 0;
                }

                // Exact equality check; an unchanged value neither writes the preset nor raises
                // PropertyChanged.
                if (SelectedPreset.CuttingFeed.Equals(preferredValue))
                {
                    return;
                }

                // Only the in-memory preset object changes here; nothing is persisted by this
                // setter.
                SelectedPreset.CuttingFeed = preferredValue;
                RaisePropertyChanged(() => CuttingFeed);
            }
        }

        public Double CuttingFeedIncValue
        {
            // Read from _pmControls on every get; the setter always throws NotSupportedException,
            // so a binding must be one-way.
            get { return _pmControls.GetValue(PMID.PlasmaCuttingFeedIncVal); }
            set { throw new NotSupportedException(); }
        }


        public Double ProbeStartHeight
        {
            get
            {
                if (SelectedPreset == null)
                {
                    return 0d;
                }

                // The unit check uses CuttingParameterType.ProbeStartPosition, the same type the
                // setter below checks, keeping both directions consistent.
                if (!UsesDistanceUnits(CuttingParameterType.ProbeStartPosition))
                {
                    return SelectedPreset.ProbeStartHeight;
                }

                DistanceUnits measureUnits = _pmControls.ClientSettings.System.DistanceUnits;
                DistanceUnits presetUnits = SelectedPreset.Metadata.DistanceUnits;
                return _pmControls.ConvertControlValue(presetUnits, measureUnits, SelectedPreset.ProbeStartHeight, false);
            }

            set
            {
                if (SelectedPreset == null)
                {
                    return;
                }

                double preferredValue;
                if (UsesDistanceUnits(CuttingParameterType.ProbeStartPosition))
                {
                    DistanceUnits measureUnits = _pmControls.ClientSettings.System.DistanceUnits;
                    DistanceUnits newUnits = SelectedPreset.Metadata.DistanceUnits;
                    // Converts system units back to the preset's units before clamping and
                    // comparing.
                    preferredValue = _pmControls.ConvertControlValue(measureUnits, newUnits, value, false);
                }
                else
                {
                    preferredValue = value;
                }

                if (preferredValue < 0)
                {
                    preferredValue = 0;
                }

                // Skips the write and notification when the clamped value already equals the
                // stored height.
                if (SelectedPreset.ProbeStartHeight.Equals(preferredValue))
                {
                    return;
                }

                SelectedPreset.ProbeStartHeight = preferredValue;
                RaisePropertyChanged(() => ProbeStartHeight);
            }
        }

        public Double ProbeStartHeightIncValue
        {
            // Same pattern as CuttingFeedIncValue: a value read by PMID from _pmControls, with a
            // setter that always throws.
            get { return _pmControls.GetValue(PMID.PlasmaProbeStartHeightIncVal); }
            set { throw new NotSupportedException(); }
        }

        public Double ProbeFeed
        {
            get
            {
                if (SelectedPreset == null)
                {
                    return 0d;
                }

                // ProbeFeed follows the same read path as CuttingFeed, checked against
                // CuttingParameterType.ProbeFeed.
                if (!UsesDistanceUnits(CuttingParameterType.ProbeFeed))
                {
                    return SelectedPreset.ProbeFeed;
                }

                DistanceUnits measureUnits = _pmControls.ClientSettings.System.DistanceUnits;
                DistanceUnits presetUnits = SelectedPreset.Metadata.DistanceUnits;
                return _pmControls.ConvertControlValue(presetUnits, measureUnits, SelectedPreset.ProbeFeed, false);
            }

            set
            {
                if (SelectedPreset == null)
                {
                    return;
                }

                double preferredValue;
                if (UsesDistanceUnits(CuttingParameterType.ProbeFeed))
                {
                    DistanceUnits measureUnits = _pmControls.ClientSettings.System.DistanceUnits;
                    DistanceUnits presetUnits = SelectedPreset.Metadata.DistanceUnits;
                    preferredValue = _pmControls.ConvertControlValue(measureUnits, presetUnits, value, false);
                }
                else
                {
                    preferredValue = value;
                }

                // Clamping happens after the units conversion, so the stored value is never
                // negative.
                if (preferredValue < 0)
                {
                    preferredValue = 0;
                }

                if (SelectedPreset.ProbeFeed.Equals(preferredValue))
                {
                    return;
                }

                SelectedPreset.ProbeFeed = preferredValue;
                RaisePropertyChanged(() => ProbeFeed);
            }
        }

        public Double ProbeFeedIncValue
        {
            // Read from _pmControls on each get; writing always throws NotSupportedException.
            get { return _pmControls.GetValue(PMID.PlasmaProbeFeedIncVal); }
            set { throw new NotSupportedException(); }
        }

        #endregion

        #endregion
    }
}
