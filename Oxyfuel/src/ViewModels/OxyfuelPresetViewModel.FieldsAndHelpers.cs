using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Threading;
using Oxyfuel.Models;
using Shared.Core;

namespace Oxyfuel.ViewModels
{
    /// <summary>
    /// State of the preset view model that its other pieces use under these names and no piece
    /// declared.
    /// </summary>
    public partial class OxyfuelPresetViewModel
    {
        #region Fields

        /// <summary>
        /// Backs <see cref="PresetIsSelected"/>.
        /// </summary>
        private bool presetIsSelected;

        /// <summary>
        /// Backs <see cref="PresetNewName"/>.
        /// </summary>
        private string presetNewName;

        /// <summary>
        /// Backs <see cref="NewNameIsValid"/>.
        /// </summary>
        private bool newNameIsValid;

        /// <summary>
        /// Backs <see cref="BtnApplyForEachState"/>.
        /// </summary>
        private bool btnApplyForEachState;

        /// <summary>
        /// The element of the library window that takes the focus when the window is loaded and
        /// after a name is entered.
        /// </summary>
        private FrameworkElement defaultFocusedElement;

        /// <summary>
        /// The handler of a change of the client's access rights.
        /// </summary>
        private EventHandler setControlsAccessHandler;

        /// <summary>
        /// The name of the selected preset when its name box took the focus.
        /// </summary>
        private string presetNameBeforeEdit;

        /// <summary>
        /// Set once a preset was stored under a new name.
        /// </summary>
        private bool _presetApplied;

        #endregion

        #region Constants

        /// <summary>
        /// The number of names the new-name box remembers.
        /// </summary>
        private const int HistoryMaxCount = 10;

        /// <summary>
        /// Height of the apply-for-each dialog as a part of the library window's height.
        /// </summary>
        private const double ApplyForEachHeightRatio = 0.8;

        /// <summary>
        /// Width of the apply-for-each dialog as a part of the library window's width.
        /// </summary>
        private const double ApplyForEachWidthRatio = 0.6;

        /// <summary>
        /// Largest height of the apply-for-each dialog, before scaling.
        /// </summary>
        private const double ApplyForEachMaxHeight = 700;

        /// <summary>
        /// Largest width of the apply-for-each dialog, before scaling.
        /// </summary>
        private const double ApplyForEachMaxWidth = 500;

        /// <summary>
        /// Gets the name of the presets file that <see cref="ApplyExecute"/> takes from the output
        /// directory.
        /// </summary>
        private string OutputFileName => Path.GetFileName(this.oxyfuelPresetImportExportService.OutputFilePath);

        #endregion

        #region Methods

