using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.ServiceModel;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using Common;
using Common.Collections;
using Common.Constants;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight.Ioc;
using Shared.Constants;
using Shared.Core;
using Shared.Enumerations;
using Shared.Models;
using Ui.Annotations;
using Ui.Constants;
using Ui.Enumerations;
using Ui.Helpers;
using Ui.Models;
using Ui.Modbus.Models;
using Ui.Network;
using Ui.Persistence;
using Ui.ViewModels;

namespace Ui.Core
{
    public partial class MainCore
    {
        #region Nontrivial delegate and event handlers


        /// <summary>
        /// User wants to close SW or open new PM file.
        /// </summary>
        public void CloseCurrentFile()
        {
            _FileOperations.ClearCurrentFileInfo();
            // The file name went with it (the main window's title shows it).
            OnControlsUpdated(new HashSet<CompositeID> { PMID.FilePathId });

            if (_VisualizationControl != null)
            {
                //also cancel loading submodel file in case it is opened
                _VisualizationControl.CancelLoadModel();
            }

            //removing gcode from Gcode Window
            SimpleIoc.Default.GetInstance<GCodeControlViewModel>().GCodeArray = new List<GCodeString>();
        }

        private void CheckForUpdateHandler(object sender, EventArgs<bool> args)
        {
            HelperMethods.StartNewTask(new Action(CheckForUpdate), null);
        }

        private void CheckForUpdate()
        {
            WebClientService updateChecker = new WebClientService();
            updateChecker.ResultReceived += UpdateFinishedHandler;
            updateChecker.RequestVersionInfo();
        }

        private void UpdateFinishedHandler(object sender,
            EventArgs<WebResult> args)
        {
            // The checker is created per check, so the handler detaches itself to avoid leaving
            // one subscription behind per check.
            if (sender is WebClientService updateChecker)
            {
                updateChecker.ResultReceived -= UpdateFinishedHandler;
            }

            // Content holds either an exception or the raw response text; any other content type
            // falls through and raises no notification.
            Exception exception = args.Data.Content as Exception;
            if (exception != null)
            {
                //there was exception while checking for update
                Logger.LogMessage(exception.Message, Logger.Level.Debug);
                // Errors from requests other than the version request are only logged; listeners
                // are not notified.
                if (args.Data.Type != WebResultType.Version) return;
                SoftwareInfo errorInfo = new SoftwareInfo();
                WebException webException = exception as WebException;
                // The status is used as the name only when the server actually answered; for
                // failures without a response the name stays unset.
                if (webException?.Response != null)
                    errorInfo.Name = webException.Status.ToString();
                OnUpdateAvailable(errorInfo);
            }
            else if (args.Data.Content is string)
            {
                UpdaterDataParser parser = new UpdaterDataParser();
                // The parser is created before this check, but only the version response is
                // parsed; other result types end here without a notification.
                if (args.Data.Type != WebResultType.Version) return;
                List<SoftwareInfo> softwareInfos;
                if (!parser.TryParseVersionJson(
                    (string) args.Data.Content, out softwareInfos))
                {
                    // A null argument tells listeners that the check failed: the answer could not
                    // be read.
                    OnUpdateAvailable(null);
                    return;
                }

                foreach (SoftwareInfo softwareInfo in softwareInfos)
                {
                    // Only the first entry matching this software's name is considered; the loop
                    // ends after it whether or not it leads to an update.
                    if (softwareInfo.Name.Equals(SharedConstants.SoftwareName, StringComparison.OrdinalIgnoreCase))
                    {
                        try
                        {
                            Logger.LogInfo(string.Format("UI_UpdateChecker_UiVersionDetected",
                                softwareInfo.Version));
                            Version assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version;
                            if (Version.Parse(softwareInfo.Version) <= assemblyVersion)
                            {
                                //the app is up to date or newer: an info without a name means no update
                                OnUpdateAvailable(new SoftwareInfo());
                                break;
                            }

                            Dictionary<string, string> LocalizedNotes;
                            // let's make sure the assigned values are non-empty
                            // if it is empty, replace it by ReleaseNotesDefault for the given culture

                            if (softwareInfo.NotesTexts.ContainsKey(softwareInfo.Version))
                            {
                                LocalizedNotes = softwareInfo.NotesTexts[softwareInfo.Version];
                                foreach (string supportedCulture in PMConstants.SupportedCultures())
                                {
                                    if (LocalizedNotes.ContainsKey(supportedCulture))
                                    {
                                        if (string.IsNullOrEmpty(LocalizedNotes[supportedCulture]))
                                            LocalizedNotes[supportedCulture] =
                                                (string) Application.Current.FindResource("UpdaterNotesDefault");
                                    }
                                    else
                                    {
                                        LocalizedNotes.Add(supportedCulture,
                                            (string) Application.Current.FindResource("UpdaterNotesDefault"));
                                    }
                                }
                            }
                            else
                            {
                                //if the JSON object isn't there, replace with default message
                                softwareInfo.NotesTexts = new Dictionary<string, Dictionary<string, string>>();
                                Dictionary<string, string> cultureDictionary = new Dictionary<string, string>();
                                foreach (string supportedCulture in PMConstants.SupportedCultures())
                                {
                                    cultureDictionary.Add(supportedCulture,
                                        (string) Application.Current.FindResource("UpdaterNotesDefault"));
                                }

                                //also add the default message
                                softwareInfo.NotesTexts.Add(softwareInfo.Version, cultureDictionary);
                            }

                            // The info is stored before listeners are notified, so handlers of the
                            // event can read it back.
                            _Controls.UpdateInfo = softwareInfo;

                            //inform UpdateLabel and FlyoutDialog
                            OnUpdateAvailable(softwareInfo);
                            // Returning here skips the trailing null notification, so listeners
                            // receive exactly one call per successful check.
                            return;
                        }
// ReSharper disable once CatchAllClause
                        catch (Exception ex)
                        {
                            Logger.Log(ex, Logger.Level.Debug);
                        }

                        //ReSharper disable once RedundantJumpStatement
                        break; //we found our info about the app, exiting loop
                    }
                }

                OnUpdateAvailable(null);
            }
        }


