namespace Oxyfuel.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows.Threading;
    using Common.Collections;
    using Common.EventArgs;
    using Common.Helpers.Methods;
    using Common.Models;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Threading;
    using Models;
    using NullGuard;
    using Shared.Models;
    using Ui.Core;
    using Ui.Helpers;
    using Ui.ViewModels;

    /// <summary>
    /// This view is responsible for the preset cut logic.
    /// </summary>
    public partial class OxyfuelPresetViewModel : ViewModelBase
    {
        #region properties

        /// <summary>
        /// Gets or sets the currently selected preset name.
        /// </summary>
        [AllowNull]
        public string SelectedPresetName
        {
            get
            {
                // Returns an empty string, never null, when no preset is selected, so bindings
                // always get a string.
                return this.SelectedPreset?.Metadata.Name ?? string.Empty;
            }

            set
            {
                // Renaming needs a selected preset; with none, the new name is dropped without any
                // notification.
                var neededPreset = this.SelectedPreset;
                if (neededPreset == null)
                {
                    return;
                }

                neededPreset.Metadata.Name = value;
                this.UpdatePresetNames();
                // Reselects the renamed preset so the current item stays on it after the names
                // list is refreshed.
                this.SelectPreset(neededPreset);
                // The first event carries no payload, and the second carries the renamed preset,
                // in that order.
                Common.Helpers.Methods.ExtensionMethods.Raise(this.PresetLibraryChanged, this);
                Common.Helpers.Methods.ExtensionMethods.Raise(this.PresetSelected, this, new EventArgs<OxyPreset>(neededPreset));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the new preset name entered by the user is valid.
        /// </summary>
        public bool NewNameIsValid
        {
            get
            {
                return this.newNameIsValid;
            }

            private set
            {
                // Returns early on an unchanged value so PropertyChanged is raised only on a real
                // change.
                if (this.newNameIsValid.Equals(value))
                {
                    return;
                }

                this.newNameIsValid = value;
                this.RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Gets a reference to the currently selected preset.
        /// </summary>
        public OxyPreset SelectedPreset
        {
            get
            {
                // The selection is whatever the collection view's current item is; an item that is
                // not an OxyPreset yields null.
                return this.AllPresetsView.CurrentItem as OxyPreset;
            }
        }

        /// <summary>
        /// Gets the presets names history for the reject dialog.
        /// </summary>
        public ObservableCollection<string> PresetsNamesHistory => this.displayedPresetNames;

        /// <summary>
        /// Gets a value indicating whether a preset is selected.
        /// </summary>
        public bool PresetIsSelected
        {
            get
            {
                return this.presetIsSelected;
            }

            private set
            {
                // Returns early on an unchanged value so PropertyChanged is raised only on a real
                // change.
                if (this.presetIsSelected == value)
                {
                    return;
                }

                this.presetIsSelected = value;
                this.RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the NewName editor field.
        /// </summary>
        public string PresetNewName
        {
            get => this.presetNewName;
            set
            {
                // Raises PropertyChanged on every assignment, even when the value is unchanged.
                this.presetNewName = value;
                this.RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Gets a value indicating whether it is allowed to select the preset.
        /// </summary>
        public bool BtnSelectEnabled => this.PresetIsSelected && !this.accessControlViewModel.ClientReadonly;

        /// <summary>
        /// Gets a value indicating whether it is allowed to delete the currently selected preset.
        /// </summary>
        public bool BtnDeletePresetEnabled => this.PresetIsSelected;

        /// <summary>
        /// Gets a value indicating whether it is allowed to save the currently selected preset.
        /// </summary>
        public bool BtnSavePresetEnabled => this.PresetIsSelected;

        /// <summary>
        /// Gets a value indicating whether it is allowed to create a copy of the currently selected preset.
        /// </summary>
        public bool BtnCreatePresetCopyEnabled => this.PresetIsSelected;

        /// <summary>
        /// Gets a value indicating whether it is allowed to apply the properties to each profile.
        /// </summary>
        public bool BtnApplyForEachEnabled => this.PresetIsSelected;

        /// <summary>
        /// Gets or sets a value indicating whether it is allowed to apply the properties to each profile globally( on each station).
        /// </summary>
        [AllowNull]
        public bool BtnApplyForEachState
        {
            get
            {
                return this.btnApplyForEachState;
            }

            set
            {
                // Raises PropertyChanged on every assignment, even when the value is unchanged.
                this.btnApplyForEachState = value;
                this.RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Gets a value indicating whether the use of the Left/right buttons is allowed.
        /// </summary>
        public bool BtnLBnavigationEnabled => this.PresetIsSelected;

        /// <summary>
        /// Gets or sets the cutting feed.
        /// </summary>
        public double CuttingFeed
        {
            get
            {
                if (this.SelectedPreset == null)
                {
                    // With no selected preset the getter returns 0 and the setter ignores input,
                    // so the editor shows 0 and cannot write.
                    return 0;
                }

                DistanceUnits sourceUnit = this.SelectedPreset.Metadata.DistanceUnits;

                // When the screen is not in cm or inch mode, the stored value is shown as is, with
                // no conversion from the preset's unit.
                if (!PMID.OxyCuttingFeed.UnitConversionNecessary)
                {
                    return this.SelectedPreset.CuttingFeed;
                }

                DistanceUnits destinationUnit = this.parent.ClientSettings.System.DistanceUnits;
                // Converts from the preset's stored unit into the unit currently shown on screen.
                return this.parent.ConvertControlValue(sourceUnit, destinationUnit, this.SelectedPreset.CuttingFeed, false);
            }

            set
            {
                double newValue = default;
                DistanceUnits currentMetadataUnits = default;
                if (this.SelectedPreset == null)
                {
                    return;
                }

                currentMetadataUnits = this.SelectedPreset.Metadata.DistanceUnits;
                if (PMID.OxyCuttingFeed.UnitConversionNecessary)
                {
                    DistanceUnits currentUnits = this.parent.ClientSettings.System.DistanceUnits;

                    // Converts from the screen's unit back into the preset's stored unit, which is
                    // the reverse of the getter, so the preset always keeps its own unit.
                    newValue = this.parent.ConvertControlValue(currentUnits, currentMetadataUnits, value, false);
                }

                else
                {
                    newValue = value;
                }

                // A change smaller than 1e-8 is treated as no change, so a value that only drifts
                // through unit round-trip conversion does not overwrite the stored feed or raise
                // PropertyChanged.
                if (Math.Abs(this.SelectedPreset.CuttingFeed - newValue) < 0.00000001)
                {
                    return;
                }

                this.SelectedPreset.CuttingFeed = newValue;
                this.RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the probe start height.
        /// </summary>
        public double ProbeStartHeight
        {
            get
            {
                if (this.SelectedPreset == null)
                {
                    return 0;
                }

                if (!PMID.OxyProbeStartHeight.UnitConversionNecessary)
                {
                    return this.SelectedPreset.ProbeStartHeight;
                }

                DistanceUnits sourceUnit = this.SelectedPreset.Metadata.DistanceUnits;
                DistanceUnits destinationUnit = this.parent.ClientSettings.System.DistanceUnits;

                // Same direction as the other getters: from the preset's unit to the screen's
                // unit.
                return this.parent.ConvertControlValue(sourceUnit, destinationUnit, this.SelectedPreset.ProbeStartHeight, false);
            }

            set
            {
                double newValue = default;

                if (this.SelectedPreset == null)
                {
                    return;
                }

                if (!PMID.OxyProbeStartHeight.UnitConversionNecessary)
                {
                    newValue = value;
                }
                else
                {
                    var unit = this.parent.ClientSettings.System.DistanceUnits;
                    var metadataUnits = this.SelectedPreset.Metadata.DistanceUnits;

                    // Converts from the screen's unit back into the preset's stored unit before
                    // comparing and storing.
                    newValue = this.parent.ConvertControlValue(unit, metadataUnits, value, false);
                }

                // A 1e-8 tolerance keeps round-trip conversion noise from counting as an edit.
                if (Math.Abs(this.SelectedPreset.ProbeStartHeight - newValue) < 0.00000001)
                {
                    return;
                }

                this.SelectedPreset.ProbeStartHeight = newValue;
                this.RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the probe feed.
        /// </summary>
        public double ProbeFeed
        {
            get
            {
                if (this.SelectedPreset == null)
                {
                    return 0;
                }

                if (!PMID.OxyProbeFeed.UnitConversionNecessary)
                {
                    return this.SelectedPreset.ProbeFeed;
                }

                DistanceUnits metadataUnits = this.SelectedPreset.Metadata.DistanceUnits;

                DistanceUnits toUnit = this.parent.ClientSettings.System.DistanceUnits;

                // Converts from the preset's stored unit into the unit currently shown on screen.
                return this.parent.ConvertControlValue(metadataUnits, toUnit, this.SelectedPreset.ProbeFeed, false);
            }

            set
            {
                if (this.SelectedPreset == null)
                {
                    return;
                }

                var metadataUnits = this.SelectedPreset.Metadata.DistanceUnits;

                double newValue;
                if (!PMID.OxyProbeFeed.UnitConversionNecessary)
                {
                    newValue = value;
                }
                else
                {
                    var unit = this.parent.ClientSettings.System.DistanceUnits;

                    // Converts from the screen's unit back into the preset's stored unit.
                    newValue = this.parent.ConvertControlValue(unit, metadataUnits, value, false);
                }

                // A 1e-8 tolerance keeps round-trip conversion noise from counting as an edit.
                if (Math.Abs(this.SelectedPreset.ProbeFeed - newValue) < 0.00000001)
                {
                    return;
                }

                this.SelectedPreset.ProbeFeed = newValue;
                this.RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the cutting height.
        /// </summary>
        public double CuttingHeight
        {
            get
            {
                if (this.SelectedPreset == null)
                {
                    return 0;
                }

                if (!PMID.OxyCuttingHeight.UnitConversionNecessary)
                {
                    return this.SelectedPreset.CuttingHeight;
                }

                DistanceUnits metadataUnits = this.SelectedPreset.Metadata.DistanceUnits;
                DistanceUnits fromUnit = this.parent.ClientSettings.System.DistanceUnits;
                // The variable called fromUnit is the destination here; the value goes from the
                // preset's unit to the screen's unit.
                return this.parent.ConvertControlValue(metadataUnits, fromUnit, this.SelectedPreset.CuttingHeight, false);
            }

            set
            {
                if (this.SelectedPreset == null)
                {
                    return;
                }

                double newCuttingHeight;

                if (!PMID.OxyCuttingHeight.UnitConversionNecessary)
                {
                    newCuttingHeight = value;
                }
                else
                {
                    DistanceUnits metadataUnits = this.SelectedPreset.Metadata.DistanceUnits;
                    DistanceUnits fromUnit = this.parent.ClientSettings.System.DistanceUnits;

                    // Here fromUnit is the source: the value goes from the screen's unit to the
                    // preset's unit, the reverse of the getter.
                    newCuttingHeight = this.parent.ConvertControlValue(fromUnit, metadataUnits, value, false);
                }

                // A 1e-8 tolerance keeps round-trip conversion noise from counting as an edit.
                if (Math.Abs(this.SelectedPreset.CuttingHeight - newCuttingHeight) < 0.00000001)
                {
                    return;
                }

                this.SelectedPreset.CuttingHeight = newCuttingHeight;
                this.RaisePropertyChanged();
            }
        }
        #endregion
    }
}