        /// <summary>
        /// Makes the given preset the current one of the preset list.
        /// </summary>
        /// <param name="preset">The preset; null leaves no preset selected.</param>
        internal void SelectPreset(OxyPreset preset)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                // Refresh first so that a preset just added to the list is in the view.
                this.AllPresetsView.Refresh();
                this.AllPresetsView.MoveCurrentTo(preset);
            });
        }

        /// <summary>
        /// Makes the preset at the given position of the sorted list the current one, keeping the
        /// position inside the list.
        /// </summary>
        /// <param name="position">The position.</param>
        private void SelectPreset(int position)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                this.AllPresetsView.Refresh();
                this.AllPresetsView.MoveCurrentToPosition(position);
                if (this.AllPresetsView.IsCurrentAfterLast)
                {
                    this.AllPresetsView.MoveCurrentToLast();
                }
                else if (this.AllPresetsView.IsCurrentBeforeFirst)
                {
                    this.AllPresetsView.MoveCurrentToFirst();
                }
            });
        }

        /// <summary>
        /// Tells the bindings that the preset names changed.
        /// </summary>
        private void UpdatePresetNames()
        {
            this.RaisePropertyChanged(nameof(this.PresetNames));
        }

        /// <summary>
        /// Updates the select button when the client's access rights change.
        /// </summary>
        private void OnSetControlsAccessHandler(object sender, EventArgs e)
        {
            this.RaisePropertyChanged(nameof(this.BtnSelectEnabled));
        }

        /// <summary>
        /// Gives the focus to the element named as the library window's default.
        /// </summary>
        private void FocusElement()
        {
            this.defaultFocusedElement?.Focus();
        }

        /// <summary>
        /// Lets the parameter step commands check again whether they can run.
        /// </summary>
        private void RefreshCommands()
        {
            (this.plusCommand as RelayCommand<Enum>)?.RaiseCanExecuteChanged();
            (this.minusCommand as RelayCommand<Enum>)?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Replaces the presets by those of the given file.
        /// </summary>
        /// <param name="fileName">The file.</param>
        private void ImportPresets(string fileName)
        {
            Logger.Log($"Importing presets from {fileName}", Logger.Level.Info, "");
            List<OxyPreset> imported = this.oxyfuelPresetImportExportService.Import(fileName);
            if (imported == null)
            {
                return;
            }

            this.presetLibrary.Clear();
            this.presetLibrary.AddRange(imported);
            this.SelectPreset(0);
            this.PresetLibraryChanged.Raise(this);
        }

        /// <summary>
        /// Writes the presets to the given file.
        /// </summary>
        /// <param name="fileName">The file.</param>
        private void ExportPresets(string fileName)
        {
            bool exported = this.oxyfuelPresetImportExportService.Export(fileName);
            Logger.Log($"Presets exported to {fileName}: {exported}", Logger.Level.Info, "");
        }

        /// <summary>
        /// Stores the values of the selected preset.
        /// </summary>
        private void SaveCurrentSettings()
        {
            if (this.SelectedPreset != null)
            {
                this.oxyfuelPresetImportExportService.Save(this.SelectedPreset, null, null, null);
            }
        }

        /// <summary>
        /// Sends the values of the given preset to the controller through the parameter, preheat
        /// and cutting view models.
        /// </summary>
        /// <param name="preset">The preset.</param>
        private void ApplyPreset(OxyPreset preset)
        {
            if (preset == null)
            {
                return;
            }

            if (!ReferenceEquals(preset, this.SelectedPreset))
            {
                this.SelectPreset(preset);
            }

            this.ApplyPresetParameters();
        }

        /// <summary>
        /// Makes the presets file ready to be read.
        /// </summary>
        private void GetPresetData()
        {
            this.oxyfuelPresetImportExportService.Refresh();
        }

        /// <summary>
        /// Remembers the new preset name in the name history.
        /// </summary>
        private void SavePresetHistory()
        {
            if (string.IsNullOrEmpty(this.PresetNewName) || this.PresetsNamesHistory.Contains(this.PresetNewName))
            {
                return;
            }

            if (this.PresetsNamesHistory.Count >= HistoryMaxCount)
            {
                this.PresetsNamesHistory.RemoveAt(0);
            }

            this.PresetsNamesHistory.Add(this.PresetNewName);
        }

        /// <summary>
        /// Empties the preset list.
        /// </summary>
        private void ClearPresets()
        {
            this.presetLibrary.Clear();
        }

        /// <summary>
        /// Creates a preset with the name entered in the new-name box.
        /// </summary>
        /// <param name="name">The name.</param>
        private void CreateNamedPreset(string name)
        {
            this.CreatePreset(name);
        }

        /// <summary>
        /// Gives one parameter of the selected preset to every preset, or stores it in the selected
        /// preset only.
        /// </summary>
        /// <param name="parameter">The parameter, an OxyfuelParameterType or OxyfuelDelayType.</param>
        /// <param name="ownPresetOnly">True to store the selected preset only.</param>
        private void ReplaceAParam(Enum parameter, bool ownPresetOnly)
        {
            if (ownPresetOnly)
            {
                this.SaveCurrentSettings();
                return;
            }

            this.HandleCustomParametersChanged(this, new EventArgs<List<Enum>>(new List<Enum> { parameter }));
        }

        /// <summary>
        /// Stores the name entered in the preset's name box as the preset's new name, and moves the
        /// focus away from the box.
        /// </summary>
        /// <param name="textBox">The name box.</param>
        private void PresetTextBoxEditNameValueEntered(TextBox textBox)
        {
            var preset = this.SelectedPreset;
            if (textBox == null || preset == null)
            {
                return;
            }

            string oldName = this.presetNameBeforeEdit ?? preset.Metadata.Name;
            // The binding writes the name into the preset only when it passes validation.
            if (UpdateIfValid(textBox))
            {
                this.oxyfuelPresetImportExportService.ReplacePresetName(preset, true, oldName, preset.Metadata.Name);
                this.presetNameBeforeEdit = preset.Metadata.Name;
                this.MoveFocusIfValid(textBox);
            }
        }

        /// <summary>
        /// Returns the directory that <see cref="ApplyExecute"/> takes the presets file from.
        /// </summary>
        private string GetOutputDirectory()
        {
            return Settings.ExternalPackageFolder;
        }

        #endregion
    }
}