        #endregion

        private void UpdaterHandler(object sender, EventArgs<string> args)
        {
            // The updater path is resolved relative to the parent of the folder holding this
            // assembly, not the folder itself.
            string updaterFilePath = Path.Combine(Directory.GetParent(
                Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)).FullName,
                PMConstants.RelativeUpdaterPath);

            try
            {
                var info = new ProcessStartInfo
                {
                    FileName = updaterFilePath,
                    UseShellExecute = true,
                    Arguments = BuildUpdaterArguments(args.Data, PMConstants.UpdaterFeed())
                };
                // On Windows XP without local admin rights the updater is not started; the user is
                // asked to run as administrator instead.
                if (HelperMethods.IsWinXp() && !HelperMethods.IsLocalAdmin())
                {
                    HelperMethods.ShowMessageDialog(Application.Current.FindResource("TrueAdminModeRequired").ToString(),
                        Application.Current.FindResource("ebus_PleaseRun as admin").ToString(),
                        MessageButtons.OK, MessageBoxImage.Error);
                    return;
                }

                var process = Process.Start(info);
                // The shutdown starts only after the updater process was actually launched; a null
                // process leaves the app running.
                if (process != null)
                    ApplicationShutdown.Start(false);
            }
            catch (System.ComponentModel.Win32Exception ex) when (ex.NativeErrorCode == 1223) // The operation was canceled by the user.
            {
                // Declining the elevation prompt ends up here and is treated as a quiet cancel
                // rather than an error.
                Logger.LogDebug("UpdateCanceled");
            }
// ReSharper disable once CatchAllClause
            catch (Exception E)
            {
                Logger.Log(E, Logger.Level.Error);
                HelperMethods.ShowMessageDialog(Application.Current.FindResource("UI_UpdateChecker_StartingUiUpdater").ToString(),
                    Application.Current.FindResource("FileIsMissing").ToString(),
                    MessageButtons.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Adds up the arguments for the updater, i.e., culture, start and feed
        /// </summary>
        /// <returns>it returns string ID that updater needs.</returns>
        private string BuildUpdaterArguments(object UpdaterArg, object StartupUiArg)
        {
            // The updater takes one JSON object: the start value as the mode, the controller's
            // address, then the culture and feed fragments in the template's last slot.
            return string.Format(PMConstants.ArgTemplate, UpdaterArg, SrvIP,
                "," + string.Format(PMConstants.CultureArg, HelperMethods.CultureToTwoLetterString(CultureInfo.CurrentCulture)) +
                "," + string.Format(PMConstants.FeedArg, StartupUiArg));
        }

        private void ControlsUpdatedHandler(object sender, EventArgs<HashSet<CompositeID>> args)
        {
            // A null set is dropped so listeners never receive a null control list.
            if (args.Data == null) return;
            OnControlsUpdated(args.Data);
        }

        private void DistanceUnitsUpdatedHandler(object sender, DistanceUnitsUpdatedEventArgs args)
        {
            if (args == null) return;

            // Every listed control is converted from the previous to the next unit before
            // listeners are told, so they read converted values.
            foreach (CompositeID controlId in args.Controls)
            {
                _Controls.SetValue(controlId,
                    _Controls.GetConvertedValue(args.DistanceUnitsPrev,
                        args.DistanceUnitsNext, controlId));
            }

            OnControlsUpdated(args.Controls);
        }

        private void ModbusRegistersReceivedHandler(object sender, EventArgs<HashSet<ModbusRegister>> args)
        {
            OnModbusRegisterUpdated(args.Data);
        }

        static MainCore()
        {
            // Both tokens are new on every run, so they are unique to this process.
            MainCoreToken = Guid.NewGuid();
            MainWindowToken = Guid.NewGuid();
            // The instance is created lazily on first access through the Lazy wrapper.
            _Instance = new Lazy<MainCore>(() => new MainCore());
        }

        private void LoadStartupFile()
        {
            OpenNewFileOneTime(_Controls.StartupArgs[PMConstants.LoadFileArg],
                false);
        }

        /// <summary>
        /// stops receiving gcode
        /// </summary>
        private void StopReceivingGCode()
        {
            _ClientVisualState.ReceivingGCode = false;
        }

#if FOREIGN_FILE_STATE
        // Another design's end-of-file and file-state controls (ControlIDs.CMD, UpdateFileState)
        // that this program does not have; nothing calls these: out of the build.
        /// <summary>
        /// sends native end of file
        /// </summary>
        private void SendNativeEndOfFile()
        {
            double value = _Controls.GetValue(ControlIDs.CMD);
            Logger.LogDebug(string.Format(":CMD-IS2-IV({0}) - native end of file", value));
            // Value 2 is written to the CMD control to signal the native end of file; the log
            // shows the old value and then the new one.
            Logger.LogDebug(string.Format(":CMD-IS2-IV({0}) - set native end of file", 2d));
            SendControl(new ControlAction(ControlIDs.CMD, 2));
        }

        /// <summary>
        /// marks the file as being processed
        /// </summary>
        private void StartFileProcessing()
        {
            _ClientVisualState.FileLoadingStage = FileOpeningStage.Processing;
            // The stage is set first so that UpdateFileState reflects the processing stage.
            UpdateFileState();
        }
#endif
    }
}
