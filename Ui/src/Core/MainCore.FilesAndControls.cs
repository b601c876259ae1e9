using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Common.Collections;
using Shared.Core;
using Shared.Enumerations;
using Shared.Models;
using Ui.Constants;
using Ui.Enumerations;
using Ui.Models;
using Ui.Persistence.FileEvents;
using Ui.ViewModels;
using Ui.Views;
using VisualizationControl;

namespace Ui.Core
{
    public partial class MainCore
    {
        #region Private Methods

        private void OpenRecentFile(GCodeControlViewModel gCodeControlViewModel)
        {
            // With a controller link, the controller is told the file may be closed, and ReadyClosed is reset.
            if (_controller != null)
            {
                _controller.PrepareFileReadyToClose();
                ReadyClosed = false;
            }
            var recentFilesViewModel = new RecentFilesViewModel();
            if (_ClientVisualState.IsVerticalWindow)
            {
                var recentFilesView = new VerticalRecentFilesView
                {
                    DataContext = recentFilesViewModel
                };
                // The view model's result closes the window with it.
                recentFilesViewModel.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == nameof(RecentFilesViewModel.DialogResult))
                        recentFilesView.DialogResult = recentFilesViewModel.DialogResult;
                };
                recentFilesView.Owner = Application.Current.MainWindow;
                recentFilesView.ShowInTaskbar = false;
                recentFilesView.ShowDialog();
                bool? dialogResult = recentFilesView.DialogResult;
                // ShowDialog blocks until the dialog closes. A true DialogResult means the user
                // confirmed a choice, while false or null means it was cancelled.
                if (dialogResult == true)
                {
                    // Confirming with an empty selection opens nothing.
                    if (string.IsNullOrEmpty(recentFilesViewModel.SelectedFile.CutName))
                        return;
                    gCodeControlViewModel.RecentFileSelected = recentFilesViewModel.SelectedFile.CutName;
                    OpenNewFileNowOrScheduled(recentFilesViewModel.SelectedFile.CutName, false);
                }
            }
            else
            {
                var recentFilesView = new RecentFilesView
                {
                    DataContext = recentFilesViewModel
                };
                recentFilesViewModel.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == nameof(RecentFilesViewModel.DialogResult))
                        recentFilesView.DialogResult = recentFilesViewModel.DialogResult;
                };
                recentFilesView.Owner = Application.Current.MainWindow;
                recentFilesView.ShowInTaskbar = false;
                recentFilesView.ShowDialog();
                bool? dialogResult = recentFilesView.DialogResult;
                if (dialogResult == true)
                {
                    if (string.IsNullOrEmpty(recentFilesViewModel.SelectedFile.CutName))
                        return;
                    gCodeControlViewModel.RecentFileSelected = recentFilesViewModel.SelectedFile.CutName;
                    OpenNewFileNowOrScheduled(recentFilesViewModel.SelectedFile.CutName, false);
                }
            }
        }

        private void OpenFromDisk(GCodeControlViewModel gCodeControlViewModel)
        {
            _controller.PrepareFileReadyToClose();
            ReadyClosed = false;
            OpenNewFileNowOrScheduled(gCodeControlViewModel.DroppedGCodeFilename, false);
        }

        private void OpenDroppedText(GCodeControlViewModel gCodeControlViewModel)
        {
            try
            {
                _controller.PrepareFileReadyToClose();
                ReadyClosed = false;

                // Empty dropped text is logged and nothing is opened, but the window above has
                // already been closed.
                if (string.IsNullOrEmpty(gCodeControlViewModel.DroppedGCodeText))
                {
                    Logger.LogMessage(Common.Resources.Language.clientSomeProblems, Shared.Core.Logger.Level.Warn);
                    return;
                }
                string tempDirectoryPath = Path.Combine(_Controls.WorkingDirectory, PMConstants.ClientTempDirectoryPath);
                string tempFilePath = Path.Combine(tempDirectoryPath, PMConstants.ClientTempGcodeFileName);
                // A fixed temp file name is reused for dropped text, so any earlier copy is
                // deleted first. FileMode.CreateNew would throw if the file still existed.
                if (File.Exists(tempFilePath))
                    File.Delete(tempFilePath);
                if (!Directory.Exists(tempDirectoryPath))
                    Directory.CreateDirectory(tempDirectoryPath);
                using (var fileStream = new FileStream(tempFilePath, FileMode.CreateNew))
                {
                    // Dropped text is written as ASCII, so any non-ASCII character becomes '?'.
                    using (var writer = new StreamWriter(fileStream, Encoding.ASCII))
                    {
                        writer.Write(gCodeControlViewModel.DroppedGCodeText);
                    }
                }
                OpenNewFileNowOrScheduled(tempFilePath, false);
            }
            catch (Exception ex)
            {
                Logger.Log(ex, Shared.Core.Logger.Level.Error);
            }
        }

        private void OpenFileAtStartup()
        {
            if (_Controls.StartupArgs == null)
                return;
            if (!_Controls.StartupArgs.ContainsKey(PMConstants.LoadFileArg))
                return;
            // The startup file is opened on a separate task, and only when the load-file argument
            // is present.
            Common.Helpers.Methods.HelperMethods.StartNewTask(LoadStartupFile, null);
        }

        private void OpenNewFileOneTime(string path, bool secondAttempt = false)
        {
            if (string.IsNullOrEmpty(path))
                return;
            string fullUri = path;
            if (!File.Exists(fullUri))
            {
                if (secondAttempt)
                    return;
                // A missing path is retried once against the folder holding the executing
                // assembly, so relative startup paths resolve from the install folder.
                // secondAttempt stops the recursion after that retry.
                fullUri = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), path);
                OpenNewFileOneTime(fullUri, true);
                return;
            }
            OpenNewFileNowOrScheduled(fullUri, false);
        }

        private void OpenNewFileNowOrScheduled(string newFilename, bool ignoreCache)
        {
            if (string.IsNullOrEmpty(newFilename))
            {
                Logger.LogWarn(Common.Resources.Language.clientSomeProblems);
                _MainWindowViewModel.ShowClientWarning(string.Format(Common.Resources.Language.someProblems,
                    Common.Resources.Language.clientWarning));
                return;
            }
            // A missing file produces a warning and no load. Loading runs on a separate task so
            // the UI thread is not blocked.
            if (!File.Exists(newFilename))
            {
                Logger.LogWarn(Common.Resources.Language.fileNotFound + ": " + newFilename);
                _MainWindowViewModel.ShowClientWarning(string.Format(Common.Resources.Language.someProblems,
                    Common.Resources.Language.clientWarning));
            }
            else
            {
                Common.Helpers.Methods.HelperMethods.StartNewTask(
                    () => LoadFileAndDrawVisual(newFilename, ignoreCache), null);
            }
        }

        #endregion

        #region Helper Methods to Update Controls

        private void OnFileLoadingStarted(object sender, FileLoadingEventArgs e)
        {
            _ClientVisualState.ReceivingGCode = true;
            _ClientVisualState.FileLoadingStage = FileOpeningStage.Loading;
            // A file that is still loaded is closed before the new one's controls are reset, so
            // the old file's state does not mix with the new one.
            if (_FileOperations.FileLoaded)
                CloseCurrentFile();
            // The file name is stored here so OnFileLoaded can read it back and add it to the
            // recent list.
            _Controls.SetStringValue(PMID.FilePathId, e.FileName);
            Ui.Helpers.UtilityMethods.RunInDispatcherThread(ResetFileControls);
        }

        private void OnFileLoaded(object sender, FileLoadedEventArgs e)
        {
            if (e.Success)
            {
                // The controller is told of the loaded file (FileReady); it asks for the content
                // by its hash (FileNeeded). While the link is down, ConnectionStatus_Changed tells
                // it once connected.
                if (_Controls.Available)
                    FileOperations_GCodeSentBlock(this, new FileParameters { SendRequested = true });
                // Only a successful load goes into the recent list and resets the line cursor. The
                // visualization is refreshed either way.
                AddFileToRecentFiles(_Controls.GetStringValue(PMID.FilePathId));
                _GCodeControlViewModel.CurStringNumber = 0;
                _GCodeControlViewModel.GCodeArray = _Controls.CurrentFile.Lines;
                // For files with at least MaxGcodeLinesCountForReduceVisQuality lines, quality is
                // forced to Low and the user is warned. When quality is already Low, no warning is
                // shown.
                if (_Controls.CurrentFile.LinesCount >=
                    PMConstants.MaxGcodeLinesCountForReduceVisQuality &&
                    !_PreviewControlViewModel.VisualizationQuality.Equals(
                        VisualizationUserControl.VisualizationQuality.Low))
                {
                    _MainWindowViewModel.ShowClientWarning(string.Format(Common.Resources.Language.someProblems,
                        Common.Resources.Language.clientWarningControlsFilePath));
                    _PreviewControlViewModel.VisualizationQuality =
                        VisualizationUserControl.VisualizationQuality.Low;
                }
            }
            Ui.Helpers.UtilityMethods.RunInDispatcherThread(RefreshVisualization);
        }

        private void AddFileToRecentFiles(string recentFile)
        {
            if (string.IsNullOrEmpty(recentFile))
                return;
            _Controls.ClientSettings.File.RecentFilesManager.AddRecentFile(recentFile);
        }

