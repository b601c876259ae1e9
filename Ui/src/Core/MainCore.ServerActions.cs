#region

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight.Ioc;
using Shared.Core;
using Shared.Enumerations;
using Shared.Models;
using Ui.Constants;
using Ui.Enumerations;
using Ui.Helpers;
using Ui.Models;
using Ui.Network;
using Ui.ViewModels;
using Ui.Views;
using AccessControlSetReadonlyAction = Ui.Models.AccessControlSetReadonlyAction;

#endregion

namespace Ui.Core
{
    public partial class MainCore
    {
        #region Control subscribing in the background thread

        /// <summary>
        /// Subscribes for controls once connected; recreates the communicator otherwise.
        /// </summary>
        private void ConnectionStatus_Changed(object sender, ConnectionStatusEventArgs e)
        {
            if (e.Status == ConnectionStatus.Connected)
            {
                _Controls.Available = true;

                // Re-subscribing happens only when some controls were used, so a first connection
                // sends nothing.
                if (_Controls.ControlsUsed != null && _Controls.ControlsUsed.Count > 0) // controls were used so far
                {
                    // subscribe once
                    NotifyServer(new ControlAction(PMID.CurrentModuleTypeId, (int)_ClientVisualState.LoadedModuleGeneric));
                    // The subscribe action is built from ControlsUsed, which is non-empty at this
                    // point.
                    ExecuteSubscribeAction();
                }

                // OnServerConnected always receives true here, since Available was just set.
                OnServerConnected(_Controls.Available);
                WindowManager.Instance.HideConnectionError();
            }
            else
            {
                _Controls.Available = false;
                WindowManager.Instance.ShowConnectionError();

                // On disconnect, the used controls are pushed as updated so the UI reflects the
                // unavailable state.
                if (_Controls.ControlsUsed != null && _Controls.ControlsUsed.Count > 0)
                    OnControlsUpdated(_Controls.ControlsUsed);

                // set up the communicator again
                StartConnecting(SrvIP, CmdPort, CmdReconnectInterval);
            }

            // we need to start reading status while no file is loaded
            if (_Controls.Available && !_FileOperations.FileLoaded)
                HandleRenderingData();
            // A file loaded while the link was down (such as -load-file at start) is announced
            // once the link is up.
            else if (_Controls.Available)
                FileOperations_GCodeSentBlock(this, new FileParameters { SendRequested = true });
        }

        /// <summary>
        /// Stores a button click event and sets a new pressed status and to false after.
        /// </summary>
        private void OnControlActionDone(object sender, EventArgs<ControlAction> e)
        {
            // The coordinate button is refreshed locally before the action is forwarded to the
            // server.
            if (e.Data.ControlID.Equals(PMID.BtnMCoordId))
            {
                OnControlsUpdated(new HashSet<CompositeID> { PMID.BtnMCoordId });
            }

            NotifyServer(e.Data);
        }
        #endregion

        #region Notification from user
        /// <summary>
        /// Updates controls registered for an action (outside of the control subscription).
        /// </summary>
        private void NotifyServer(ControlAction action)
        {
            // Control types other than Led, Status, Text and Button are ignored with no log entry.
            switch (action.ControlID.ControlType)
            {
                case PMControlType.LED:
                case PMControlType.NumVal:
                    {
                        _Controls.SetValue(action.ControlID, action.NewValue);
                        Logger.Log(string.Format("Sent ( {0} {1} {2})", action.ControlID.ControlType, action.ControlID.IndexNumber, action.NewValue), Logger.Level.Info, "");
                        _controller.PrepareNumValSendDouble(action);
                        break;
                    }
                case PMControlType.StrVal:
                    {
                        _Controls.SetStringValue(action.ControlID, action.NewStrValue);
                        Logger.Log(string.Format("Sent ( {0} {1} {2})", action.ControlID.ControlType, action.ControlID.IndexNumber, action.NewStrValue), Logger.Level.Info, "");
                        _controller.PrepareStrValSend(action);
                        break;

                    }

                // Buttons log the old value as well as the new one.
                case PMControlType.Button:
                        _Controls.SetValue(action.ControlID, action.NewValue);
                        Logger.Log(string.Format("Sent ( {0} {1} {2} {3})", action.ControlID.ControlType, action.ControlID.IndexNumber, action.NewValue, action.OldValue), Logger.Level.Info, "");
                        _controller.PrepareNumValChange(action);
                        break;
            }
        }

