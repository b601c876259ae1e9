namespace Ui.ViewModels
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Windows;
	using System.Windows.Data;
	using Common;
	using Common.Collections;
	using Common.EventArgs;
	using Common.ExtensionMethods;
	using Common.Helpers.Methods;
	using Common.Resources.Languages;
	using GalaSoft.MvvmLight;
	using GalaSoft.MvvmLight.Ioc;
	using GalaSoft.MvvmLight.Messaging;
	using Shared.Helpers;
	using Shared.Models;
	using Ui.Abstract;
	using Ui.Constants;
	using Ui.Core;
	using Ui.Enumerations;
	using Ui.Helpers;
	using Ui.Models;
	using Ui.XmlConfiguration;
	using Ui.XmlConfiguration.Models;

	public partial class ConfigurationDataViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
	{
		#region Jogging Settings

		/// <summary>
		/// Moves the selected jog step one place down in the list.
		/// </summary>
		private void MoveJogIncrementStepDown()
		{
			if (this._jogStep != null)
			{
				int index = this._jogSteps.IndexOf(this._jogStep);
				// On the last item the new index equals the old one, so the swap targets the same
				// slot and the selection stays on the last step.
				int newIndex = index < this._jogSteps.Count - 1 ? index + 1 : index;

				if (HelperMethods.Swap<JogStep>(this._jogSteps, index, newIndex))
				{
					this.SelectedJogIncrementValue = this._jogSteps[newIndex];

					//Ensures the calculations are done again
					this.ApplyJogSteps(this._jogSteps, true);
				}
			}
		}

		/// <summary>
		/// Adds a jog step after the selected one, or at the end of the list.
		/// </summary>
		private void AddIncrementJogStep()
		{
			int index = -1;
			int displayOrder = 0;

			if (this._jogSteps.Count > 0)
			{
				// The new display order is one above the current maximum, so it stays unique even
				// after steps have been reordered or deleted.
				displayOrder = this._jogSteps.Max(x => x.Id) + 1;

				if (this._jogStep != null)
				{
					// Inserting right after the selection; when nothing is selected, index stays
					// -1, and when the selection is no longer in the list, it is 0; either way the
					// step goes to the end of the list.
					index = this._jogSteps.IndexOf(this._jogStep) + 1;
				}
			}

			if (index <= 0)
			{
				index = this._jogSteps.Count;
			}

			double tempValue;
			if (index == 0 && this._jogSteps.IsEmpty())
			{
				tempValue = PMConstants.DoubleDefaultValue;
			}
			else
			{
				// Each new step defaults to ten times the step before the insert point, e.g. after
				// a 0.1 step the new one is 1. When the list is empty or the product is not
				// positive, the first step picker value is used instead.
				tempValue = this._jogSteps[index - 1].Value * 10;
			}

			this._jogSteps.Insert(
				index,
				index > 0
					? new JogStep(displayOrder, tempValue > 0 ? tempValue : PMConstants.PredefinedJogRates.First().Value)
					: new JogStep(displayOrder, PMConstants.PredefinedJogRates.First().Value));

			this.SelectedJogIncrementValue = this._jogSteps[index];

			//Ensures the calculations are done again
			this.ApplyJogSteps(this._jogSteps, true);
		}

		/// <summary>
		/// Deletes the currently selected jog step from the list.
		/// </summary>
		private void DeleteJogIncrementStep()
		{
			if (this._jogStep == null)
			{
				return;
			}

			int index = this._jogSteps.IndexOf(this._jogStep);
			// A selected step that is no longer in the list gives -1 here, and then nothing is
			// removed or marked dirty.
			if (index > -1)
			{
				this._jogSteps.Remove(this._jogStep);

				if (this._jogSteps.Count > 0)
				{
					// After a delete the selection moves to the step that was above the removed
					// one, or to the new first step when the first was removed.
					this.SelectedJogIncrementValue = index > 0 ?
						this._jogSteps[index - 1] :
						this._jogSteps[index];
				}
				else
				{
					//Clear the selected jogstep
					this.SelectedJogIncrementValue = null;
				}

				this.ApplyJogSteps(this._jogSteps, true);
			}
		}

		#endregion;

		#region Other Methods

		// Another design's control action types (go to zero, spindle origins) and warning dialog: none here, and nothing calls these.
#if FOREIGN_DESIGN
		/// <summary>
		/// Sends the zero command, and refreshes the values.
		/// </summary>
		private void GoToZero()
		{
			if (Helpers.UtilityMethods.ShowConfirmationDialogOnWarning(AppResources.ToZeroMsg, AppResources.ToZeroConfirm))
			{
				//Send the command to go to the zero position.
				this.ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(new CompositeID(ControlActionType.GoTo), 1)));
			}
		}

		/// <summary>
		/// Sets the current spindle value as the auto tool origin value.
		/// </summary>
		private void SetCurrSpindleValueAsAutoToolOrigin()
		{
			this._pmControls.SetValue(new CompositeID(ControlActionType.SetCurrSpindleValueAsAutoToolOrigin), 0);
		}

		/// <summary>
		/// Sets the current spindle value as the server settings value.
		/// </summary>
		private void SetCurrSpindleValueAsServerSettingsValue()
		{
			this._pmControls.SetValue(new CompositeID(ControlActionType.SetCurrSpindleValueAsServerSettingsValue), 1);
		}
