/*
 * Loads the preset library into the view model, keeps the selection on the UI thread and copies
 * the selected preset's values into the move and regulation view models. LoadPresets seeds a
 * missing presets file from the default directory, reloads the provider, rebuilds _presets in
 * place, loads each preset's data and selects the preset last used by the Plasma module, falling
 * back to the first one. The other helpers handle UI input: stepping a numeric parameter through
 * reflected properties, pushing valid TextBox text to its source, and keeping a bounded history of
 * names typed for new presets.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Threading;
using Shared.Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Controls;
using Plasma.Enumerations;
using Plasma.Models;
using Common.EventArgs;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using Ui.XmlConfiguration.Client;
using Ui.Models;
using Shared.Enumerations;

namespace Plasma.ViewModels
{
    public partial class PresetViewModel : ViewModelBase
    {
        #region Methods

        internal void LoadPresets()
        {
            // The copy must come before Load so that Load finds a file on first run.
            if (!_parameterProvider.HasPresetsFile)
                CopyDefaultPresets();

            _parameterProvider.Load();
            OnCurrentPresetChanged(null, null);

            bool success;
            List<Preset> presets = _parameterProvider.GetPresets(out success);

            // A failed read is only logged; the method still rebuilds the collection from whatever
            // list GetPresets returned.
            if (!success)
                Logger.Log("Presets could not be loaded.", Logger.Level.Error);

            // The same _presets instance is refilled and its view refreshed once, rather than
            // being replaced.
            _presets.Clear();

            foreach (var preset in presets)
                _presets.Add(preset);
            AllPresetsView.Refresh();

            PresetNewName = string.Empty;

            // With no presets the method returns here, so neither PresetLibraryChanged nor
            // PresetSelected is raised.
            if (_presets.IsEmpty())
                return;

            foreach (var item in _presets)
                _parameterProvider.LoadPreset(item);

            var moduleSettings = _pmControls.ClientSettings.Modules;
            ModuleEntity entity;

            // Without a Plasma module entry the selection is left unchanged, but both events below
            // are still raised.
            if (moduleSettings.Entities.TryGetValue(ModuleType.Plasma, out entity))
            {
                // For example, a LastUsedProcess of "A" selects the preset named "A"; if no name
                // matches, the first preset is used.
                var selected = _presets.FirstOrDefault(p => p.Metadata.Name == entity.LastUsedProcess);

                ChangeSelectedPreset(selected ?? _presets.FirstOrDefault());
            }

            PresetLibraryChanged.Raise(this);
            PresetSelected.Raise(this, new EventArgs<Preset>(SelectedPreset));
        }

        internal void ChangeSelectedPreset(Preset preset)
        {
            if (preset == null)
                throw new ArgumentNullException(@"O argumento 'd' não pode ser nulo.");

            // CheckBeginInvokeOnUI runs at once on the UI thread and otherwise queues the call, so
            // off that thread the selection may not have changed yet when this returns.
            DispatcherHelper.CheckBeginInvokeOnUI(() => ChangeSelectedPreset(preset, false));
        }

        private void ChangeSelectedPreset(int position)
        {
            // Positions of -1 or more are accepted; -2 throws before anything is queued.
            if (position < -1)
                throw new ArgumentException(@"A posição deve ser maior ou igual a -1.");

            DispatcherHelper.CheckBeginInvokeOnUI(() => ChangeSelectedPreset(position, false));
        }

        private void ResetNewName()
        {
            // These change notifications are raised before NewNameIsValid is reset to true.
            RaisePropertyChanged("PropertyName1");
            RaisePropertyChanged("PropertyName2");
            RaisePropertyChanged("PropertyName3");
            RaisePropertyChanged("PropertyName4");
            RaisePropertyChanged("PropertyName5");
            RaisePropertyChanged("PropertyName6");

            NewNameIsValid = true;
        }

        /// <summary>
        /// Copies the default presets file to the machine's presets path.
        /// </summary>
        private void CopyDefaultPresets()
        {
            try
            {
                string directory = Properties.Settings.Default.DefaultPresetsDirectory;

                if (string.IsNullOrEmpty(directory) || !Directory.Exists(directory))
                {
                    Logger.Log("Default presets directory not found.", Logger.Level.Warning);
                    return;
                }

                // The default file is looked up under the same file name as the target presets
                // file.
                string sourceFile = Path.Combine(directory, Path.GetFileName(_parameterProvider.PresetsFilePath));

                if (!File.Exists(sourceFile))
                {
                    Logger.Log("Default presets file not found: " + sourceFile + ".", Logger.Level.Warning);
                    return;
                }

                string targetFile = _parameterProvider.PresetsFilePath;

                if (!Directory.Exists(Path.GetDirectoryName(targetFile)))
                {
                    string targetDirectory = Path.GetDirectoryName(targetFile);

                    // If the target path has no directory part, the method returns without
                    // copying.
                    if (targetDirectory == null)
                        return;

                    Directory.CreateDirectory(targetDirectory);
                }

                // An existing target file is overwritten.
                File.Copy(sourceFile, targetFile, true);
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so LoadPresets still goes on to Load.
                Logger.Log(ex, Logger.Level.Fatal);
            }
        }

        /// <summary>
        /// Item1 is the value property, Item2 its step, Item3 and Item4 the decrease and increase
        /// button flags; value and step must be doubles. With value 2.0, step 0.5 and direction -1,
        /// the new value is 1.5. The type must have an entry in _parameterProperties.
        /// </summary>
        private void StepParameter(CuttingParameterType type, int direction)
        {
            Tuple<PropertyInfo, PropertyInfo, PropertyInfo, PropertyInfo> props;

            _parameterProperties.TryGetValue(type, out props);

            var btnProp = direction < 0 ? props.Item3 : props.Item4;

            try
            {
                btnProp.SetValue(this, true, null);

                var p1 = props.Item1;
                var p2 = props.Item2;

                var value = (double)p1.GetValue(this, null) + (double)p2.GetValue(this, null) * direction;

                p1.SetValue(this, value, null);
            }
            finally
            {
                // UpdateCommands runs on a background task whether or not setting the value
                // succeeded.
                Task.Factory.StartNew(() => UpdateCommands(btnProp));
            }
        }

        /// <summary>
        /// Pushes the text to the binding source only when the binding has no validation error, and
        /// returns whether it did.
        /// </summary>
        private static bool UpdateIfValid(object sender)
        {
            var textBox = (TextBox)sender;
            var be = textBox.GetBindingExpression(TextBox.TextProperty);

            if (be == null)
                throw new InvalidOperationException(@"O valor tem de ter BindingSource ligado.");

            if (be.HasError)
                return false;

            be.UpdateSource();
            return true;
        }

        private void UpdateNamesHistory(AutoCompleteBox c)
        {
            var be = c.GetBindingExpression(AutoCompleteBox.TextProperty);

            if (be == null)
                return;

            if (string.IsNullOrEmpty(c.Text))
                return;

            if (be.HasError)
                return;

            // An existing name is moved to the end; otherwise, when the history is full, the
            // oldest entry at index 0 is dropped. With HistoryMaxCount 3 and [a, b, c], typing d
            // gives [b, c, d], while typing b gives [a, c, b].
            if (PresetsNamesHistory.Contains(c.Text))
                PresetsNamesHistory.Remove(c.Text);
            else if (PresetsNamesHistory.Count >= HistoryMaxCount)
                PresetsNamesHistory.RemoveAt(0);

            PresetsNamesHistory.Add(c.Text);

            // A preset is created only after the name passes the checks above.
            CreateNewPreset(c.Text);
            RaisePropertyChanged("PropertyName7");

            _focusElement.InvalidateVisual();
        }

        private void ApplyPresetParameters()
        {
            // When the preset raises the cutting feed, the feed is set before RegulationSpeedMin;
            // otherwise RegulationSpeedMin is set first.
            if (CuttingFeed > _moveParamsViewModel.CuttingFeed)
            {
                _moveParamsViewModel.CuttingFeed = CuttingFeed;
                _regulationParamsViewModel.RegulationSpeedMin = RegulationSpeedMin;
            }
            else
            {
                _regulationParamsViewModel.RegulationSpeedMin = RegulationSpeedMin;
                _moveParamsViewModel.CuttingFeed = CuttingFeed;
            }

            _moveParamsViewModel.ProbeFeed = ProbeFeed;
            _moveParamsViewModel.ProbeStartHeight = ProbeStartHeight;
            _moveParamsViewModel.PierceHeight = PierceHeight;
            _moveParamsViewModel.PierceDelay = PierceDelay;
            _moveParamsViewModel.CuttingHeight = CuttingHeight;
            _moveParamsViewModel.DurationArcTransfer = DurationArcTransfer;
            _moveParamsViewModel.RapidHeight = RapidHeight;
            _moveParamsViewModel.ProbeRadius = ProbeRadius;
            _moveParamsViewModel.NozzleHeight = NozzleHeight;

            _regulationParamsViewModel.VoltageDesired = VoltageDesired;
            _regulationParamsViewModel.VoltageExcess = VoltageExcess;
            _regulationParamsViewModel.VoltageDivider = VoltageDivider;
            _regulationParamsViewModel.RegulationDelay = RegulationDelay;
            _regulationParamsViewModel.RegulationSpeed = RegulationSpeed;
            _regulationParamsViewModel.SmartBurnHeight = SmartBurnHeight;
            _regulationParamsViewModel.TubeDiameter = TubeDiameter;
            _regulationParamsViewModel.ArcSlowdownRadius = ArcSlowdownRadius;
            _regulationParamsViewModel.ArcSlowdownPercent = ArcSlowdownPercent;
            // SelectedPreset must be non-null here.
            _regulationParamsViewModel.PresetName = SelectedPreset.Metadata.Name;
        }

        #endregion Methods
    }
}
