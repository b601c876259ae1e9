using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Common.Collections;
using Common.Helpers.Methods;
using Microsoft.Win32;
using Shared.Core;
using Shared.Enumerations;
using Ui.Models;
using Ui.ViewModels;
using Oxyfuel.Models;
using System.Windows;
using Common.EventArgs;

namespace Oxyfuel.ViewModels
{
  /// <summary>
  /// View-model class that provides data and functionality to manipulate Oxy-fuel presets.
  /// </summary>
  public partial class OxyfuelPresetViewModel : GalaSoft.MvvmLight.ViewModelBase
  {
    #region Methods

    /// <summary>
    /// Brings up a <see cref="OpenFileDialog" /> dialog to load a file, and imports the presets of the chosen file.
    /// </summary>
    private void ImportPresetFile()
    {
      var presetFolder = Settings.ExternalPackageFolder;
      var initialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
      // Falls back to the desktop when the configured folder is missing or does not exist.
      if (string.IsNullOrEmpty(presetFolder))
      {
        Logger.Log("No preset folder is configured", Logger.Level.Debug,
          "OxyfuelPresetViewModel::ImportPresetFile");
      }
      else if (!Directory.Exists(presetFolder))
      {
        Logger.Log($"Preset folder '{presetFolder}' does not exist", Logger.Level.Debug,
          "OxyfuelPresetViewModel::ImportPresetFile");
      }
      else
      {
        initialDirectory = presetFolder;
      }

      var dlg =
        new OpenFileDialog
        {
          DefaultExt = FileExtension.XmlFileExtensionWithDot,
          Filter = Localization.OxyfuelResources.STR_xmlFiles,
          InitialDirectory = initialDirectory,
          FileName = Localization.OxyfuelResources.STR_dlgPresetImportFileName
        };
      var result = dlg.ShowDialog();
      // A confirmed dialog with an empty file name is ignored.
      if (result == true && dlg.FileName != string.Empty)
      {
        ImportPresets(dlg.FileName);
      }
    }

    /// <summary>
    /// Brings up a <see cref="SaveFileDialog" /> dialog to save a file, and exports the presets to the chosen file.
    /// </summary>
    private void ExportPresetFile()
    {
      Logger.Log("Exporting presets", Logger.Level.Info, "");
      SaveFileDialog dlg = new SaveFileDialog()
      {
        FileName = Localization.OxyfuelResources.STR_dlgPresetExportFileName,
        DefaultExt = FileExtension.XmlFileExtensionWithDot,
        Filter = Localization.OxyfuelResources.STR_xmlFiles
      };
      if (dlg.ShowDialog() == true)
      {
        HelperMethods.StartNewTask(() => ExportPresets(dlg.FileName), null);
      }
    }

    /// <summary>
    /// Applies the selected <see cref="OxyPreset" />, stores it in the module settings, closes the containing
    /// <see cref="Window" /> and notifies that a selection has been made.
    /// </summary>
    private void Select(object arg)
    {
      if (SelectedPreset != null)
      {
        Logger.Log($"Selecting preset {SelectedPreset.Metadata.Name}", Logger.Level.Debug,
          "OxyfuelPresetViewModel::Select");
        // The current settings are saved before the preset is applied, so applying it does not
        // overwrite unsaved edits.
        SaveCurrentSettings();
        ApplyPreset(SelectedPreset);

        // Both configurations record the preset name for this client type; a configuration without
        // an entry for it is left unchanged.
        if (parent.ClientSettings.Modules.Entities.TryGetValue(
              clientVisualState.LoadedModule, out ModuleEntity entity))
        {
          entity.LastUsedProcess = SelectedPreset.Metadata.Name;
        }

        if (configurationDataViewModel.ClientSettingsLocalCopy.Modules.Entities.TryGetValue(
              clientVisualState.LoadedModule, out entity))
        {
          entity.LastUsedProcess = SelectedPreset.Metadata.Name;
        }

        Logger.Log($"Selected preset {SelectedPreset.Metadata.Name}", Logger.Level.Debug,
          "OxyfuelPresetViewModel::Select");
      }

      if (arg is Window window)
      {
        window.Close();
      }

      // Raised even when nothing is selected, in which case the argument carries null.
      PresetSelected.Raise(this, new EventArgs<OxyPreset>(SelectedPreset));
    }


    /// <summary>
    /// Close the <see cref="Window" /> that is containing this <see cref="System.Windows.Controls.UserControl" /> as its content.
    /// </summary>
    /// <param name="arg"></param>
    private static void Cancel(object arg)
    {
      if (arg is Window window)
      {
        window.Close();
      }
    }

    private void AllPresetsView_CurrentChanged(object sender, EventArgs e)
    {
      PresetIsSelected = AllPresetsView.CurrentItem != null;
      // An empty property name tells bindings that every property may have changed.
      RaisePropertyChanged(string.Empty);
      RefreshCommands();
    }


