/*
 * Handles naming and adding a user preset, and loading or removing the factory library presets.
 * Name boxes push their text through bindings so validation runs before a name is used. A new
 * preset is added to _presets and _parameterProvider and then selected. A license change loads or
 * removes the factory presets, and the flag ABKIIJLBIBNAIGAKIAHDGGJFIHFEFHBBNALH keeps that from
 * repeating. Both load and remove end by sorting the list, refreshing the view on the UI thread
 * and raising PresetLibraryChanged.
 */
using System.Linq;
using Plasma.Models;
using Plasma.Presets;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Threading;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EvlaRix.Model;
using static Shared.Core.Logger;
using Shared.Core;
using Ui.Core;

namespace Plasma.ViewModels
{
    public partial class PresetViewModel : ViewModelBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddNewPreset(RoutedEventArgs args)
        {
            var textBox = args.Source as TextBox;
            if (textBox == null)
                return;

            // A preset is only created when the box has no validation error; otherwise the else
            // branch pushes the text to the source so the error is shown.
            if (!Validation.GetHasError(textBox))
            {
                // The new preset is built from the currently selected preset and the typed name.
                var preset = new Preset(SelectedPreset, textBox.Text);
                ResetNewName();
                _presets.Add(preset);
                ChangeSelectedPreset(preset);
                _parameterProvider.Add(preset);
                // The name is cleared only after the preset has been created from textBox.Text, so the
                // new preset keeps the typed name.
                PresetNewName = string.Empty;
                PresetLibraryChanged?.Invoke(this, EventArgs.Empty);
                _focusElement.Focus();
            }
            else
            {
                var binding = textBox.GetBindingExpression(TextBox.TextProperty);
                if (binding != null)
                    binding.UpdateSource();
            }

            // An empty property name notifies bound views that every property changed.
            RaisePropertyChanged(string.Empty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MoveFocusIfValid(TextBox textBox)
        {
            var binding = textBox?.GetBindingExpression(TextBox.TextProperty);
            if (binding == null)
                return;

            if (!binding.HasError)
                _focusElement.Focus();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidateNewName(RoutedEventArgs args)
        {
            // An AutoCompleteBox sets NewNameIsValid from its binding; a plain TextBox only pushes
            // its text to the source.
            var autoCompleteBox = args.Source as AutoCompleteBox;
            if (autoCompleteBox == null)
            {
                var textBox = args.Source as TextBox;
                if (textBox == null) return;

                var textBinding = textBox.GetBindingExpression(TextBox.TextProperty);
                if (textBinding != null)
                    textBinding.UpdateSource();
                return;
            }

            var binding = autoCompleteBox.GetBindingExpression(AutoCompleteBox.TextProperty);
            if (binding == null) return;

            binding.UpdateSource();
            NewNameIsValid = !binding.HasError;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdatePresetNewName(RoutedEventArgs args)
        {
            var autoCompleteBox = args.Source as AutoCompleteBox;

            var binding = autoCompleteBox?.GetBindingExpression(AutoCompleteBox.TextProperty);
            if (binding == null) return;

            // An invalid name is stored as empty, yet NewNameIsValid is set true afterwards in
            // both cases.
            PresetNewName = binding.HasError ? string.Empty : autoCompleteBox.Text;
            RaisePropertyChanged(string.Empty);
            NewNameIsValid = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnNewNameKeyDown(KeyEventArgs args)
        {
            if (args.Key != Key.Return)
                return;

            var autoCompleteBox = args.Source as AutoCompleteBox;
            if (autoCompleteBox == null) return;

            // If the drop-down is open and an item is selected, Return is left to pick that
            // suggestion and the names history is not updated.
            if (!autoCompleteBox.IsDropDownOpen || autoCompleteBox.SelectedItem == null)
                UpdateNamesHistory(autoCompleteBox);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnLicenseChanged(object d, EventArgs e)
        {
            // Either the Professional or the PresetLibrary feature is enough to show the library.
            bool licensed = _pmControls.FeatureIsActive(LicenseCode.Professional)
                || _pmControls.FeatureIsActive(LicenseCode.PresetLibrary);

            if (licensed)
            {
                // The flag stops a second load when the license is reported again; likewise
                // removal only runs while the flag is set.
                if (!ABKIIJLBIBNAIGAKIAHDGGJFIHFEFHBBNALH)
                    LoadLibraryPresets();
            }
            else if (ABKIIJLBIBNAIGAKIAHDGGJFIHFEFHBBNALH)
            {
                RemoveLibraryPresets();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadLibraryPresets()
        {
            try
            {
                foreach (var p in DefaultPresets.FactoryPresets)
                {
                    // Factory presets already in the list are skipped, so a repeated load adds no
                    // duplicates.
                    if (_presets.Contains(p)) continue;
                    _presets.Add(p);
                }

                ABKIIJLBIBNAIGAKIAHDGGJFIHFEFHBBNALH = true;
            }
            catch (Exception xx)
            {
                // On failure the flag stays false, so a later license change tries the load again.
                ABKIIJLBIBNAIGAKIAHDGGJFIHFEFHBBNALH = false;
                Logger.Log(xx, Level.Error, "");
            }
            finally
            {
                // Runs on success and on failure, so the view and listeners always see the current
                // list.
                SortAndRefreshPresets();
                PresetLibraryChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveLibraryPresets()
        {
            try
            {
                // Matches are gathered first because _presets cannot be changed while it is being
                // enumerated.
                var o = new HashSet<Preset>();

                foreach (var p in _presets)
                {
                    if (!DefaultPresets.FactoryPresets.Contains(p)) continue;
                    o.Add(p);
                }

                _presets.RemoveAll(n => o.Contains(n));
                ABKIIJLBIBNAIGAKIAHDGGJFIHFEFHBBNALH = false;
            }
            catch (Exception xx)
            {
                // If removal fails the flag stays true, so a later license change tries the
                // removal again.
                ABKIIJLBIBNAIGAKIAHDGGJFIHFEFHBBNALH = true;
                Logger.Log(xx, Level.Error, "");
            }
            finally
            {
                SortAndRefreshPresets();
                PresetLibraryChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SortAndRefreshPresets()
        {
            _presets.Sort();
            // The refresh runs at once when already on the UI thread and is queued to it
            // otherwise.
            DispatcherHelper.CheckBeginInvokeOnUI(AllPresetsView.Refresh);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCurrentPresetChanged(object sender, EventArgs e)
        {
            // The selection flag is set before parameters and commands are refreshed, so both run
            // after it is up to date.
            this.PresetIsSelected = this.AllPresetsView.CurrentItem != null;

            RefreshCuttingParameters();

            UpdateCommands();
        }
    }
}
