/*
 * Handles the main window's menu and toolbar actions: taking a photo, refreshing the plugin list,
 * opening the about, help, license and user profile dialogs, and running plugins through MainCore.
 * Help and license key commands take their target from the loaded configuration and fall back to
 * App constants when the configured command is blank. Opening the license key manager runs in the
 * background; if it fails, an instruction file is written to the desktop and opened instead.
 * Server error and warning events are logged to the server log window and shown to the user, and
 * notifications go both to the messenger and to the notifications view model.
 */
using Common.Collections;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using EvlaRix.Abstract;
using EvlaRix.Abstract.Events;
using EvlaRix.DataService;
using EvlaRix.Model;
using EvlaRix.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Ui.Abstract;
using Ui.Constants;
using Ui.Core;
using Ui.Helpers;
using Ui.Models;
using Wpf.DialogService.Abstract;
using Wpf.DialogService.Services;
using Logger = Shared.Core.Logger;
using Mouse = System.Windows.Input.Mouse;

namespace Ui.ViewModels
{
	public partial class MainWindowViewModel : ViewModelBase, IControlsUpdatedEventSubscriber, IControlActionEventPublisher, IDialogRequestClose
	{
		void ButtonTakePhotoClick()
		{
			MainCore.ExecuteCameraTakePhoto();
		}
		void AddPluginsInfo(List<PluginInfo> newPluginsInfo)
		{
			// PluginsInfo is cleared and refilled only when the new list passes this check, so a
			// null or empty list keeps the entries already shown.
			if (!newPluginsInfo.IsNullOrEmpty())
			{
				PluginsInfo.Clear();

				foreach (var pluginInfo in newPluginsInfo)
				{
					PluginsInfo.Add(pluginInfo);
				}
			}
		}
		void ExecuteAbout()
		{
			DialogService.ShowDialog<AboutWindowViewModel>(this);
		}
		void ExecuteHelp()
		{
		    var helpCommand = MainCoreSettingsProvider.Instance.ConfigData.HelpCommand;
			// A non-blank configured command must be an absolute URI, since the Uri constructor
			// throws for a relative string.
			var url = !string.IsNullOrWhiteSpace(helpCommand.Command) 
						? new Uri(helpCommand.Command) 
						: new Uri(App.HelpCommand);

			MainCore.OpenHelpFile(url);
		}
		void ExecuteLicense()
		{
			var licService = new XmlLicenceInfoService();
			var wndService = new ModelessDialogService();
			var licManager = new LicenseManager();

			DialogService.ShowDialog<LicManagerViewModel>(this, () => new LicManagerViewModel(licService, wndService, licManager));
		}
		void ExecutePluginCommand(object obj)
		{
			// The command parameter must be a PluginInfo; a plugin whose CanExecute is false is
			// skipped without any message.
			var source = (PluginInfo)obj;

			if (source.CanExecute)
			{
				MainCore.ExecutePlugin(source);
			}
		}
		void ExecuteUserProfile()
		{
			ModelessDialogService.ShowDialog(this);
		}
		void OpenLicenseKeyPath()
		{
			try
			{
				var isRusCulture = PmUiUtils.IsCultureValid(MainCoreSettingsProvider.Instance.ConfigData.CultureInfoName, Constants.CultureConstants.RuCulture);

				var url = !string.IsNullOrWhiteSpace(MainCoreSettingsProvider.Instance.ConfigData.KeyFileManagerCommand.Command) //случай если концигурационный файл не смог сохраниться в рабочую папку, и вернулся дефолтный вариант, тогда Command ==null и будет проигнорирован
					? new Uri(MainCoreSettingsProvider.Instance.ConfigData.KeyFileManagerCommand.Command)  
					: new Uri(App.KeyInfUri);

				// The outer catch sees only failures raised before the task starts, such as a bad
				// Uri; errors from OpenLicenseKeyPath surface through the continuation's Exception
				// instead.
				Task.Factory.StartNew(() => MainCore.OpenLicenseKeyPath(url)).ContinueWith(r =>
				{
					if (r.Exception != null)
					{
						Logger.Log(r.Exception, Logger.Level.Error, "Unable to open the license key manager.");

						// The culture check made before the task picks which instruction file name
						// is extracted.
						string instrName = isRusCulture ? PMConstants.LicRuFileName : PMConstants.LicEnFileName;
                        string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), instrName);

						// The embedded resource name is the executing assembly's name followed by
						// the instruction folder and the file name; the file is opened only after
						// it has been written.
						if (UtilityMethods.WriteResourceToFile(Assembly.GetExecutingAssembly().GetName().Name + ".Resources.Instructions.ru." + instrName, path))
						{
							Logger.LogInfo(string.Format("Instruction file '{0}' of 'License key' saved.", path));

							HelperMethods.ShowMessageDialog((string)Application.Current.FindResource("LicenseKeyPath"),
                            							 (string)Application.Current.FindResource("LicenseKeyPath3"), MessageButtons.OK, MessageBoxImage.Information);

							Process.Start(path);
						}
						else
						{
							Logger.LogInfo($"Invaled resource {path} of \'License key\'.");

							HelperMethods.ShowMessageDialog((string)Application.Current.FindResource("LicenseKeyPath"),
																  (string)Application.Current.FindResource("LicenseKeyPath1"), MessageButtons.OK, MessageBoxImage.Warning);
						}
					}
				});
			}
			catch (Exception ex)
			{
				Logger.Log(ex, Logger.Level.Error);
			}
		}
		void OpenControlActionEventHandler(Common.EventArgs.EventArgs<StrValAction> e)
		{
			ushort isSrvError = PMID.SrvErrorId.IndexNumber;
			ushort isSrvWarning = PMID.SrvWarningId.IndexNumber;

			// Only the server error and server warning ids are handled; any other control action
			// is ignored. Both kinds are logged before the user sees them.
			if (e.Data.ControlInfo.IndexNumber.Equals(isSrvError) || e.Data.ControlInfo.IndexNumber.Equals(isSrvWarning))
			{
				AddRecordToServerLogWindow(e.Data);
				if (e.Data.ControlInfo.IndexNumber.Equals(isSrvError))
				{
					ShowServerError(e.Data.Value, MessageBoxImage.Warning);
				}
				else if (e.Data.ControlInfo.IndexNumber.Equals(isSrvWarning))
				{
					ShowServerWarning(e.Data.Value);
				}
			}
		}
		void AddNotificationEventHandler(Notification notification)
		{
			// The notification is broadcast on the notify token and also stored in the
			// NotificationsViewModel instance resolved from the container.
			Messenger.Default.Send(notification, MessengerTokens.NotifyToken);

			var notificationsViewModel = SimpleIoc.Default.GetInstance<NotificationsViewModel>();
			notificationsViewModel.AddNotification(notification);
		}
	}
}