    /// <summary>
    /// Moves the selection to the first item.
    /// </summary>
    /// <param name="e"></param>
    private static void MoveCurrentToFirst(object e)
    {
      if (e is ICollectionView view)
      {
        // An empty view gets position -1, so nothing is current instead of an out-of-range index.
        view.MoveCurrentToPosition(view.Cast<object>().Count() > 0 ? 0 : -1);
      }
    }


    /// <summary>
    /// Decrements the selection index.
    /// </summary>
    /// <param name="e"></param>
    private static void MoveCurrentToPrevious(object e)
    {
      if (e is ICollectionView view)
      {
        // Stops at the first item; a position of -1 or 0 is left unchanged.
        view.MoveCurrentToPosition(view.CurrentPosition > 0 ? view.CurrentPosition - 1 : view.CurrentPosition);
      }
    }


    /// <summary>
    /// Increments the selection index.
    /// </summary>
    /// <param name="e"></param>
    private static void MoveCurrentToNext(object e)
    {
      if (e is ICollectionView view)
      {
        // At the last item the position stays put rather than stepping past the end; with an empty
        // view the count minus one is -1, so a current position of -1 is left unchanged.
        view.MoveCurrentToPosition(view.CurrentPosition != view.Cast<object>().Count() - 1
          ? view.CurrentPosition + 1
          : view.CurrentPosition);
      }
    }


    /// <summary>
    /// Moves the selection to the last item.
    /// </summary>
    /// <param name="e"></param>
    private static void MoveCurrentToLast(object e)
    {
      if (e is ICollectionView view)
      {
        // With an empty view this asks for position 0, which the view treats as past the end,
        // leaving no current item.
        view.MoveCurrentToPosition(view.Cast<object>().Count() > 0 ? view.Cast<object>().Count() - 1 : 0);
      }
    }


    /// <summary>
    /// Deletes the currently selected Oxyfuel <see cref="OxyPreset" />.
    /// </summary>
    private void DeletePreset()
    {
      var preset = AllPresetsView.CurrentItem as OxyPreset;
      if (preset != null)
      {
        if (!oxyfuelPresetImportExportService.Contains(preset))
        {
          Logger.Log($"Deleting '{preset.Metadata.Name}'", Logger.Level.Warning, "");
        }

        // Captured before removal so the selection can move to whatever item takes the deleted
        // one's place.
        var positionToDelete = AllPresetsView.CurrentPosition;

        // Removal goes by the preset's index in the source collection, because the view position
        // may differ from it when the view is sorted or filtered.
        presetLibrary.RemoveAt(presetLibrary.IndexOf(preset));
        oxyfuelPresetImportExportService.Delete(preset);

        SelectPreset(positionToDelete);

        PresetLibraryChanged.Raise(this);
      }
    }


    /// <summary>
    /// Creates a new preset.
    /// </summary>
    /// <param name="e"></param>
    private void CreatePreset(string e = null)
    {
      var name = e;
      if (name == null)
      {
        // Without an explicit name the typed name is used, or else a timestamped default such as
        // "New preset - 20240101-031500-42"; the hour format is 12-hour, so morning and evening
        // times can collide, which the uniqueness step below covers.
        name = string.IsNullOrEmpty(presetNewName)
          ? $"{Localization.OxyfuelResources.STR_newPresetName} - {DateTime.Now:yyyyMMdd-hhmmss-ff}"
          : presetNewName;
      }

      var metadata = new OxyPresetMetadata(PresetType.UserPreset, name) { DistanceUnits = DistanceUnits.Metric };
      var newPreset = new OxyPreset(metadata);

      // A name clash with an existing preset is resolved with a case-insensitive unique name, so
      // "New" and "new" count as the same name.
      var preset = presetLibrary.FirstOrDefault(p => string.Equals(p.Metadata.Name, newPreset.Metadata.Name, StringComparison.OrdinalIgnoreCase));
      if (preset != null)
      {
        newPreset.Metadata.Name = HelperMethods.GenerateUniqueName(
          preset.Metadata.Name, PresetNames, StringComparison.OrdinalIgnoreCase);
      }

      // The preset is added and selected before it is saved, so the view shows it even while the
      // save runs.
      presetLibrary.Add(newPreset);

      SelectPreset(newPreset);

      oxyfuelPresetImportExportService.Save(newPreset, null, null, null);

      // Clears the name box so the next create starts from the default name again.
      PresetNewName = string.Empty;

      PresetLibraryChanged.Raise(this);
    }


    /// <summary>
    /// Duplicates the currently selected Oxyfuel <see cref="OxyPreset" />.
    /// </summary>
    private void DuplicatePreset()
    {
      var currentPreset = SelectedPreset;
      if (currentPreset == null)
      {
        return;
      }

      var newPreset = currentPreset.DeepClone();
      // The clone keeps the source name, so a unique variant is always generated to avoid a
      // duplicate entry.
      newPreset.Metadata.Name = HelperMethods.GenerateUniqueName(
        newPreset.Metadata.Name, PresetNames, StringComparison.OrdinalIgnoreCase);

      presetLibrary.Add(newPreset);

      SelectPreset(newPreset);

      RaisePropertyChanged(string.Empty);

      PresetLibraryChanged.Raise(this);
    }
    #endregion //Methods
  }
}