        /// <summary>
        /// This method gets invoked from control subscriptions in order to send a request to the server.
        /// </summary>
        public void ExecuteSubscribeAction()
        {
            var action = GetSubscribeAction(_Controls.ControlsUsed);
            _controller.PrepareSubscribeAction(action);
        }

        /// <summary>
        /// Method is called when appropriate checkboxes are checked to change the order and access levels.
        /// </summary>
        /// <param name="access">True if no access and read-only, false if full access.</param>
        /// <param name="pass">The new password.</param>
        internal void SetReadonly(bool access, string pass)
        {
            // When access is true, the hash is not computed from the password, so pass may be
            // anything.
            _controller.PrepareAcControlRoAction(GetAccessAction(access, pass));
        }

        /// <summary>
        /// Sets the password that was inserted into the password box.
        /// </summary>
        /// <param name="newPasswordOld">Current password.</param>
        /// <param name="newPasswordNew">New password.</param>
        internal void ChangePassword(string newPasswordOld, string newPasswordNew)
        {
            _controller.PrepareAcControlChangePwdAction(GetNewPasswordAction(newPasswordOld, newPasswordNew));
        }

        /// <summary>
        /// Gets an access read only action for a given access level and a corresponding hash.
        /// </summary>
        private static AccessControlSetReadonlyAction GetAccessAction(bool access, string pass)
        {
            // true means no read only required => provide anything, it does not matter
            return new AccessControlSetReadonlyAction(access ? new byte[PMConstants.HashSize] : UtilityMethods.GetHash(System.Text.Encoding.GetEncoding(1252).GetBytes(pass)), access);
        }

        /// <summary>
        /// Gets an access action with new old and new password (hashed).
        /// </summary>
        private AccessControlChangePwdAction GetNewPasswordAction(string newPasswordOld, string newPasswordNew)
        {
            // First computes the hash for old password or provides empty.
            var oldHash = _Controls.GetMachineFlags().HasFlag(ClientState.StateFlags.PassRequired) ? UtilityMethods.GetHash(System.Text.Encoding.GetEncoding(1252).GetBytes(newPasswordOld)) : new byte[PMConstants.HashSize];
            // An empty or null new password is sent as a blank buffer of HashSize bytes instead of
            // a hash.
            var newHash = string.IsNullOrEmpty(newPasswordNew) ? new byte[PMConstants.HashSize] : UtilityMethods.GetHash(System.Text.Encoding.GetEncoding(1252).GetBytes(newPasswordNew));

            // The old hash is taken from the password only when the machine flags require a
            // password. Otherwise a blank buffer is sent.
            return new AccessControlChangePwdAction(oldHash, newHash);
        }


        /// <summary>
        /// Gets subscribe action for specified set of control identifiers.
        /// </summary>
        private SubscribeAction GetSubscribeAction(HashSet<CompositeID> controls)
        {
            // An empty or null set yields null instead of a subscribe action with no controls, so
            // callers must cope with a null action.
            if (controls == null || controls.Count == 0) return null;

            // The declared length is the header plus one control ID entry per control. For
            // example, with an 8-byte header and 4-byte IDs, three controls give 8 + 3 × 4 = 20.
            // The cast to ushort wraps silently if the total passes 65535.
            var header = new CMDHeader((ushort)(PMConstants.CMDHeaderSize + PMConstants.ControlIDSize * controls.Count), PMCommand.Subscribe, CMDModifiers.Normal);

            var controlIdArray = new ControlId[controls.Count];
            var counter = 0;

            // Entries follow the hash set's enumeration order, so the order on the wire is not
            // fixed between runs.
            foreach (CompositeID controlId in controls)
            {
                // Each entry is built with its third argument false, whatever the control's
                // current state.
                var currentControl = new ControlId(controlId.IndexNumber, controlId.ControlType, false);
                controlIdArray[counter] = currentControl;
                counter++;
            }

            return new SubscribeAction(header, controlIdArray);
        }

