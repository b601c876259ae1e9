/*
 * Implements the preset view model's command handlers. They import a preset file, export the
 * library, create, save, duplicate and delete presets, open the apply-for-each dialog, move a list
 * selector's selection, and note a preset name when editing begins. Import, create, duplicate and
 * delete change the shared _presets collection, call ChangeSelectedPreset so the selection follows
 * the change, and raise PresetLibraryChanged for listeners. Loading, saving, exporting and
 * deleting on storage all go through _parameterProvider.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Common.Collections;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using Common.Helpers.Methods.OsInterop;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;
using Microsoft.Win32;
using Plasma.Models;
using Plasma.Views;
using Plasma.Views.ChildWindow.PresetsLibrary;
using static Shared.Core.Logger;
using Shared.Core;

namespace Plasma.ViewModels
{
    #region PresetViewModel

    public partial class PresetViewModel : ViewModelBase
    {
        #region CommandMethods

        #region OpenPresetCommandMethod

        private void OpenPresetFile()
        {
            // The property is read once so that the checks below and the dialog use the same
            // value.
            string presetsDirectory = PresetsDirectory;
            string initialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            // An unset or missing presets directory is logged, and the dialog then opens on the
            // desktop folder.
            if (String.IsNullOrEmpty(presetsDirectory))
                Logger.Log(string.Concat(PresetDirectoryNotFoundMessage, presetsDirectory), Level.Info, "");
            else if (!Directory.Exists(presetsDirectory))
                Logger.Log(string.Concat(PresetDirectoryNotFoundMessage, presetsDirectory), Level.Info, "");
            else
                initialDirectory = presetsDirectory;

            // TryFindResource returns null when the key is absent, and casting null to string is
            // allowed, so the dialog then has no custom title.
            string title = (string)Application.Current.TryFindResource(PresetDialogTitleKey);

            OpenFileDialog dlg = new OpenFileDialog
            {
                Filter = PresetFileFilter,
                Title = title,
                InitialDirectory = initialDirectory,
                FileName = OpenPresetDefaultFileName,
            };

            bool? result = dlg.ShowDialog();

            string ChosenFile;

            // ShowDialog gives false or null when the user cancels, and the method then leaves the
            // current presets untouched.
            if (result == true && !String.IsNullOrEmpty(dlg.FileName))
            {
                ChosenFile = dlg.FileName;
            }
            else
            {
                return;
            }

            // ClearPresets runs before the load result is known. If the load then gives null or an
            // empty list, the method returns without selecting a preset, raising
            // PresetLibraryChanged or logging the import.
            ClearPresets();

            List<Preset> presets = _parameterProvider.LoadPresetFile(ChosenFile);

            if (presets == null)
                return;

            if (presets.IsEmpty())
                return;

            foreach (Preset item in presets)
            {
                _presets.Add(item);
            }

            // The first imported preset becomes the selected one.
            ChangeSelectedPreset(_presets.First());

            if (PresetLibraryChanged != null)
                PresetLibraryChanged(this, EventArgs.Empty);

            Logger.Log(string.Format(PresetsImportedMessage, ChosenFile), Level.Info, "");
        }

        #endregion

        #region ExportPresetFileCommandMethod

        private void ExportPresetFile()
        {
            // The warning is logged before the dialog opens, so it is written even when the user
            // cancels.
            Logger.Log(ExportPresetsMessage, Level.Warning, "");

            string title = (string)Application.Current.TryFindResource(PresetDialogTitleKey);

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = ExportPresetDefaultFileName;
            dlg.Filter = PresetFileFilter;
            dlg.Title = title;

            bool? result = dlg.ShowDialog();

            if (result == true)
            {
                // The export runs through StartNewTask. The lambda reads dlg.FileName when the
                // task runs, and the handler returns without waiting for the export.
                HelperMethods.StartNewTask(() => _parameterProvider.ExportLibrary(dlg.FileName), null);
            }
        }

        #endregion

        #region CreateNewPresetCommandMethod

        private void CreateNewPreset(string presetName = null)
        {
            var name = presetName;

            // The name is chosen in this order: the explicit argument, then _newName if it is
            // non-empty, then the localized base name plus the separator and the current time in
            // NewPresetDateFormat.
            if (name == null)
            {
                if (!String.IsNullOrEmpty(_newName))
                    name = _newName;
                else
                    name = (Application.Current.TryFindResource(NewPresetNameKey) as string) +
                            NewPresetNameSeparator +
                            DateTime.Now.ToString(NewPresetDateFormat);
            }

            // The clash check ignores case, so a new name "Default" collides with an existing
            // "default" and is passed to GenerateUniqueName.
            var wantedPreset = PresetNames.FirstOrDefault(x => string.Equals(x, name, StringComparison.OrdinalIgnoreCase));
            if (wantedPreset != null)
                name = HelperMethods.GenerateUniqueName(name, PresetNames, StringComparison.OrdinalIgnoreCase);

            var metadata = new PresetMetadata(name);
            // DistanceUnits gets the enum's default, which is its zero value.
            metadata.DistanceUnits = default(DistanceUnits);
            var preset = new Preset(metadata);
            _presets.Add(preset);
            ChangeSelectedPreset(preset);
            // A new preset is saved as soon as it is created. DuplicatePreset has no such call.
            _parameterProvider.SavePreset(preset);

            // Clears the name input, so the next creation with no argument falls back to the value
            // from _newName or the generated name.
            PresetNewName = string.Empty;

            if (PresetLibraryChanged != null)
                PresetLibraryChanged(this, EventArgs.Empty);
        }

        #endregion

        #region SavePresetCommandMethod

        private void SavePreset()
        {
            Preset currentPreset = SelectedPreset;
            if (currentPreset != null)
            {
                _parameterProvider.SavePreset(currentPreset);
            }
        }

        #endregion

        #region DuplicatePresetCommandMethod

        private void DuplicatePreset()
        {
            Preset currentPreset = SelectedPreset;

            if (currentPreset == null)
                return;

            // The source name is made unique against PresetNames with a case-insensitive
            // comparison, so the copy never shares a name with a listed preset.
            string newName = HelperMethods.GenerateUniqueName(currentPreset.Metadata.Name, PresetNames, StringComparison.OrdinalIgnoreCase);

            Preset duplicatedPreset = new Preset(currentPreset, newName);
            _presets.Add(duplicatedPreset);
            ChangeSelectedPreset(duplicatedPreset);

            // Only the duplicate path raises a property change for the preset list, in addition to
            // the library event.
            RaisePropertyChanged(PresetListPropertyName);

            if (PresetLibraryChanged != null)
                PresetLibraryChanged(this, EventArgs.Empty);
        }

        #endregion

        #region DeletePresetCommandMethod

        private void DeletePreset()
        {
            // The preset to delete comes from the view's current item, not from SelectedPreset.
            Preset currentPreset = AllPresetsView.CurrentItem as Preset;

            if (currentPreset == null)
                return;

            // A failed storage delete is only logged. The preset is still removed from the list
            // below.
            if (!_parameterProvider.DeletePreset(currentPreset))
                Logger.Log(string.Concat(DeletePresetFailedMessage, currentPreset.Metadata.Name), Level.Error, "");

            int index = _presets.IndexOf(currentPreset);
            // The position is read before RemoveAt, so ChangeSelectedPreset gets the removed
            // item's old position. For example, deleting the item at position 2 of 5 passes 2.
            int currentPosition = AllPresetsView.CurrentPosition;

            _presets.RemoveAt(index);

            ChangeSelectedPreset(currentPosition);

            if (PresetLibraryChanged != null)
                PresetLibraryChanged(this, EventArgs.Empty);
        }

        #endregion

        #region PresetApplyForEach

        private void ShowApplyForEachWindow(object parameter)
        {
            // The dialog's view model is resolved on first use and reused for later openings.
            if (_presetApplyForEachViewModel == null)
                _presetApplyForEachViewModel = ServiceLocator.Current.GetInstance<PresetApplyForEachViewModel>();

            // CloseTrigger is reset before every showing, because the same view model instance is
            // shared across openings.
            _presetApplyForEachViewModel.CloseTrigger = false;

            chPresetApplyForEachWindow frm = new chPresetApplyForEachWindow();

            Window presetLibraryView = Application.Current.Windows.OfType<PresetsLibraryView>().FirstOrDefault();
            frm.Owner = presetLibraryView;
            frm.DataContext = _presetApplyForEachViewModel;

            // The dialog is sized and placed from the library window's measured rectangle.
            WindowInfo info = presetLibraryView.GetWindowInfo();

            double widthScale = _clientVisualState.DpiScaleX;
            double heightScale = _clientVisualState.DpiScaleY;

            // Each size is the owner's size times the dialog ratio times the DPI scale, capped at
            // the dialog maximum times the same scale. For example, a width of 1000 with ratio 0.5
            // and scale 1.25 gives 625, which stays below a cap of 600 × 1.25 = 750.
            double height = info.rcWindow.Height * chPresetApplyForEachWindow.HeightRatio * heightScale;
            double width = info.rcWindow.Width * chPresetApplyForEachWindow.WidthRatio * widthScale;

            if (height > chPresetApplyForEachWindow.MaximumDialogHeight * heightScale)
            {
                frm.MaxHeight = chPresetApplyForEachWindow.MaximumDialogHeight * heightScale;
                frm.Height = chPresetApplyForEachWindow.MaximumDialogHeight * heightScale;
            }
            else
            {
                frm.MaxHeight = height;
                frm.Height = height;
            }

            if (width > chPresetApplyForEachWindow.MaximumDialogWidth * widthScale)
            {
                frm.MaxWidth = chPresetApplyForEachWindow.MaximumDialogWidth * widthScale;
                frm.Width = chPresetApplyForEachWindow.MaximumDialogWidth * widthScale;
            }
            else
            {
                frm.MaxWidth = width;
                frm.Width = width;
            }

            // Horizontally the dialog is centred. Vertically the free space is divided by 1.4
            // instead of 2, so for an owner height of 800 and dialog height of 400 the offset is
            // about 286 rather than 200, placing it below centre.
            frm.Left = info.rcWindow.Left + (info.rcWindow.Width * widthScale - frm.Width) / 2d;
            frm.Top = info.rcWindow.Top + (info.rcWindow.Height * heightScale - frm.Height) / 1.4;

            // The handler is attached only while the modal dialog is open and detached once
            // ShowDialog returns, so repeated openings do not stack subscriptions.
            _presetApplyForEachViewModel.OnReplaceParameters += ReplaceParametersHandler;
            frm.ShowDialog();
            _presetApplyForEachViewModel.OnReplaceParameters -= ReplaceParametersHandler;

            // Detaching the data context and owner releases the window's links to the shared view
            // model and the library window.
            frm.DataContext = null;
            frm.Owner = null;

            // The apply-for-each button state is reset after the dialog closes.
            BtnApplyForEachState = false;
        }
        #endregion

        #region FirstItemCmdMethod

        private static void FirstItem(object obj)
        {
            if (obj == null)
                return;
            Selector selector = (Selector)obj;
            // Selects the first item, or clears the selection with -1 when the list is empty.
            selector.SelectedIndex = selector.Items.Count > 0 ? 0 : -1;
        }
        #endregion

        #region PreviousItemCmdMethod

        private static void PreviousItem(object obj)
        {
            if (obj == null)
                return;
            Selector selector = (Selector)obj;
            // At index 0, or with no selection (-1), the index stays where it is.
            selector.SelectedIndex = selector.SelectedIndex > 0 ? selector.SelectedIndex - 1 : selector.SelectedIndex;
        }
        #endregion

        #region NextItemCmdMethod

        private static void NextItem(object obj)
        {
            if (obj == null)
                return;
            Selector selector = (Selector)obj;
            // On the last item the index stays put. With no selection and some items, -1 moves to
            // 0. With an empty list, -1 equals Count - 1, so it stays -1.
            selector.SelectedIndex = selector.SelectedIndex != selector.Items.Count - 1 ? selector.SelectedIndex + 1 : selector.SelectedIndex;
        }
        #endregion

        #region LastItemCmdMethod

        private static void LastItem(object obj)
        {
            if (obj == null)
                return;
            Selector selector = (Selector)obj;
            // With an empty list the index is set to 0, not -1.
            selector.SelectedIndex = selector.Items.Count > 0 ? selector.Items.Count - 1 : 0;
        }
        #endregion

        #region OnPresetNameGotFocusMethod

        private void OnPresetNameGotFocus(RoutedEventArgs obj)
        {
            TextBox tb;

            // Only focus events raised by a TextBox record a name. Other sources leave
            // _presetNameBeforeEdit unchanged.
            if (obj.OriginalSource is TextBox)
            {
                tb = (TextBox)obj.OriginalSource;

                _presetNameBeforeEdit = tb.Text;
            }
        }
        #endregion

        #endregion
    }
    #endregion

}
