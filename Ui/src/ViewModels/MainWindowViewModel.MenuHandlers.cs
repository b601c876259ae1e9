/*
 * Opens the program's dialogs and modeless windows, reacts to server events, settings changes and
 * asset checks, and changes the main window's style and state. Dialogs are shown either through
 * the injected dialog service or by building a window and calling ShowDialog. View models are
 * taken from the SimpleIoc default container, and some are registered only for as long as their
 * dialog is open. Server log records are marshalled to the dispatcher and kept in a bounded list
 * guarded by _syncRoot, with unread entries counted while the logs window is closed. Warnings go
 * to the notifications view model unless suppressed, and errors go to a message window.
 */
using System;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Common;
using Common.Collections;
using Common.Constants;
using Common.EventArgs;
using Common.Helpers.Methods;
using Common.Resources;
using Common.Resources.Languages;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Command;
using Shared.Core;
using Shared.Models;
using static Shared.Core.Logger;
using Ui.Abstract;
using Ui.Constants;
using Ui.Core;
using Ui.Enumerations;
using Ui.Helpers;
using Ui.Models;
using Ui.Persistence;
using Ui.Views;
using Ui.Views.ChildWindows;
using Ui.Views.VerticalDesign.VerticalChildWindows;
using Wpf.DialogService.Abstract;
using AccessControlWindow = Ui.Views.AccessControlWindow;

namespace Ui.ViewModels
{
    public partial class MainWindowViewModel : ViewModelBase, IControlsUpdatedEventSubscriber, IControlActionEventPublisher, IDialogRequestClose
    {
        #region Methods
        private void ShowAccessControlWindow()
        {
            // Any earlier mapping is cleared, so the vertical or horizontal window chosen below is
            // the one used. A layout change between openings therefore picks the matching view.
            _dialogService.Unregister<AccessControlViewModel>();
            if (_visualState.IsVerticalWindow)
            {
                _dialogService.Register<AccessControlViewModel, AccessControlVerticalWindow>();
            }
            else
            {
                _dialogService.Register<AccessControlViewModel, AccessControlWindow>();
            }

            // SimpleIoc returns the same default instance on each call, so this view model's state
            // carries over between openings.
            var viewModel = SimpleIoc.Default.GetInstance<AccessControlViewModel>();

            _dialogService.ShowDialog<AccessControlViewModel>(viewModel, MainWindow);

            // The mapping is removed again once the dialog call returns, so the next opening
            // registers afresh.
            _dialogService.Unregister<AccessControlViewModel>();
        }

        /// <summary>
        /// Shows the window modelessly at most once at a time; the flag is set after Show and is
        /// cleared when the window closes, however it is closed.
        /// </summary>
        private void ShowWindow(FrameworkElement viewModel)
        {
            // If modeless window has already been displayed, do nothing.
            if (_isLogsWindowOpen) return;
            
            _dialogService.Show(this, viewModel, CloseLogsWindow);

            // While this property is true, AddRecordToServerLogWindow stops counting unread
            // messages. The guard above reads the backing field _isLogsWindowOpen instead.
            IsLogsWindowOpen = true;
        }

        private void ShowUi()
        {
            // ShowUiCore touches the window, so it is run through the dispatcher helper rather
            // than directly on the calling thread.
            UtilityMethods.RunInDispatcherThread(ShowUiCore);
        }
        #endregion

        /* 
         * COLOR SETUP WINDOW
         */
        private static void ShowColorSetupWindow()
        {
            // A new window is built on each call and shown modally, centred and in the taskbar,
            // with no owner set.
            var colorSetupWindow = new ColorSetupWindow();
            
            colorSetupWindow.ShowInTaskbar = true;
            colorSetupWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            colorSetupWindow.ShowDialog();
        }

        private void DisplayBugReportWindowIfUnexpectedExceptionOccured()
        {
            // The bug report dialog is owned by the application's main window, kept out of the
            // taskbar and given a fresh view model each time.
            var bugReportView = new BugReportView
            {
                Owner = Application.Current.MainWindow,
                ShowInTaskbar = false,
                DataContext = new BugReportViewModel()
            };
            bugReportView.ShowDialog();
        }

