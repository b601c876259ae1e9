using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using Common.Collections;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Shared;
using Shared.Abstract;
using Shared.Constants;
using Shared.Core;
using Shared.Enumerations;
using Shared.Helpers;
using Shared.Models;
using Ui.Abstract;
using Ui.Enumerations;
using Ui.Views;
using Ui.XmlConfiguration;
using AutoCompleteBox = System.Windows.Controls.AutoCompleteBox;
using MessageBox = System.Windows.MessageBox;
using TextBox = System.Windows.Controls.TextBox;

namespace Ui.ViewModels
{
    /// <summary>
    /// View model for client's main window.
    /// </summary>
    public partial class MainWindowViewModel : ViewModelBase,
        IControlsUpdatedEventSubscriber, IControlActionEventPublisher, Wpf.DialogService.Abstract.IDialogRequestClose
    {
        /// <inheritdoc />
        public void UpdateWatermarks()
        {
            // Each open window is searched separately, so dialogs and secondary windows get their
            // hints refreshed as well as the main window.
            foreach (Window window in Application.Current.Windows)
            {
                // Find all textboxes with watermaks
                List<TextBox> textBoxes = new List<TextBox>(HelperMethods.FindVisualChildren<TextBox>(window));
                // Both lists are built before anything is raised, so the visual tree is not walked
                // while Loaded handlers run.
                List<AutoCompleteBox> autoCompleteBoxes = new List<AutoCompleteBox>(HelperMethods.FindVisualChildren<AutoCompleteBox>(window));
                foreach (TextBox textBox in textBoxes)
                {
                    // Simulate Loaded event to force to show/hide watermark
                    if (textBox.GetValue(Helpers.PMWatermarkService.WatermarkProperty) is TextBlock)
                        textBox.RaiseEvent(new RoutedEventArgs(FrameworkElement.LoadedEvent));
                }

                // AutoCompleteBox is not a TextBox, so its watermarks need a separate pass with
                // the same rule.
                foreach (AutoCompleteBox autoCompleteBox in autoCompleteBoxes)
                {
                    // Simulate Loaded event to force to show/hide watermark
                    if (autoCompleteBox.GetValue(Helpers.PMWatermarkService.WatermarkProperty) is TextBlock)
                        autoCompleteBox.RaiseEvent(new RoutedEventArgs(FrameworkElement.LoadedEvent));
                }
            }
        }

        /// <summary>
        /// Updates <see cref="CurDeviceInfo"/> and related properties with the new values.
        /// Used whenever the physical or virtual device is updated.
        /// </summary>
        private void UpdateDeviceAvailabilityProperties()
        {
            // Without a current device there is nothing to rename and no lock state to reevaluate.
            if (_pmControls.CurrentDevice == null)
                return;

            // A physical device keeps the model name it reports; only a virtual device gets the
            // localized name from resources.
            // Show virtual device name in client's title bar
            if (!_pmControls.CurrentDevice.IsPhysicalDevice)
                _pmControls.CurrentDevice.ModelName = (string)Application.Current.FindResource(UiStrings.VirtualDeviceModelName);

            // Force the properties to be reevaluated
#pragma warning disable 618
            RaisePropertyChanged(() => CurDeviceInfo);
#pragma warning restore 618
            // Raised after the name change so bindings read the virtual device state together with
            // its new name.
            RaisePropertyChanged(() => IsCurDeviceSim);
        }

        /// <summary>
        /// Obtains closing confirmation from user and stores the selected exit option.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void MainWindowClosing(object sender, CancelEventArgs e)
        {
            // The dialog opens with the last saved exit option preselected, so a user's previous
            // choice becomes the default next time.
            CloseViewModel newContext = new CloseViewModel(_pmControls.ClientSettings.System.DefaultExitOption);

            // Display close window
            CloseView closeWin = new CloseView();
            closeWin.ShowInTaskbar = false;
            closeWin.DataContext = newContext;

            // The sender may not be the main window; then the dialog has no owner, but closing
            // still works.
            Views.MainWindow mainWindow = sender as Views.MainWindow;

            if (mainWindow != null)
            {
                // On WPF, if the window is minimized and the controls were updated to some size,
                // sometimes the restored window size is wrongly calculated.
                if (mainWindow.WindowState == WindowState.Minimized)
                    mainWindow.WindowState = WindowState.Normal;

                // Owning the dialog keeps it above the main window and centred on it; the window
                // is restored first, because a minimized owner would hide it.
                closeWin.Owner = mainWindow;
            }

            // Any result except an explicit true, including closing the dialog from its title bar,
            // cancels the close and saves nothing.
            if (closeWin.ShowDialog() != true)
            {
                e.Cancel = true;
                return;
            }

            // The choice is saved before the window closes, so it survives even when only the
            // client exits.
            _pmControls.ClientSettings.System.DefaultExitOption = (int)newContext.SelectedVariant;
            _xmlConfig.SaveClientSettings(_pmControls.ClientSettings);

            // Only the client-and-server option sends the action that also shuts down the server;
            // other options just let the window close.
            if (newContext.SelectedVariant != AppCloseVariants.CloseClientAndServer)
                return;

            // Notify about main window closing
            OnControlActionDone(new ControlAction(PMID.BtnShutdownServerId, 1d));
        }

        /// <summary>
        /// Handles events from <see cref="Core.PluginManager"/>.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PluginManager_PluginsChanged(object sender, EventArgs<Models.PluginManagerEventContext> e)
        {
            // Event types not listed here are ignored on purpose and do not throw.
            switch (e.Data.Type)
            {
                case PluginManagerEventType.PluginsAvailable:
                    // A payload that is not this dictionary type becomes null, and AddNewPlugins
                    // then treats it as an empty set.
                    AddNewPlugins(e.Data.Payload as Dictionary<Shared.Abstract.IPluginContext, bool>);
                    break;
                case PluginManagerEventType.PluginStateChanged:
                    UpdatePluginState((Shared.Abstract.IPluginContext)e.Data.Source, (PluginActualState)e.Data.Payload);
                    break;
                case PluginManagerEventType.PluginInstallationFailed:
                    NotifyPluginFailure((FailureReason)e.Data.Payload);
                    break;
            }
        }

        /// <summary>
        /// Notifies the user about the plugin failing to install.
        /// </summary>
        /// <param name="payload"></param>
        private void NotifyPluginFailure(FailureReason payload)
        {
            // Every reason other than a duplicate or an invalid assembly falls through to the
            // generic message, so new reasons still reach the user.
            if (payload == FailureReason.AlreadyExists)
            {
                HelperMethods.ShowMessageWindowAsync((string)Application.Current.FindResource(UiStrings.PluginInstallCheckDuplicatesMessage),
                    (string)Application.Current.FindResource(UiStrings.PluginInstallErrorCaption), MessageButtons.Ok,
                    MessageBoxImage.Error);
            }
            else if (payload == FailureReason.InvalidAssembly)
            {
                HelperMethods.ShowMessageWindowAsync((string)Application.Current.FindResource(UiStrings.PluginInstallInvalidAssemblyMessage),
                    (string)Application.Current.FindResource(UiStrings.PluginInstallErrorCaption), MessageButtons.Ok,
                    MessageBoxImage.Error);
            }
            else
            {
                HelperMethods.ShowMessageWindowAsync((string)Application.Current.FindResource(UiStrings.PluginInstallGenericMessage),
                    (string)Application.Current.FindResource(UiStrings.PluginInstallErrorCaption), MessageButtons.Ok,
                    MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Updates the plugin manager view with the new plugins.
        /// </summary>
        /// <param name="plugins">The new plugins to add</param>
        private void AddNewPlugins(Dictionary<IPluginContext, bool> plugins)
        {
            // The flag doubles as a guard: only one event per update gets past it, and later
            // events are dropped until the manager sets it again.
            if (!_pluginManager.PluginsUpdated)
                return;

            // Avoid concurrent access
            _pluginManager.PluginsUpdated = false;
            // New entries are collected off the UI thread and added to the bound collection only
            // on the dispatcher.
            List<Models.PluginInfo> newPluginsInfo = new List<Models.PluginInfo>();

            if (plugins != null)
            {
                foreach (KeyValuePair<IPluginContext, bool> item in plugins)
                {
                    bool contains = false;

                    // Check for existing entries match
                    foreach (Models.PluginInfo plugin in PluginsInfo)
                    {
                        // A plugin that is already listed just has its activation refreshed and is
                        // never added twice.
                        if (item.Key.Equals(plugin))
                        {
                            plugin.IsActive = item.Value;
                            contains = true;
                            break;
                        }
                    }

                    // Add new entry to existing list
                    if (contains)
                        continue;

                    // Plugins without a name keep their own title and description; they are added
                    // with no resource lookup.
                    if (!string.IsNullOrEmpty(item.Key.Name))
                    {
                        // The key is lower-cased and stripped of non-word characters and
                        // underscores, so "My_Plugin-2" becomes "myplugin2" before it is put into
                        // the resource key format.
                        string key = item.Key.Name.ToLower();
                        // Remove unnecessary chars
                        key = Regex.Replace(key, @"(\W|_)", string.Empty);

                        // Title might be present in resources
                        item.Key.UserFriendlyName = (string)Application.Current.TryFindResource(
                            string.Format(UiStrings.PluginTitleResourcePrefix, key))
                                                    ?? item.Key.Name;

                        // Description might be present in resources
                        item.Key.UserFriendlyDescription = (string)Application.Current.TryFindResource(
                            string.Format(UiStrings.PluginDescriptionResourcePrefix, key))
                                                           ?? item.Key.Description;
                    }

                    // Entries with an empty name are still listed; only the localization step is
                    // skipped for them.
                    newPluginsInfo.Add(new Models.PluginInfo(item.Key) { IsActive = item.Value });
                }
            }

            // Items are added asynchronously, so PluginsInfo may not contain them yet when this
            // method returns.
            HelperMethods.RunInDispatcherThreadAsync(() =>
                                                     {
                                                         foreach (Models.PluginInfo pluginInfo in newPluginsInfo)
                                                             PluginsInfo.Add(pluginInfo);
                                                     });
        }

        /// <summary>
        /// Refreshes the user friendly title and description of the known plugins from resources.
        /// </summary>
        private void RefreshPluginsLocalization()
        {
            // Can run before the plugin list exists, for example on a language change at startup.
            if (PluginsInfo == null)
                return;

            foreach (Models.PluginInfo pluginInfo in PluginsInfo)
            {
                if (string.IsNullOrEmpty(pluginInfo.Name))
                    continue;

                // Must build keys exactly as AddNewPlugins does, or a language switch would lose
                // titles found on first load.
                string key = pluginInfo.Name.ToLower();
                // Remove unnecessary chars
                key = Regex.Replace(key, @"(\W|_)", string.Empty);

                // Title might be present in resources
                pluginInfo.UserFriendlyName = (string)Application.Current.TryFindResource(
                    string.Format(UiStrings.PluginTitleResourcePrefix, key))
                                              ?? pluginInfo.Name;
                // Change notification is raised by hand after each assignment so bindings pick up
                // the new text.
                pluginInfo.UpdateProperties(nameof(Models.PluginInfo.UserFriendlyName));

                // Description might be present in resources
                pluginInfo.UserFriendlyDescription = (string)Application.Current.TryFindResource(
                    string.Format(UiStrings.PluginDescriptionResourcePrefix, key))
                                                     ?? pluginInfo.Description;
                pluginInfo.UpdateProperties(nameof(Models.PluginInfo.UserFriendlyDescription));
            }
        }

        /// <summary>
        /// Updates the plugin information after a change in a plugin state.
        /// </summary>
        /// <param name="context">Shall only be <see cref="Models.PluginContext"/>.</param>
        /// <param name="actualState">The new actual state.</param>
        private void UpdatePluginState(IPluginContext context, PluginActualState actualState)
        {
            // The finally block raises the change notice on every path, including the early
            // returns and the case where no plugin matches.
            try
            {
                if (context == null)
                {
                    Logger.LogMessage(@"Plugin to activate/deactivate is null", Logger.Level.Debug);
                    return;
                }

                if (PluginsInfo == null)
                {
                    Logger.LogMessage(@"Plugins null!", Logger.Level.Debug);
                    return;
                }

                foreach (Models.PluginInfo pluginInfo in PluginsInfo)
                {
                    if (pluginInfo == null)
                    {
                        Logger.LogMessage(@"Plugin info is null", Logger.Level.Debug);
                        continue;
                    }

                    // Only the first matching entry is updated; the method returns right after it.
                    if (!context.Equals(pluginInfo))
                        continue;

                    pluginInfo.ActualState = actualState;

                    // IsActive is only changed for settled states; any other state keeps the
                    // user's last requested value.
                    if (pluginInfo.ActualState == PluginActualState.Activated)
                        pluginInfo.IsActive = true;
                    else if (pluginInfo.ActualState == PluginActualState.Deactivated)
                        pluginInfo.IsActive = false;

                    // The default value (no state yet) and Failed count as not running, just like
                    // Deactivated; every other state counts as running.
                    if (pluginInfo.ActualState == PluginActualState.Deactivated
                        || pluginInfo.ActualState == default(PluginActualState)
                        || pluginInfo.ActualState == PluginActualState.Failed)
                        pluginInfo.IsReallyActive = false;
                    else
                        pluginInfo.IsReallyActive = true;

                    return;
                }
            }
            finally
            {
                RaisePropertyChanged(() => PluginsInfo);
            }
        }

        /// <summary>
        /// Handles messages published with notifications that update-related operations failed or completed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateInfo(object sender, EventArgs<Models.SoftwareInfo> e)
        {
            if (e.Data != null)
            {
                // A newer version of the client software itself is offered for installing, whether
                // or not the user requested the check, unless the user asked to be reminded later.
                if (string.Equals(e.Data.Name, SharedConstants.SoftwareName, StringComparison.OrdinalIgnoreCase))
                {
                    // Software updated
                    Logger.LogMessage(@"Software updated...", Logger.Level.Info);
                    PromptForUpdateIfRequired();
                }
                else
                {
                    // Results for other packages are shown only for a check the user started;
                    // background checks stay silent.
                    if (IsUpdateRequested)
                    {
                        string caption = (string)Application.Current.FindResource(Shared.Constants.UiStrings.UpdateCaption);

                        // Checked for pending update
                        if (e.Data.Name.Equals(string.Empty))
                        {
                            string message = (string)Application.Current.FindResource(Shared.Constants.UiStrings.NoUpdateMessage);
                            Logger.LogMessage(string.Format(Shared.Constants.UiStrings.ShowMessageFormat, caption, message), Logger.Level.Debug);
                            HelperMethods.ShowMessageWindowAsync(message, caption, MessageButtons.Ok,
                                MessageBoxImage.Error);
                        }
                        else
                        {
                            string message = (string)Application.Current.FindResource(Shared.Constants.UiStrings.FetchUpdateSuccessMessage);
                            Logger.LogMessage(string.Format(Shared.Constants.UiStrings.ShowMessageFormat, caption, message), Logger.Level.Debug);
                            HelperMethods.ShowMessageWindowAsync(message, caption, MessageButtons.Ok,
                                MessageBoxImage.Error);
                        }
                    }
                }
            }
            else
            {
                // Checked for pending update failed
                if (IsUpdateRequested)
                {
                    // A null payload means the check itself failed.
                    string message = (string)Application.Current.FindResource(Shared.Constants.UiStrings.FetchUpdateFailMessage);
                    string caption = (string)Application.Current.FindResource(Shared.Constants.UiStrings.UpdateCaption);
                    Logger.LogMessage(string.Format(Shared.Constants.UiStrings.ShowMessageFormat, caption, message), Logger.Level.Info);
                    HelperMethods.ShowMessageWindowAsync(message, caption, MessageButtons.Ok, MessageBoxImage.Information);
                }
                else
                {
                    // When the check was not requested and returns nothing, it is only traced.
                    Logger.LogMessage(UiStrings.NoUpdateFound, Logger.Level.Trace);
                }
            }

            // The flag is cleared after every result, so only the first reply after a request
            // shows a message.
            IsUpdateRequested = false;
        }

        private void OptionsViewModelOnPinStateUpdated(object sender, EventArgs<PinStateUpdated> e)
        {
            loadPinStates(e.Data);
        }
    }
}
