/*
 * Reacts to notifications from the G-code view model, a peripheral handler, TCP clients and the
 * preview view model by dispatching first on the sender's type and then on the message string.
 * G-code actions open an external editor, a file dialog or a reload through
 * OpenNewFileNowOrScheduled. The editor paths run on new tasks because they wait for the editor
 * process to exit, and after an edit the file is reloaded only if its last write time changed. The
 * 3-D model path starts StartReceiving3DFile on a task, which waits for a port and an initialized
 * preview, then creates a TCP client whose failure notifications come back into
 * HandleNotifications. Each failure notification drops the matching client field and its
 * subscription, so a later start can create a fresh client.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Win32;
using Ui.Helpers;
using Ui.Network;
using Ui.ViewModels;
using VisualizationControl;
using Shared.Models;
using Ui.Controllers.PM;
using static Shared.Core.Logger;

namespace Ui.Core
{
    public partial class MainCore
    {
        /// <summary>
        /// 1 while a start of the 3-D model reception waits for its port and the preview.
        /// </summary>
        private int _Waiting3DModel;

        /// <summary>
        /// Runs on a task started from HandleNotifications. Both early returns happen before the
        /// wait flag is taken, so they never leave a start pending.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartReceiving3DFile()
        {
            Log("Preparing 3D model reception", Shared.Core.Logger.Level.Debug);
            if (_ClientVisualState.VisualDisabled)
            {
                Log("Client is not visualized", Shared.Core.Logger.Level.Debug);
                return;
            }
            if (_VisualizationControl == null)
            {
                Log("Visualization control is not available", Shared.Core.Logger.Level.Debug);
                return;
            }
            // Connecting and the preview's "ready" notification both start the reception; a start
            // that comes while another one waits here is dropped, so one connection is opened.
            if (Interlocked.Exchange(ref _Waiting3DModel, 1) == 1)
                return;
            // Blocks the calling thread, polling every 500 ms with no timeout, until both a
            // positive 3D port is known and visualization is initialized. It is started on a
            // separate task by each caller, so the UI thread is not held here.
            while (File3DPort <= 0 || !_PreviewControlViewModel.IsVisualizationInitialized)
            {
                Thread.Sleep(500);
            }
            // The flag is cleared as soon as the wait ends, before the connection is made. A start
            // that arrives during the reception itself is therefore not dropped: it passes the
            // wait at once and goes on to replace the current client.
            Interlocked.Exchange(ref _Waiting3DModel, 0);
            Log("Listening 3D receiving notifications", Shared.Core.Logger.Level.Debug);
            // Any earlier client is unsubscribed before the new one is created, so the earlier
            // client's later notifications no longer reach HandleNotifications.
            if (_ModelClient != null)
            {
                _ModelClient.NotificationSent -= HandleNotifications;
                _ModelClient = null;
            }
            _ModelClient = new TCPClient();
            _ModelClient.NotificationSent += HandleNotifications;
            // Receiving3DModel is true only for the span of the Receive3DFromServer call below and
            // is reset once that call returns.
            _ClientVisualState.Receiving3DModel = true;
            Log("Starting 3D model reception...", Shared.Core.Logger.Level.Debug);
            _ModelClient.Receive3DFromServer(SrvIP, File3DPort, _VisualizationControl);
            Log("3D model reception finished", Shared.Core.Logger.Level.Debug);
            _ClientVisualState.Receiving3DModel = false;
        }

        #region Event Handlers

        /// <summary>
        /// Handles notifications thrown from other objects.
        /// </summary>
        /// <param name="sender">The object from which the notification has been sent.</param>
        /// <param name="message">The notification message.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleNotifications(object sender, Common.EventArgs.EventArgs<string> message)
        {
            // Dispatch is by the sender's runtime type first, so the same notification string from
            // another kind of sender is ignored. The casts to GCodeControlViewModel below are
            // covered by this type check.
            if (sender is GCodeControlViewModel)
            {
                switch (message.Data)
                {
                    case Notification.CreateNewGCode:
                        // Editor actions run on a new task because both editor methods wait for
                        // the editor process to exit. The remaining cases run on the thread that
                        // raised the notification.
                        Common.Helpers.Methods.HelperMethods.StartNewTask(() => OpenNewGCodeInEditor(), null);
                        break;
                    case Notification.EditGCode:
                        Common.Helpers.Methods.HelperMethods.StartNewTask(() => EditGCodeFile(), null);
                        break;
                    case Notification.OpenFileDialog:
                        // ShowDialog is modal, so this call returns only after the user closes the
                        // dialog.
                        HandleSelectGCodeFile();
                        break;
                    case Notification.InvalidateCache:
                        HandlePreviewRedraw();
                        break;
                    case Notification.UpdateGCodeRecent:
                        OpenFromDisk((GCodeControlViewModel)sender);
                        break;
                    case Notification.UpdateGCodeText:
                        OpenDroppedText((GCodeControlViewModel)sender);
                        break;
                    case Notification.RecentFilesSubmenu:
                        OpenRecentFile((GCodeControlViewModel)sender);
                        break;
                }
            }

            else if (sender is UiHandlerPeriph)
            {
                switch (message.Data)
                {
                    case Notification.HandleRenderingData:
                        HandleRenderingData();
                        break;
                }
            }
            else if (sender is TCPClient)
            {
                switch (message.Data)
                {
                    case Notification.ConnectionFailed:
                        // Each failure case clears its field only when the sender is the client
                        // currently stored there, so a failure from an already replaced client
                        // leaves the current one alone. The unsubscription stops further
                        // notifications from the dropped client.
                        if (_Render2DClient != null && sender == _Render2DClient)
                        {
                            _Render2DClient.NotificationSent -= HandleNotifications;
                            _Render2DClient = null;
                        }
                        break;
                    case Notification.StatusConnectionFailed:
                        if (_GCodeClient != null && sender == _GCodeClient)
                        {
                            _GCodeClient.NotificationSent -= HandleNotifications;
                            _GCodeClient = null;
                        }
                        break;
                    case Notification.ModelConnectionFailed:
                        if (_ModelClient != null && sender == _ModelClient)
                        {
                            _ModelClient.NotificationSent -= HandleNotifications;
                            _ModelClient = null;
                        }
                        break;
                }
            }
            else if (sender is PreviewControlViewModel)
            {
                switch (message.Data)
                {
                    case Notification.Receive3DModel:
                        Common.Helpers.Methods.HelperMethods.StartNewTask(() => StartReceiving3DFile(), null);
                        break;
                }
            }

        }

        #endregion Event Handlers

        #region Private Methods

        /// <summary>
        /// Only one new-file editor is tracked. The first call starts the configured editor with no
        /// arguments, holds its task until the editor exits, then clears the field. A call made
        /// while it is open only brings its main window to the front. If Process.Start returns
        /// null, the field is cleared at once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenNewGCodeInEditor()
        {
            if (_NewGCodeEditorProcess == null)
            {
                string editPath = _Controls.ClientSettings.File.EditorPath;

                _NewGCodeEditorProcess = Process.Start(editPath);

                Process editorProcess = _NewGCodeEditorProcess;
                if (editorProcess != null)
                {
                    editorProcess.WaitForExit();
                }
                _NewGCodeEditorProcess = null;
            }
            else
            {
                IntPtr MainWindowHandle = _NewGCodeEditorProcess.MainWindowHandle;
                System.Threading.Thread.Sleep(100);
                UtilityMethods.SetForegroundWindow(MainWindowHandle);
            }
        }

        /// <summary>
        /// Opens the current G-code file in the configured editor and, after the editor exits,
        /// reloads it through VisualizeGCodeFile only when its last write time changed. For
        /// example, if the file had time T before editing and is saved at a later T2, the times
        /// differ and the file is reloaded. Closing the editor without saving leaves both at T, and
        /// nothing is reloaded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EditGCodeFile()
        {
            // While an editor started here is still open, a second request only brings that window
            // forward and returns.
            if (_gCodeEditorProcess != null)
            {
                IntPtr MainWindowHandle = _gCodeEditorProcess.MainWindowHandle;
                System.Threading.Thread.Sleep(100);
                UtilityMethods.SetForegroundWindow(MainWindowHandle);
                return;
            }

            ReadyClosed = false;
            string gCodePath = _Controls.GetStringValue(PMID.FilePathId);

            // When the G-code file is missing, a warning is shown and no editor is started.
            if (File.Exists(gCodePath) == false)
            {
                _MainWindowViewModel.ShowServerWarning((string)Application.Current.FindResource("MessageEditorNotFound"));
                return;
            }

            _gCodeWriteTime = new FileInfo(gCodePath).LastWriteTime;

            string editPath = _Controls.ClientSettings.File.EditorPath;
            // With no editor path configured, nothing is started and the two timestamps are read
            // moments apart, so the file is reloaded only if something else wrote it in between.
            if (!string.IsNullOrEmpty(editPath))
            {
                // The path is quoted so that a G-code path containing spaces reaches the editor as
                // one argument.
                _gCodeEditorProcess = Process.Start(editPath, "\"" + gCodePath + "\"");
                Process editorProcess = _gCodeEditorProcess;
                if (editorProcess != null)
                {
                    editorProcess.WaitForExit();
                }
            }

            // The start timestamp is always set before the editor starts, so MinValue here
            // only means that nothing was recorded.
            if (_gCodeWriteTime != DateTime.MinValue)
            {
                _gCodeWriteTimeAfterEdit = new FileInfo(gCodePath).LastWriteTime;
                if (DateTime.Compare(_gCodeWriteTime, _gCodeWriteTimeAfterEdit) != 0)
                {
                    // VisualizeGCodeFile reloads the file name held by the G-code view model, not
                    // the gCodePath read from the settings above.
                    VisualizeGCodeFile();
                }
            }

            _gCodeWriteTime = DateTime.MinValue;
            _gCodeWriteTimeAfterEdit = DateTime.MinValue;
            _gCodeEditorProcess = null;
        }

        /// <summary>
        /// Does nothing when no G-code view model is held. Otherwise it requests an open of that
        /// view model's current file with the same false flag the file dialog uses.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VisualizeGCodeFile()
        {
            if (_GCodeControlViewModel != null)
            {
                OpenNewFileNowOrScheduled(_GCodeControlViewModel.GCodeFileName, false);
            }
        }

        /// <summary>
        /// Lets the user choose a G-code file and opens it only when the dialog returns true.
        /// Cancelling gives false and opens nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleSelectGCodeFile()
        {
            _controller.PrepareFileReadyToClose();
            ReadyClosed = false;

            OpenFileDialog myFileDialog = new OpenFileDialog();

            myFileDialog.DefaultExt = ".nc";
            myFileDialog.Filter = GetOpenDialogFilter();

            Nullable<bool> showDialog = myFileDialog.ShowDialog();

            // The main window is activated after the dialog closes, whether or not a file was
            // chosen.
            var view = Application.Current.MainWindow;
            if (view != null) 
            {
                view.Activate();
            }
            
            if (showDialog.HasValue == true && showDialog == true)
            {
                OpenNewFileNowOrScheduled(myFileDialog.FileName, false);
            }

            // Clears the G-code edit timestamps and the process field, the same as at the end of
            // EditGCodeFile.
            _gCodeWriteTime = DateTime.MinValue;
            _gCodeWriteTimeAfterEdit = DateTime.MinValue;
            _gCodeEditorProcess = null;
        }

        /// <summary>
        /// Reopens the current G-code file with the flag set to true, the only caller here that
        /// does so. The file name is taken from the GCodeControlViewModel instance in the SimpleIoc
        /// container rather than from the _GCodeControlViewModel field.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandlePreviewRedraw()
        {
            ReadyClosed = false;
            string gCodeFileName = SimpleIoc.Default.GetInstance<GCodeControlViewModel>().GCodeFileName;
            OpenNewFileNowOrScheduled(gCodeFileName, true);
        }

        /// <summary>
        /// Builds a dialog filter of the form "description (*.ext)|*.ext|all-files description"
        /// from the configured extension setting.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetOpenDialogFilter()
        {
            StringBuilder sb = new StringBuilder();

            string fileTypes = _Controls.ClientSettings.File.GCodeExtensions;
            // The anchored pattern strips a leading "*." and is applied twice, so up to two such
            // prefixes are removed. For example, "*.nc" becomes "nc", which gives "(*.nc)|*.nc|"
            // between the two resource texts.
            fileTypes = Regex.Replace(fileTypes, @"^\*\.", "", RegexOptions.Compiled);
            fileTypes = Regex.Replace(fileTypes, @"^\*\.", "", RegexOptions.Compiled);

            sb.Append((string)Application.Current.FindResource("FilterDescriptionGCode"));
            sb.Append(" (*." + fileTypes + ")|*.");
            sb.Append(fileTypes + "|");
            sb.Append((string)Application.Current.FindResource("FilterDescriptionAllFiles"));

            return sb.ToString();
        }

        #endregion
    }
}