#endif

		/// <summary>
		/// Reads the axes supported by the current module.
		/// </summary>
		private void LoadSupportedAxes()
		{
			var module = SimpleIoc.Default.GetInstance<ModuleManager>().GetModule();
			this._axisOrderArray = module.GetSupportedAxes();
		}

		/// <summary>
		/// Adds the filtered spindle inputs view of the hardware pins.
		/// </summary>
		private void PopulateHardwarePins()
		{
			this.SpindleInputsPinCollection.Add("SpindleInputsKey",
				new CollectionViewEntity(new CollectionViewSource() { Source = this.HardwarePins }, this.InputHardwarePinsFilter));
		}

		#endregion;

		#region Add Server Functionality

		internal void OnFindDevice(object sender, EventArgs<bool> errorArg)
		{
			// The searched address and port are stored first so that both outcomes below see the
			// values that were looked up.
			this._newServerIpAddress = this.SrvIpToFind;
			this._newServerPort = this.SrvPortToFind;

			// A true flag makes the server as available and cancels the pending lookup; otherwise
			// the server is marked unavailable, adding is cancelled, and the online check runs
			// again.
			if (errorArg.Data)
			{
				if (this.SelectedServer != null)
				{
					this.SelectedServer.IsAvailable = true;
				}
				this.ServerCheckResult = "";
				this._addServerTimerState.Canceled = true;
				return;
			}

			if (this.SelectedServer != null)
			{
				this.SelectedServer.IsAvailable = false;
				// Another design's add-server dialog: no such handler here.
#if FOREIGN_DESIGN
				this.OnCancelAddServer(this, EventArgs.Empty);
#endif
			}
			// Another design's server check: no such method here.
#if FOREIGN_DESIGN
			this.ServerCheckOnline(DeviceConnectionState.Connected, true);
#endif
		}

		#endregion;

		#region Reset Configuration

		/// <summary>
		/// Discards the pending changes and restores the client and server configuration.
		/// </summary>
		public void CancelSettings()
		{
			// The language is restored before the reset tasks run, and only when the edited copy
			// differs from the active setting.
			if (!object.Equals(this._pmControls.ClientSettings.System.DefaultLanguage, this.ClientSettingsLocalCopy.System.DefaultLanguage))
			{
				this.Language = this._pmControls.ClientSettings.System.DefaultLanguage;
			}

			Action[] actionList = new Action[]
			{
				this.ResetClientConfiguration,
				this.ResetServerConfiguration
			};

			// Client settings are reset first and server settings second, in the order of this
			// array.
			UtilityMethods.StartTasksInQueue(actionList, null);
		}

		/// <summary>
		/// Applies the language reported by the server.
		/// </summary>
		private void LoadServerLanguage()
		{
			string languageName = this._pmControls.GetStringValue(PMID.ServerLocaleId);
			if (string.IsNullOrEmpty(languageName))
			{
				return;
			}

			CultureInfo culture = HelperMethods.GetGenericCulture(languageName);
			// When the reported culture already matches the default language, nothing is changed
			// and no language change is signalled.
			if (culture.Equals(this._pmControls.ClientSettings.System.DefaultLanguage))
			{
				return;
			}

			this._pmControls.ClientSettings.System.DefaultLanguage = culture;
			this.Language = culture;

			// These texts are read again after the culture switch so they show in the new
			// language.
			this._srvFileErrorMessage = AppResources.SrvFileErrorMessage;
			this._customReportTemplateFolder = AppResources.CustomReportTemplateFolder;

			this._localizationManager.SetApplicationCulture(this._pmControls.ClientSettings.System.DefaultLanguage);

			this.OnLanguageChanged();
		}

		#region Client Configuration

		private void ResetClientConfiguration()
		{
			this.UpdateMacroData();
			this.UpdateShortcuts();
			this.OnMacrosUpdated();
		}

		#endregion;

		#region Server Configuration

		private void ResetServerConfiguration()
		{
			// When the server is not available, the server side is left as it is and no settings
			// updated event is raised.
			if (!this._pmControls.Available)
			{
				return;
			}

			// The flag stays set while the reset runs and is cleared in the finally block even if
			// a step throws. ResetServerSettings clears it on its own exit, so it is already false
			// for the event raised afterwards.
			this._clientVisualState.IsUpdatingConfig = true;

			try
			{
				// The server list is filled only when it exists and is empty, so entries already
				// loaded are not added twice.
				if (this._servers != null && this._servers.Count == 0)
				{
					this.PopulateFromCache();
				}

				this.LoadServerLanguage();
				this.UpdateServerSettings();
				this.ResetServerSettings();

				this.SettingsUpdated.Raise(this, new SettingsUpdatedEventArgs(true, false, false));
			}
			finally
			{
				this._clientVisualState.IsUpdatingConfig = false;
			}
		}

		private void ResetServerSettings()
		{
			this._clientVisualState.IsUpdatingConfig = true;

			try
			{
				// Another design's server list entry: no such list method or ServerInfo constructor here.
#if FOREIGN_DESIGN
				// The list entry is added on the dispatcher thread because this method can run
				// from a queued task.
				Helpers.UtilityMethods.RunInDispatcherThread(() => this.AddServerInfoItem(new ServerInfo("Add New Server", this._clientVisualState), true));

#endif
				this.UpdateServerData();
				this.ResetServerHardware();
				this.ResetSpindleInputs(null);
				this.PrepMcCtrlSettings();
				this.LoadJogSteps();
				this.ResetServerLimits();
			}
			finally
			{
				this._clientVisualState.IsUpdatingConfig = false;
			}
		}

		private void ResetServerHardware()
		{
			// Without a local copy of the server settings there is no G-code init string to parse,
			// so nothing is applied.
			if (this.ServerSettingsLocalCopy == null) return;

			this._clientVisualState.IsUpdatingConfig = true;
			// The G-code init string is parsed and its values are applied while the updating flag
			// is set.
			this.GCodeInitStringParams = this._xmlConfig.ParseGCodeInitString(this.ServerSettingsLocalCopy.Server.GCodeInitString, this._pmControls);
			this._clientVisualState.IsUpdatingConfig = false;
		}

		#endregion;

		#endregion;
	}
}