        /*
         * PLUGIN CONTROL
         */
        private void OpenPluginControlWindow()
        {
            bool? dialogResult;

            // Registering only when missing avoids a double registration. The Unregister at the
            // end means each later opening starts with a new instance.
            if (!SimpleIoc.Default.IsRegistered<PluginControlViewModel>())
                SimpleIoc.Default.Register<PluginControlViewModel>();

            // The view binds to this main view model, not to PluginControlViewModel. The cast
            // throws InvalidCastException if the application's main window is not a MainWindow.
            var control = new PluginControlView
            {
                Owner = (MainWindow) Application.Current.MainWindow,
                ShowInTaskbar = false,
                DataContext = this
            };

            control.ShowDialog();

            dialogResult = control.DialogResult;

            // Only true applies the chosen plugin states. False or null, such as a window closed
            // without a result, makes the plugin manager update activity states instead.
            if (dialogResult == true)
            {
                ApplyPluginsState();
            }
            else
            {
                _pluginManager.UpdatePluginsActivityState();
            }

            SimpleIoc.Default.Unregister<PluginControlViewModel>();
        } 
        
        private void HandleServerUpdateRequiredEvent()
        {
            // The flag is set before OnUpdateRequested(true) is raised, so anything that event
            // triggers already reads IsUpdateRequested as true.
            IsUpdateRequested = true;
            
            Logger.LogMessage("Required update message received.", Level.Info);

            OnUpdateRequested(true);
        }

        private static void HandleServerConnectionChangedEvent() { }

        internal void PromptForUpdateIfRequired()
        {
            Logger.LogMessage("Checking whether an update prompt is due.", Level.Debug);

            // The stored prompt time and the current time are both Unix timestamps, so they
            // compare directly in seconds.
            var nextUpdatePrompt = _pmControls.ClientSettings.System.NextUpdatePromt;
            var currentTimestamp = HelperMethods.DateTimeToUnixTimestamp(DateTime.Now);

            // When the stored value passes this test, it is treated as a scheduled prompt time.
            // For example, with a stored 1000, a current time of 900 returns at once, while 1000
            // or later shows the update window without waiting. Otherwise the check below runs.
            if (PMConstants.NextUpdatePromt <= nextUpdatePrompt)
            {
                if (currentTimestamp < nextUpdatePrompt)
                    return;

                Logger.LogMessage(string.Format("Update prompt was scheduled for {0}.", nextUpdatePrompt), Level.Warning);

                HelperMethods.RunInDispatcherThreadAsync(ShowUpdateWindow);
                return;
            }

            // Running checkForUpdates on its own thread lets the caller bound the wait with Join.
            // The calling thread still blocks for up to ten seconds.
            var updateThread = new Thread(checkForUpdates);
            updateThread.Start();

            // Join returns false only when the thread is still running after ten seconds, and only
            // then is it aborted.
            if (!updateThread.Join(TimeSpan.FromSeconds(10)))
            {
                // Thread.Abort raises ThreadAbortException inside checkForUpdates at whatever
                // point it has reached.
                updateThread.Abort();
            }
        }

        /// <summary>
        /// Shows the update reminder: "check for updates" goes on to the check, "remind me later"
        /// reschedules the reminder (UpdatePromtViewModel).
        /// </summary>
        private void ShowUpdateWindow()
        {
            // Only a true dialog result runs checkForUpdates, synchronously on this thread. False
            // or null ends the method with nothing further done.
            if (_dialogService.ShowDialog(new UpdatePromtViewModel(), MainWindow) == true)
            {
                checkForUpdates();
            }
        }
        
        public void StartResizeTimer(object sender, SizeChangedEventArgs e)
        {
            // Each size change restarts the timer, so the visual state is updated only after the
            // window has kept one size for a full timer interval.
            ResizeTimer.Stop();
            ResizeTimer.Start();
        }

        private void ResizeTimerHandler(object sender, EventArgs eventArgs)
        {
            // Disabling the timer makes each burst of resizing yield a single
            // UpdateWindowVisualState call, not one per tick.
            ResizeTimer.IsEnabled = false;
            _visualState.UpdateWindowVisualState(Application.Current.MainWindow);
        }

        private void HandleLogsServerLogsUpdated(object sender, EventArgs<StrValAction> e)
        {
            // The log event may be raised off the UI thread. Dispatcher.Invoke blocks the raising
            // thread until the record has been added on the dispatcher.
            Application.Current.Dispatcher.Invoke(new Action(() => AddRecordToServerLogWindow(e.Data)));
        }