        #endregion


        #region G-Codes

        // Sends the next block of the current file when the file operations request it.
        private void FileOperations_GCodeSentBlock(object sender, FileParameters param)
        {
            // Notifications that do not request sending are ignored.
            if (!param.SendRequested)
                return;

            // Name, bytes and current string number are read at send time, so the block matches
            // the current file and position.
            var fileName = _Controls.GetStringValue(PMID.FilePathId);
            var fileBytes = _Controls.CurrentFile.FileBytes;
            var curStringNumber = _Controls.GetValue(PMID.CurStringNumberId);

            _controller.PrepareFileReadyAction(
                fileName, fileBytes, (int)curStringNumber,
                _Controls.CurrentFile.Hash, param.Modifiers.HasFlag(CMDModifiers.Compressed));
        }

        #endregion


        /// <summary>
        /// Starts the background tasks that receive G-codes and rendering data.
        /// </summary>
        public void HandleRenderingData()
        {
            HelperMethods.StartNewTask(() =>
            {
                // This polls once per second with no timeout until the G-code port becomes
                // positive, so the task waits forever if the port is never set.
                while (true)
                {
                    System.Threading.Thread.Sleep(1000);
                    if (FileGCodeInPort > 0)
                        break;
                }

                _ClientVisualState.ReceivingGCode = true;
                _GCodeClient = new TCPClient();
                _GCodeClient.NotificationSent += HandleNotifications;
                // The block handler is attached before receiving starts, so block requests raised
                // during the transfer reach FileOperations_GCodeSentBlock.
                _FileOperations.AddGCodeBlockHandler(FileOperations_GCodeSentBlock);

                // The receive is skipped unless ReadyClosed is set, but the handler removal and
                // flag resets below still run.
                if (ReadyClosed)
                {
                    Logger.LogInfo("Receiving G-code from server");
                    _GCodeClient.ReceiveCodeFromServer(SrvIP, FileGCodeInPort);
                }

                // The handler is detached once receiving ends, so no further blocks are sent after
                // the transfer.
                _FileOperations.RemoveGCodeBlockHandler(FileOperations_GCodeSentBlock);

                // The view model is only touched if it is registered, because the G-code view may
                // not exist yet.
                if (SimpleIoc.Default.IsRegistered<GCodeControlViewModel>())
                    SimpleIoc.Default.GetInstance<GCodeControlViewModel>().UpdateReceivedCode();

                _ClientVisualState.ReceivingGCode = false;
                // ReadyClosed is set again after every pass, whether or not code was received.
                ReadyClosed = true;
            }, null);
            HelperMethods.StartNewTask(StartReceiving3DFile, null);
        }


#if RENDER_2D_STREAM
        // The 2-D render stream has no port control and no reader in this program, and nothing
        // calls this: out of the build.
        /// <summary>
        /// Creates a TCP client for listening to the rendering data.
        /// </summary>
        private void Get2DRenderDataCommunicator(GCodeFile file)
        {
            _Render2DClient = new TCPClient();
            _Render2DClient.NotificationSent += HandleNotifications;
            // The task is created unstarted so the fault continuation is attached before it can
            // run. Exceptions then go to the handler instead of being lost.
            Task receiveRenderTcpClientThread = new Task(delegate { _Render2DClient.ReadFilesRender2D(SrvIP, Render2DDataPort, file); });
            receiveRenderTcpClientThread.ContinueWith(task => ExceptionHandler.HandleAggregateException(task.Exception), TaskContinuationOptions.OnlyOnFaulted);
            receiveRenderTcpClientThread.Start();
        }
#endif

