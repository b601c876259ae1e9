/*
 * View model for a dialog offering to check for updates now or be reminded later. Both commands
 * raise CloseRequested, with true for check now and false for remind later. Remind later then uses
 * HelperMethods.StartNewTask to move the next prompt time forward by a fixed interval in the
 * shared configuration settings and save them.
 */
using System;
using System.Windows.Input;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Shared.Core;
using Wpf.DialogService.Abstract;
using Wpf.DialogService.EventArgs;
using Ui.Constants;

namespace Ui.ViewModels
{
	public class UpdatePromtViewModel : ViewModelBase, IDialogRequestClose
	{
		public event EventHandler<DialogCloseRequestedEventArgs> CloseRequested;
		private readonly ICommand _checkForUpdatesCommand;

		private readonly ICommand _remindLaterCommand;

		/// <summary>
		/// Offers to look for updates now or to be reminded later.
		/// </summary>
		public UpdatePromtViewModel()
		{
			_checkForUpdatesCommand = new RelayCommand(HandleCheckForUpdatesClicked);
			_remindLaterCommand = new RelayCommand(HandleRemindLaterClicked);
		}

		public ICommand CheckForUpdatesCmd
		{
			get { return _checkForUpdatesCommand; }
		}

		public ICommand RemindLaterCmd
		{
			get { return _remindLaterCommand; }
		}

		private void HandleCheckForUpdatesClicked()
		{
			// True tells the dialog owner to check now; this view model does no update work
			// itself.
			CloseRequested?.Invoke(this, new DialogCloseRequestedEventArgs(true));
		}

		private void HandleRemindLaterClicked()
		{
			// The dialog is asked to close before the settings work is started.
			CloseRequested?.Invoke(this, new DialogCloseRequestedEventArgs(false));
			HelperMethods.StartNewTask((() =>
			{
				// The configuration view model must already be registered in the default SimpleIoc
				// container.
				var configurationDataVm = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default
					.GetInstance<ConfigurationDataViewModel>();
				uint oldUpdateTimestamp = configurationDataVm.ClientSettingsLocalCopy.System.NextUpdatePromt;
				TimeSpan updatePromtInterval = Ui.Constants.PMConstants.UpdatePromtInterval;
				// Now plus the interval, converted to a uint Unix timestamp.
				uint newUpdateTimestamp = HelperMethods.DateTimeToUnixTimestamp(DateTime.Now + updatePromtInterval);
				Logger.LogMessage(string.Format("[HandleCheckForUpdatesClicked()] old update timestamp: {0}; new update timestamp: {1}", oldUpdateTimestamp, newUpdateTimestamp), Logger.Level.Info, "");
				// The old value is only logged; SaveSettings persists the replacement.
				configurationDataVm.ClientSettingsLocalCopy.System.NextUpdatePromt = newUpdateTimestamp;
				configurationDataVm.SaveSettings();
			}), null);
		}
	}
}