        #region Server log window methods
        public void AddRecordToServerLogWindow(StrValAction action)
        {
            // Date and time are taken when the record is added here, not when the server produced
            // the message.
            var date = HelperMethods.GetCurrentDate();
            var time = HelperMethods.GetCurrentTime();

            lock (_syncRoot)
            {
                // The list never grows past PMConstants.ServerLogsMaxCount. For example, with a
                // maximum of 500 and 500 entries, the oldest is dropped and the new record becomes
                // the 500th.
                if (ServerLogs.Count >= PMConstants.ServerLogsMaxCount)
                {
                    ServerLogs.RemoveFirst();
                }

                ServerLogs.AddLast(new ServerLogItem(date, time, action.Value));

                // The view is refreshed inside the lock, so it re-reads the list only after both
                // the removal and the append.
                ServerLogsView.Refresh();
            }

            if (!IsLogsWindowOpen)
            {
                // Each record adds one while the logs window is closed. Records that arrive while
                // it is open are not counted.
                UnreadMessageCount++;
            }
        }

        public void ShowServerError(string message, MessageBoxImage image = MessageBoxImage.Warning)
        {
            // ShowServerError and ShowClientError differ only in caption. Both show the message
            // asynchronously with default buttons and, unless told otherwise, a warning icon.
            HelperMethods.ShowMessageWindowAsync(message, ResourceHandler.ServerErrorCaption, MessageButtons.Default, image);
        }
        #endregion

        public void ShowClientError(string message, MessageBoxImage image = MessageBoxImage.Warning)
        {
            HelperMethods.ShowMessageWindowAsync(message, ResourceHandler.ClientErrorCaption, MessageButtons.Default, image);
        }

        public void ShowServerWarning(string message)
        {
            // While warnings are suppressed, the message is dropped, not queued for later.
            if (_warningsSuppressed)
                return;
            
            var notification = new Notification
                {Title = ResourceHandler.ServerErrorCaption, Message = message};
            
            ShowServerNotification(notification);
        }

        public void ShowClientWarning(string message)
        {
            if (_warningsSuppressed)
                return;
            
            var notification = new Notification
                {Title = ResourceHandler.ClientErrorCaption, Message = message};
            
            ShowServerNotification(notification);
        }
        
        private static void ShowServerNotification(Notification notification)
        {
            // Server and client warnings go to the notifications list with their own title.
            UtilityMethods.RunInDispatcherThread(() => SimpleIoc.Default.GetInstance<NotificationsViewModel>().AddNotification(notification));
        }

        private void HandleSettingsUpdated(object sender, SettingsUpdatedEventArgs e)
        {
            // Input and output pin states are reloaded on every settings update, whether or not
            // the language changed.
            loadPinStates(PinStateUpdated.InputPins | PinStateUpdated.OutputPins);

            if (e.LanguageUpdated)
            {
                UtilityMethods.RunInDispatcherThread(UpdateWatermarks);
                var localizationManager = SimpleIoc.Default.GetInstance<LocalizationManager>();
                // The visual state copies the culture now in force from LocalizationManager, so it
                // follows the newly chosen language.
                _visualState.CurrentCulture = localizationManager.CurrentCulture;

                RefreshPluginsLocalization();
                
                var gCodeControl = SimpleIoc.Default.GetInstance<GCodeControlViewModel>();
                gCodeControl.UpdateCurrentDictionary();
                UtilityMethods.RunInDispatcherThread(gCodeControl.UpdateCurrentDictionary);
            }

            // These notifications are raised after every settings update, so bindings to
            // MenuConfiguration and Server re-read their values.
            RaisePropertyChanged("MenuConfiguration");
            RaisePropertyChanged("Server");
        }

        #region Window control methods
        private void ChangeWindowStyle(Enum action)
        {
            // A call made while another call is still changing the style returns without doing
            // anything.
            if (_changingWindowStyle)
            {
                return;
            }

            lock (_windowStyleSyncRoot)
            {
                _changingWindowStyle = true;

                try
                {
                    var configurationData = SimpleIoc.Default.GetInstance<ConfigurationDataViewModel>();
                    var fullScreen = false;

                    // Only a WindowStyle or WindowState is accepted. WindowStyle.None means full
                    // screen and also stores Maximized as the state, while any other style stores
                    // only the style.
                    if (action is WindowStyle windowStyle)
                    {
                        configurationData.ClientSettingsLocalCopy.Visual.MainWindowStyle = windowStyle;

                        if (windowStyle == WindowStyle.None)
                        {
                            fullScreen = true;
                            configurationData.ClientSettingsLocalCopy.Visual.MainWindowState = WindowState.Maximized;
                        }
                    }
                    else if (action is WindowState windowState)
                    {
                        configurationData.ClientSettingsLocalCopy.Visual.MainWindowState = windowState;
                    }
                    else
                    {
                        // This is thrown inside the try, so the catch logs it, the finally clears
                        // the flag and no settings are applied.
                        throw new ArgumentException("Unsupported window setting.", "action");
                    }

                    // The saved settings are applied before the window itself is changed.
                    configurationData.ApplyClientSettings();

                    if (fullScreen)
                    {
                        // The window is collapsed while its style, resize mode, state and topmost
                        // flag change, then made visible again.
                        MainWindow.Visibility = Visibility.Collapsed;
                        MainWindow.WindowStyle = WindowStyle.None;
                        MainWindow.ResizeMode = ResizeMode.NoResize;
                        MainWindow.WindowState = WindowState.Maximized;
                        MainWindow.Topmost = true;
                        MainWindow.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        // Whatever style was requested other than None, the window itself gets
                        // SingleBorderWindow here. A requested WindowState reaches the window only
                        // through ApplyClientSettings.
                        MainWindow.WindowStyle = WindowStyle.SingleBorderWindow;
                        MainWindow.ResizeMode = ResizeMode.CanResize;
                        MainWindow.Topmost = false;
                    }

                    RaisePropertyChanged("Server");
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, Level.Error);
                }
                finally
                {
                    // Clearing the flag in finally keeps an exception from making every later call
                    // return early.
                    _changingWindowStyle = false;
                }
            }
        }
        #endregion

