/*
 * Reacts to preset-library UI events by opening the apply-for-each dialog sized from the library
 * window, handling the rename and new-name boxes through their bindings, and loading, moving and
 * applying presets. Preset changes go through oxyfuelPresetImportExportService, and GetPreset and
 * MovePreset run their work through the UI dispatcher. Renaming depends on GotFocus storing
 * presetNameBeforeEdit before LostFocus uses it as the old name. A validated new name is moved to
 * the end of PresetsNamesHistory, which is capped at HistoryMaxCount, before a named preset is
 * created. FetchFirstPreset refills presetLibrary and passes its first entry to GetPreset.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Threading;
using Oxyfuel.Models;
using Oxyfuel.Views.PresetLibraryWindow;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using Shared.Core;

namespace Oxyfuel.ViewModels
{
    public partial class OxyfuelPresetViewModel : ViewModelBase
    {
        #region Methods

        private void ApplyToEachBtnClick()
        {
            // The dialog view model is resolved from the container once and cached in the field,
            // but it is re-initialized every time the dialog opens.
            if (presetApplyForEachViewModel == null)
            {
                presetApplyForEachViewModel = SimpleIoc.Default.GetInstance<OxyfuelPresetApplyForEachViewModel>();
            }
            presetApplyForEachViewModel.Initialize(false);

            var dialog = new chPresetApplyForEachWindow();
            // The first open PresetLibraryWindow owns the dialog, and that window's rectangle is
            // the basis for the dialog's size and position.
            var libraryWindow = Application.Current.Windows.OfType<PresetLibraryWindow>().FirstOrDefault();
            dialog.Owner = libraryWindow;
            dialog.DataContext = presetApplyForEachViewModel;

            var info = libraryWindow.GetWindowInfo();
            var scaleX = clientVisualState.DpiScaleX;
            var scaleY = clientVisualState.DpiScaleY;
            // Example: with a 1000-unit-tall window, a ratio of 0.5 and a DPI scale of 1.25, the
            // height is 625, and the cap below is scaled by the same factor.
            var height = info.rcWindow.Height * ApplyForEachHeightRatio * scaleY;
            var width = info.rcWindow.Width * ApplyForEachWidthRatio * scaleX;

            // MaxHeight is set equal to Height so the dialog cannot be resized beyond the computed
            // size; the same pattern is used for width.
            if (height > ApplyForEachMaxHeight * scaleY)
            {
                dialog.MaxHeight = ApplyForEachMaxHeight * scaleY;
                dialog.Height = ApplyForEachMaxHeight * scaleY;
            }
            else
            {
                dialog.MaxHeight = height;
                dialog.Height = height;
            }

            if (width > ApplyForEachMaxWidth * scaleX)
            {
                dialog.MaxWidth = ApplyForEachMaxWidth * scaleX;
                dialog.Width = ApplyForEachMaxWidth * scaleX;
            }
            else
            {
                dialog.MaxWidth = width;
                dialog.Width = width;
            }

            dialog.Left = info.rcWindow.Left + (info.rcWindow.Width * scaleX - dialog.ActualWidth) / 2;
            // Left centers the dialog across the scaled width, while dividing the spare height by
            // 1.4 instead of 2 places it below center; for example, 400 spare units put the top
            // about 286 below the window top.
            dialog.Top = info.rcWindow.Top + (info.rcWindow.Height * scaleY - dialog.ActualHeight) / 1.4;

            // The handler is attached only while the dialog is open and removed after ShowDialog
            // returns, so reopening does not stack handlers on the cached view model.
            presetApplyForEachViewModel.OnReplaceParameters += ReplaceParametersHandler;

            dialog.ShowDialog();

            presetApplyForEachViewModel.OnReplaceParameters -= ReplaceParametersHandler;
            // Clearing DataContext and Owner releases the dialog's references to the cached view
            // model and the library window.
            dialog.DataContext = null;
            dialog.Owner = null;
            BtnApplyForEachState = false;
        }

        void PresetNameTextBox_GotFocus(RoutedEventArgs e)
        {
            var txb = e.Source as TextBox;
            if (txb == null)
                return;

            // The name stored here becomes the old name that LostFocus passes to
            // ReplacePresetName.
            presetNameBeforeEdit = txb.Text;
        }

        void PresetNameTextBox_LostFocus(RoutedEventArgs e)
        {
            var txb = e.Source as TextBox;
            if (txb == null)
                return;

            // Only typing in the focused box renames the preset, using the name stored on
            // GotFocus as the old name; otherwise the box is reset from its binding.
            if (txb.IsFocused)
            {
                oxyfuelPresetImportExportService.ReplacePresetName(SelectedPreset, true, presetNameBeforeEdit, txb.Text);
                SelectedPreset.Metadata.Name = txb.Text;
                defaultFocusedElement.Focus();
            }
            else
            {
                // UpdateTarget drops the typed text by reloading the box from its bound source.
                var bindingExpression = txb.GetBindingExpression(TextBox.TextProperty);
                if (bindingExpression != null)
                {
                    bindingExpression.UpdateTarget();
                }
            }
            RaisePropertyChanged(() => PresetNewName);
        }

        /// <summary>
        /// Throws if the box has no Text binding, and a non-TextBox argument fails at the cast;
        /// while validation reports an error, the source stays untouched and false is returned.
        /// </summary>
        private static bool UpdateIfValid(object txb)
        {
            var bindingExpression = ((TextBox)txb).GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression == null)
            {
                throw new InvalidOperationException();
            }
            if (bindingExpression.HasError)
            {
                return false;
            }
            bindingExpression.UpdateSource();
            return true;
        }

        void MoveFocusIfValid(TextBox txb)
        {
            // Null or unbound boxes are ignored, and a box with a validation error keeps focus.
            var bindingExpression = txb != null ? txb.GetBindingExpression(TextBox.TextProperty) : null;
            if (bindingExpression == null)
                return;
            if (!bindingExpression.HasError)
            {
                defaultFocusedElement.Focus();
            }
        }

        void CbbNewName_LostFocus(RoutedEventArgs e)
        {
            // A plain TextBox only has its text committed, while an AutoCompleteBox also records
            // in NewNameIsValid whether the committed value passed validation.
            var c = e.Source as AutoCompleteBox;
            if (c == null)
            {
                var t = e.Source as TextBox;
                if (t == null)
                    return;
                var b = t.GetBindingExpression(TextBox.TextProperty);
                if (b != null)
                    b.UpdateSource();
                return;
            }

            var cb = c.GetBindingExpression(AutoCompleteBox.TextProperty);
            if (cb == null)
                return;
            cb.UpdateSource();
            NewNameIsValid = !cb.HasError;
        }

        void CbbNewName_TextChanged(RoutedEventArgs e)
        {
            var c = e.Source as AutoCompleteBox;
            var b = c != null ? c.GetBindingExpression(AutoCompleteBox.TextProperty) : null;
            if (b == null)
                return;
            // Text that fails validation leaves PresetNewName empty, and GetPreset then skips
            // applying. NewNameIsValid resets to true on each edit until the next LostFocus
            // re-checks it.
            PresetNewName = b.HasError ? string.Empty : c.Text;
            RaisePropertyChanged(() => PresetNewName);
            NewNameIsValid = true;
        }

        void CbbNewName_KeyDown(KeyEventArgs e)
        {
            if (e.Key != Key.Return)
                return;
            var c = e.Source as AutoCompleteBox;
            if (c == null)
                return;
            // When the drop-down has a selected suggestion, the Return key is left to the box so
            // it can pick that item.
            if (c.IsDropDownOpen && c.SelectedItem != null)
                return;

            CbbNewName_ValidateName(c);
        }

        void CbbNewName_ValidateName(AutoCompleteBox e)
        {
            var b = e.GetBindingExpression(AutoCompleteBox.TextProperty);
            if (b == null)
            {
                return;
            }
            if (String.IsNullOrEmpty(e.Text))
            {
                return;
            }
            if (b.HasError)
            {
                return;
            }
            // An existing name moves to the end, and otherwise the oldest entry is dropped once
            // the list is full. Example: with a cap of 5 and A–E stored, F gives B–F, while C
            // gives A, B, D, E, C.
            if (PresetsNamesHistory.Contains(e.Text))
            {
                PresetsNamesHistory.Remove(e.Text);
            }
            else if (PresetsNamesHistory.Count >= HistoryMaxCount)
            {
                PresetsNamesHistory.RemoveAt(0);
            }
            PresetsNamesHistory.Add(e.Text);
            CreateNamedPreset(e.Text);
            RaisePropertyChanged(() => PresetNewName);
            defaultFocusedElement.UpdateLayout();
        }

        #region EnumFilter

        /// <summary>
        /// The two filter callbacks differ only in the flag passed to ReplaceAParam.
        /// </summary>
        void EnumF_Tick(Enum e)
        {
            ReplaceAParam(e, false);
        }

        void EnumF_Own(Enum e)
        {
            ReplaceAParam(e, true);
        }

        #endregion

        internal void GetPreset(OxyPreset preset)
        {
            if (preset == null)
                throw new ArgumentNullException(nameof(preset));
            // The null check runs on the caller's thread, and the rest is dispatched to the UI
            // thread. Exceptions are logged and not rethrown, so _presetApplied is set only after
            // ApplySelectedPreset returns.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                try
                {
                    var name = PresetNewName;
                    if (!String.IsNullOrEmpty(name))
                    {
                        SavePresetHistory();
                        if (OxyfuelMain.Instance.IsInternetConnected == false)
                        {
                            name += " - (offline version)";
                        }
                        oxyfuelPresetImportExportService.ApplySelectedPreset(preset, new System.Windows.Data.Binding(), new System.Windows.Data.Binding(), name);
                        _presetApplied = true;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log($"OxyfuelPresetViewModel GetPreset exception:{ex}", Logger.Level.Error, "");
                }
            });
        }

        private void MovePreset(int position)
        {
            // -1 is the lowest accepted position. SelectedPreset is read when the queued action
            // runs, not when MovePreset is called.
            if (position < -1)
                throw new ArgumentException(nameof(position));
            DispatcherHelper.CheckBeginInvokeOnUI(() => oxyfuelPresetImportExportService.MovePreset(SelectedPreset, position));
        }

        private void ApplyExecute()
        {
            try
            {
                // Copies OutputFileName from the output directory to the service's OutputFilePath,
                // overwriting any existing file and creating the target directory if needed. All
                // failures are logged instead of thrown.
                string outputDirectory = GetOutputDirectory();
                if (!String.IsNullOrEmpty(outputDirectory) && Directory.Exists(outputDirectory))
                {
                    string source = Path.Combine(outputDirectory, OutputFileName);
                    if (!File.Exists(source))
                    {
                        Logger.Log("Output file " + source + " not found", Logger.Level.Info, "Post-Processing");
                        return;
                    }

                    string target = oxyfuelPresetImportExportService.OutputFilePath;
                    if (!Directory.Exists(Path.GetDirectoryName(target)))
                    {
                        string targetDirectory = Path.GetDirectoryName(target);
                        // GetDirectoryName returns null for a root path, and in that case nothing
                        // is copied.
                        if (targetDirectory == null)
                            return;
                        Directory.CreateDirectory(targetDirectory);
                    }
                    File.Copy(source, target, true);
                }
                else
                {
                    Logger.Log("Can't set output. Try again", Logger.Level.Info, "Post-Processing");
                }
            }
            catch (Exception e)
            {
                Logger.Log(e, Logger.Level.Error, "");
            }
        }

        private void FetchFirstPreset(string path)
        {
            // An empty path throws before the try block, so the caller sees it; later failures are
            // only logged.
            if (String.IsNullOrEmpty(path))
            {
                throw new ArgumentException("Preset library directory not determined", nameof(path));
            }

            try
            {
                Logger.Log($"Reading preset library directory:{path}", Logger.Level.Info, nameof(FetchFirstPreset));

                var presets = oxyfuelPresetImportExportService.GetPresetFromLibrary(path);

                // A null or empty result leaves the current library unchanged and raises no event.
                if (presets == null || presets.IsEmpty())
                    return;

                ClearPresets();
                foreach (var preset in presets)
                {
                    presetLibrary.Add(preset);
                }
                // GetPreset may run its work after PresetLibraryChanged fires, because the apply
                // step is dispatched.
                GetPreset(presetLibrary.First());

                PresetLibraryChanged?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log(ex, Logger.Level.Error, "");
            }
        }

        #endregion
    }
}
