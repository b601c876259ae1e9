/*
 * Backs the update-available dialog. The constructor takes the shared PmControls from the default
 * SimpleIoc container, picks the release notes for the held version in the configured default
 * language, and wires the three relay commands. The bound properties read update info and settings
 * from the controls each time they are asked. UpdateAtStartup writes straight into the client
 * settings. The close and start commands both expect the dialog Window as their parameter and end
 * it with a DialogResult for the caller.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using Ui.Core;
using Ui.Views;

namespace Ui.ViewModels
{
    public class UpdateAvailableViewModel : ViewModelBase
    {
        readonly PmControls _controls;
        readonly string m_ReleaseNotes;

        /// <summary>
        /// Shows the update the controls hold, with its notes in the language of the client.
        /// </summary>
        public UpdateAvailableViewModel()
        {
            _controls = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<PmControls>();

            var info = _controls.UpdateInfo;
            // The two-letter code is the key into the notes dictionary for the version.
            string culture = Common.Helpers.Methods.HelperMethods.CultureToTwoLetterString(_controls.ClientSettings.System.DefaultLanguage);
            Dictionary<string, string> notes;
            // ReleaseNotes stays null when UpdateInfo, its notes table, the entry for its Version
            // or the entry for this language is missing.
            if (info?.NotesTexts != null && info.NotesTexts.TryGetValue(info.Version, out notes))
            {
                notes.TryGetValue(culture, out m_ReleaseNotes);
            }

            _BrowseReleaseNotesCommand = new GalaSoft.MvvmLight.Command.RelayCommand(BrowseReleaseNotes);
            m_CloseAndContinueCommand = new GalaSoft.MvvmLight.Command.RelayCommand<object>(CloseAndContinue);
            m_StartUpdateCommand = new GalaSoft.MvvmLight.Command.RelayCommand<object>(StartUpdate);
        }

        public string UpdateAvailableMessage
        {
            get
            {
                if (_controls.UpdateInfo != null)
                {
                    // The resource must be a format string whose {0} takes the version, and
                    // FindResource throws if the key is not found.
                    return string.Format((string) Application.Current.FindResource("UpdateAvailableMessage"),
                                         _controls.UpdateInfo.Version);
                }
                return string.Empty;
            }
        }

        public string ReleaseNotes { get { return m_ReleaseNotes; } }

        /// <summary>
        /// The null-conditional lets this be bound safely while no update info is held, giving
        /// false.
        /// </summary>
        public bool FullNotesAvailable { get { return (!String.IsNullOrEmpty(_controls.UpdateInfo?.NotesPath)); } }

        /// <summary>
        /// Reads and writes the inverse of AutoUpdateOff; change notification fires only when the
        /// value actually changes.
        /// </summary>
        public bool UpdateAtStartup
        {
            get { return !_controls.ClientSettings.System.AutoUpdateOff; }
            set
            {
                // Assigning the current value returns early, so neither the setting is written nor
                // a notification raised.
                if (_controls.ClientSettings.System.AutoUpdateOff == !value)
                    return;
                _controls.ClientSettings.System.AutoUpdateOff = !value;
                RaisePropertyChanged("UpdateAtStartup");
            }
        }

        readonly ICommand _BrowseReleaseNotesCommand;
        public ICommand BrowseReleaseNotesCommand { get { return _BrowseReleaseNotesCommand; } }

        void BrowseReleaseNotes()
        {
            // Relies on UpdateInfo being set. An empty path makes the command do nothing.
            if (String.IsNullOrEmpty(_controls.UpdateInfo.NotesPath)) return;

            var process = new Process();
            process.StartInfo.UseShellExecute = true;
            // The parts are joined without a separator, so NotesPath must end with one. Shell
            // execute opens the file with its associated program.
            process.StartInfo.FileName = _controls.UpdateInfo.NotesPath + @"ReleaseNotes" +
                                         Constants.PMConstants.CurrentReleaseNotesExtension;
            process.Start();
        }

        readonly ICommand m_CloseAndContinueCommand;
        public ICommand CloseAndContinueCommand { get { return m_CloseAndContinueCommand; } }
        static void CloseAndContinue(object owner)
        {
            // A parameter that is not a Window throws InvalidCastException. Setting DialogResult
            // works only on a window shown with ShowDialog; otherwise WPF throws.
            var window = (Window)owner;
            window.DialogResult = false;
            window.Close();
        }

        readonly ICommand m_StartUpdateCommand;
        public ICommand StartUpdateCommand { get { return m_StartUpdateCommand; } }
        /// <summary>
        /// DialogResult true means the caller starts the update; false (CloseAndContinue) means it
        /// keeps the current version.
        /// </summary>
        static void StartUpdate(object owner)
        {
            var window = (Window)owner;
            window.DialogResult = true;
            window.Close();
        }

    }
}