        public bool CanSettingsChange()
        {
            var password = SimpleIoc.Default.GetInstance<PasswordViewModel>();

            // The password dialog is shown only when access is restricted and the settings window
            // is read only. For example, RestrictAccess true with IsSettingsWindowReadOnly false
            // returns true with no prompt.
            return !password.RestrictAccess
                || !password.IsSettingsWindowReadOnly
                || ShowPasswordDialog(password);
        }

        private void HandleAssetUpdated(object sender, EventArgs<bool> e)
        {
            if (e.Data)
            {
                // Server asset is correct.
                _pmControls.Available = true;
            }
            else
            {
                // Server asset is incorrect.
                _pmControls.Available = false;
                // When the asset is reported incorrect, any loaded file is closed as well as
                // marking the controls unavailable.
                if (FileOperations.Instance.FileLoaded)
                {
                    MainCore.Instance.CloseCurrentFile();
                }
            }
        }

        #region Window and menu handlers

        /// <summary>
        /// Closes the main window; its Closing handler (MainWindowClosing) decides whether the
        /// program ends.
        /// </summary>
        private void CloseMainWindow()
        {
            // The null-conditional call does nothing when there is no main window.
            MainWindow?.Close();
        }

        private void ShowUiCore()
        {
            MainWindow?.Show();
        }

        private void OnPluginWindowLoaded()
        {
            // Bindings re-read PluginsInfo once the plugin window has loaded.
            RaisePropertyChanged(nameof(PluginsInfo));
        }

        private void OnCalibrationWizardClosed()
        {
            _isCalibrationWizardOpen = false;
            // The closed wizard lets go of its pages, which ShowCalibrationWizard registers anew
            // for the next opening; a calculation of this session is not offered there again.
            SimpleIoc.Default.GetInstance<Calibration.ViewModels.CalibrationWizardViewModel>().Cleanup();
        }

        /// <summary>
        /// Copies one server log record to the clipboard as date, time and text.
        /// </summary>
        private void CopyServerLogItem(ServerLogItem item)
        {
            // Without this return, reading item.Date would throw NullReferenceException.
            if (item == null) return;

            // The fields are joined with single spaces in the order date, time, text.
            Clipboard.SetText(string.Format("{0} {1} {2}", item.Date, item.Time, item.Text));
        }

        /// <summary>
        /// Asks the controller to calculate the program time, like the other buttons send 1.
        /// </summary>
        private void CalculateTime()
        {
            // The action carries the calculate-time id with value 1 and goes to whatever
            // subscribes to control action events.
            OnControlActionDone(new ControlAction(PMID.BtnCalculateTimeId, 1));
        }

        /// <summary>
        /// File name of the user manual that ships beside the program.
        /// </summary>
        private const string UserManualFileName = "UserManual.pdf";

        /// <summary>
        /// Opens the user manual that ships beside the program.
        /// </summary>
        private void OpenUserManual()
        {
            // The path is built from the application base directory, so it does not depend on the
            // current working directory. The file opens with whatever program is associated with
            // it.
            System.Diagnostics.Process.Start(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, UserManualFileName));
        }

        private static void ShowUpdateRestartMessage()
        {
            // The message is shown asynchronously with an OK button only and an information icon.
            HelperMethods.ShowMessageWindowAsync(AppResources.UpdateRestartMessage, AppResources.UpdateAvailableTitle, MessageButtons.OK, MessageBoxImage.Information);
        }

        #endregion
    }
}