#if FOREIGN_ICONS_OVERLAY
        // Another program's icon overlay; nothing calls this: out of the build.
        private void AddIconsOverlay(TextBox textBox)
        {
            IconsOverlay.SetThumb(textBox, true);
        }
#endif

        /// <summary>
        /// The value is stored before the change event is raised, so handlers that read it back see
        /// the new value.
        /// </summary>
        private void SetControlState(CompositeID id, double value)
        {
            _Controls.SetValue(id, value);
            NotifyServer(new ControlAction(id, value));
        }

        private void SetControlState(CompositeID id, string value)
        {
            _Controls.SetStringValue(id, value);
            NotifyServer(new ControlAction(id, value));
        }

        #endregion

        public void HandleChangedControlsList(List<Models.ControlChangeInfo> controlsList)
        {
            // With no ControlsUsed list every update is dropped, and OnControlsUpdated is not
            // raised.
            if (_Controls.ControlsUsed == null) return;
            DistanceUnits clientUnits = _Controls.ClientSettings.System.DistanceUnits;
            // A HashSet keeps each id only once, even if the batch holds the same control twice.
            var changedControls = new HashSet<CompositeID>();
            foreach (Models.ControlChangeInfo changeInfo in controlsList)
            {
                var compId = new CompositeID(changeInfo.controlInfo.Type,
                    changeInfo.controlInfo.IndexNumber,
                    changeInfo.controlInfo.UnitConversionNecessary);
                Logger.LogTrace(string.Format(
                    Common.Resources.Language.traceControlIdValue,
                    compId.ControlType, compId.IndexNumber,
                    changeInfo.ControlValue));
                // Updates for controls this client does not use are logged and skipped, so they
                // never reach SetValue or the changed set.
                if (!_Controls.ControlsUsed.Contains(compId))
                {
                    Shared.Core.Logger.LogMessage(
                        string.Format(Common.Resources.Language.notFoundControl,
                            changeInfo.controlInfo.Type,
                            changeInfo.controlInfo.IndexNumber,
                            changeInfo.ControlValue),
                        Shared.Core.Logger.Level.Debug);
                    continue;
                }
                double value = changeInfo.controlInfo.UnitConversionNecessary
                    ? _Controls.ConvertControlValue(DistanceUnits.Metric,
                        clientUnits, changeInfo.ControlValue, false)
                    : changeInfo.ControlValue;
                // The first time a converting control is seen, it is recorded in
                // ControlsInMillimeters and its entry in ControlsUsed is flagged, so later lookups
                // know the value needs converting. The set check keeps repeated updates from
                // adding duplicates.
                if (compId.UnitConversionNecessary &&
                    !_Controls.ControlsInMillimeters.Contains(compId))
                {
                    _Controls.ControlsInMillimeters.Add(compId);
                    // First cannot throw here, because the Contains check above has already shown
                    // that ControlsUsed holds an equal id.
                    _Controls.ControlsUsed.First(info => info.Equals(compId))
                        .UnitConversionNecessary = true;
                }
                _Controls.SetValue(compId, value);
                changedControls.Add(compId);
                if (compId.ControlType.Equals(PMControlType.BinVal))
                {
                    //RELEASE : trace FTP ID
                    Shared.Core.Logger.LogMessage(
                        string.Format(Common.Resources.Language.traceControlIdValue,
                            compId.ControlType, compId.IndexNumber,
                            changeInfo.ControlValue),
                        Shared.Core.Logger.Level.Debug);
                }
                if (compId.Equals(PMID.BtnMachineEnableId))
                    _ClientVisualState.DeviceIsActive =
                        _Controls.IsActive(PMID.BtnMachineEnableId);
                // The platform update runs on a separate task so the loop that applies server
                // values is not blocked.
                if (compId.Equals(PMID.ServerProtocolVersion))
                {
                    Common.Helpers.Methods.HelperMethods.StartNewTask(
                        NotifyProtocolVersionChanged, null);
                }
            }
            // This runs once after the whole batch, so StartNewProcessView is queued at most
            // once per call, even when several LED values changed.
            if (_Controls.GetValue(PMID.LedFileLoadingId) > 0d ||
                _Controls.GetValue(PMID.LedFileProcessingId) > 0d)
                Ui.Helpers.UtilityMethods.RunInDispatcherThread(StartNewProcessView);
            OnControlsUpdated(changedControls);
        }

        private void UpdateCurrentPmState(Models.StrValAction strValAction)
        {
            var changedControls = new HashSet<CompositeID>();
            // String values never take unit conversion, so the id is always built with the flag
            // set to false.
            var compId = new CompositeID(strValAction.ControlInfo.Type,
                strValAction.ControlInfo.IndexNumber, false);
            Logger.LogTrace(string.Format(
                Common.Resources.Language.traceControlIdValue,
                compId.ControlType, compId.IndexNumber,
                strValAction.Value));
            changedControls.Add(compId);
            // A copy is passed to the listeners, so they never share the set built here.
            HashSet<CompositeID> copyChangedControls =
                new HashSet<CompositeID>(changedControls);
            // The id is reported as changed even when it is not in ControlsUsed, but its value is
            // stored only when it is.
            if (_Controls.ControlsUsed != null &&
                _Controls.ControlsUsed.Contains(compId))
            {
                _Controls.SetStringValue(compId, strValAction.Value);
                // Device and server info are matched by IndexNumber alone, regardless of control
                // type.
                if (compId.IndexNumber == PMID.CurDeviceId.IndexNumber)
                    _Controls.CurrentDevice =
                        _XmlConfig.DeviceFactory.CreateParser(strValAction.Value)
                            .ParseDeviceInfo(strValAction.Value);
                // New server settings are parsed from the stored string, then the pin update state
                // is reset to None.
                if (compId.IndexNumber == PMID.SrvConfigId.IndexNumber)
                {
                    _Controls.ServerSettings =
                        _XmlConfig.GetServerConfig(
                            _Controls.GetStringValue(PMID.SrvConfigId));
                    _PinState = PinStateUpdated.None;
                }
                ushort indexNumber = compId.IndexNumber;
                if (indexNumber.Equals(PMID.SrvWarningId.IndexNumber) ||
                    indexNumber.Equals(PMID.SrvErrorId.IndexNumber))
                    OnServerMessageReceived(strValAction);
            }
            OnControlsUpdated(copyChangedControls);
        }
    }
}