        #region Other handlers and managers

        /// <summary>
        /// Starts a new window for the sake of progress.
        /// </summary>
        private void StartNewProcessView()
        {
            // Only one progress window exists at a time. A second call while one is open does
            // nothing.
            if (_ProgressViewModel != null)
                return;

            // No progress window is shown while the settings are open.
            if (_ClientVisualState.SettingsAreOpen)
                return;

            Window main = Application.Current.MainWindow;
            string title = (string)Application.Current.FindResource("ProgressViewTitle");

            _ProgressViewModel = new ProgressViewModel(title, true, main);
            _ProgressView = new ProgressView
            {
                Owner = main,
                ShowInTaskbar = false,
                DataContext = _ProgressViewModel
            };

            main.LocationChanged += _ProgressViewModel.mainWindow_LocationChanged;
            _ProgressViewModel.ProcessCancelled += ProgressViewModel_ProcessCancelled;

            // This subscription is removed in EndProcessView, so progress updates stop once the
            // view is closed.
            ControlsUpdated += PmProgressViewUpdate;

            _ProgressView.Show();
            // The main window is activated again because showing the progress window takes focus
            // from it.
            main.Activate();
        }

        // cancels the running file process
        private void ProgressViewModel_ProcessCancelled(object sender, EventArgs e)
        {
            // The view is closed first, which unhooks ProcessCancelled before the cancel action is
            // sent to the server.
            EndProcessView();

            // The current file is closed only while a transfer is still active.
            if (_Controls.IsActive(PMID.LedFileLoadingId))
                CloseCurrentFile();

            _controller.PrepareFileReadyToClose();
            ReadyClosed = true;
        }

        // closes the opened progress window
        private void EndProcessView()
        {
            if (_ProgressViewModel != null)
                _ProgressViewModel.ProcessCancelled -= ProgressViewModel_ProcessCancelled;

            ControlsUpdated -= PmProgressViewUpdate;

            if (_ProgressView != null)
            {
                // The loading stage is reset only when a window actually existed.
                _ClientVisualState.FileLoadingStage = FileOpeningStage.Default;
                // Closing is marshalled to the dispatcher, because this can be reached from
                // ControlsUpdated on a background thread.
                Common.Helpers.Methods.HelperMethods.RunInDispatcherThread(_ProgressView.Close, null);
            }

            // Then nullify
            _ProgressView = null;
            _ProgressViewModel = null;
        }

        /// <summary>
        /// Updates the progress while the file loading or file processing led is set.
        /// </summary>
        private void PmProgressViewUpdate(object sender, EventArgs<HashSet<CompositeID>> e)
        {
            // The view stays open while either LED is positive. Once both are zero or less, the
            // view is closed.
            if (_Controls.GetValue(PMID.LedFileLoadingId) > 0 || _Controls.GetValue(PMID.LedFileProcessingId) > 0)
            {
                if (_ProgressViewModel != null)
                {
                    var curStr = _Controls.GetValue(PMID.CurStringNumberId);
                    var totalStrs = _Controls.GetValue(PMID.TotalStringsCountId);

                    // A total of zero skips the update, which avoids a division by zero.
                    if (totalStrs > 0)
                    {
                        _ClientVisualState.FileLoadingStage = FileOpeningStage.Processing;
                        var progress = Convert.ToInt32(curStr / totalStrs * 100);
                        _ProgressViewModel.CurrentProgress = progress;
                    }
                }
            }
            else
            {
                // the operation is ended
                EndProcessView();
            }
        }

        #endregion
    }
}
