/*
 * Licensing requests from the UI (trial activation, applying a key, refreshing info) become
 * ControlAction events for the core this singleton registers with in its constructor. Incoming
 * licence info packets are decoded by module generation and republished as events. Lists of
 * expiring features and trials are formatted into localized warnings for the main window. The
 * constructor resolves the client state and configuration view model from SimpleIoc, so both must
 * be registered before Current is first read.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight.Ioc;
using EvlaRix.Abstract;
using EvlaRix.Model;
using Shared.Core;
using Shared.Models;
using Ui.Abstract;
using Ui.Constants;
using Ui.Core;
using Ui.LicenseFeatures;
using Ui.ViewModels;
using Application = System.Windows.Application;
using BitConverter = System.BitConverter;
using PMID = Shared.Models.PMID;

#endregion

namespace Ui.Models.Licensing
{
	internal sealed class LicenceManager : ILicenseManager, IControlActionEventPublisher
	{
		#region Fields

		/// <summary>
		/// Lazy defaults to thread-safe single execution, so the private constructor runs once, on
		/// the first read of Current.
		/// </summary>
		private static readonly Lazy<LicenceManager> Instance = new(() => new LicenceManager());
		/// <summary>
		/// Held as object and cast back at each use; each cast matches the type it was resolved as
		/// in the constructor.
		/// </summary>
		private readonly object _clientLicensing;
		private readonly object _client;
		private string? _activationCode;

		#endregion
	
		#region Constructors

		private LicenceManager()
		{
			_client = SimpleIoc.Default.GetInstance<ClientVisualState>();
			_clientLicensing = SimpleIoc.Default.GetInstance<ConfigurationDataViewModel>();
			MainCore.Instance.RegisterControlActionEventPublisher(this);
		}

		#endregion

		#region Properties

		public string? ActivationCode
		{
			get => _activationCode;
			// Every assignment raises ActivationCodeChanged, even when the new code equals the old
			// one.
			private set
			{
				_activationCode = value;
				OnLicenceCodeChanged(_activationCode);
			}
		}
		
		public bool IsRealDeviceSelected => !((ConfigurationDataViewModel)_clientLicensing).IsSimulatorSelected;

		public string? LicenceManagerLongFeaturesMessage { get; private set; }

		public string? LicenceManagerShortFeaturesMessage { get; private set; }

		public string? LicenceManagerTrialsMessage { get; private set; }

		#endregion
        
		#region Methods

		public event EventHandler<EventArgs<byte[]>>? LicenseInfoChanged;
		private void OnLicenseInfoChanged(byte[] data) => LicenseInfoChanged?.Invoke(this, new EventArgs<byte[]>(data));
		

		public event EventHandler<EventArgs<HashSet<LicenseCode>>>? ActiveFeaturesChanged;
		private void OnActiveFeaturesChanged(HashSet<LicenseCode> features) => ActiveFeaturesChanged?.Invoke(this, new EventArgs<HashSet<LicenseCode>>(features));

		public event EventHandler<EventArgs<string>>? ActivationCodeChanged;
		private void OnLicenceCodeChanged(string code) => ActivationCodeChanged?.Invoke(this, new EventArgs<string>(code));

		public event EventHandler? DeviceChanged;
		private void OnDeviceChanged() => DeviceChanged?.BeginInvoke(this, EventArgs.Empty, null, null);
		
		
		public void ActivateTrial(LicenseCode id)
		{
			// The enum goes through int to double to fit the numeric ControlAction value, so an id
			// of 5 is sent as 5.0.
			OnControlActionDone(new Shared.Models.ControlAction(PMID.RequestTrial, (double)(int)id));
			// The current module type is sent right after the request, so the receiver gets both
			// in that order.
			SendCurrentModuleType();
		}

		public void RequestLicenseInfoUpdate()
		{
			OnControlActionDone(new Shared.Models.ControlAction(PMID.BtnUpdateLicenseInfo, 1d));
		}

		/// <summary>
		/// The key travels as a string payload, unlike the numeric trial and module-type actions.
		/// </summary>
		public void ApplyLicense(string code)
		{
			OnControlActionDone(new Shared.Models.ControlAction(PMID.DevLicenseKeyId, code));
			SendCurrentModuleType();
		}

		private void SendCurrentModuleType()
		{
			// Same int-then-double widening as the trial id.
			double id = (int)((ClientVisualState)_client).LoadedModuleGeneric;
			OnControlActionDone(new Shared.Models.ControlAction(PMID.CurrentModuleTypeId, id));
		}

		#region Logging methods

		public void LogMessage(string message) => Logger.LogMessage(message, Shared.Core.Logger.Level.Info, "");
		public void LogError(Exception e) => Logger.Log(e, Shared.Core.Logger.Level.Error, "XID_CameraBaseOpErrWhileGettingImg");
		public void LogError(string message) => Logger.LogMessage(message, Shared.Core.Logger.Level.Warning, "");
		
		/// <summary>
		/// Entries are joined with newlines and no trailing one, so ["A","B"] becomes "A\nB", which
		/// fills the {0} slot of the resource text. A null list throws; an empty list returns and
		/// leaves the message and warnings unchanged.
		/// </summary>
		public void ExpiringFeaturesLongChanged(List<string> expiringFeaturesList)
		{
			if (expiringFeaturesList is null)
			{
				throw new ArgumentNullException(nameof(expiringFeaturesList));
			}

			if (expiringFeaturesList.Count == 0)
			{
				return;
			}

			var output = string.Empty;
			for (var i = 0; i < expiringFeaturesList.Count; i++)
			{
				output += expiringFeaturesList[i];
				if (i != expiringFeaturesList.Count - 1)
				{
					output += "\n";
				}
			}
			// TryFindResource yields null for a missing key, and string.Format then throws, so the
			// resource must exist.
			LicenceManagerLongFeaturesMessage = string.Format((string)Application.Current.TryFindResource("XID_LicenceManagerLongFeaturesMessage:Text"), output);
			ShowExpiryWarning(LicenceManagerLongFeaturesMessage);
		}
		
		/// <summary>
		/// Same joining and empty/null rules as the long variant, with its own resource key.
		/// </summary>
		public void ExpiringFeaturesShortChanged(List<string> expiringFeaturesList)
		{
			if (expiringFeaturesList is null)
			{
				throw new ArgumentNullException(nameof(expiringFeaturesList));
			}
            
			if (expiringFeaturesList.Count == 0)
			{
				return;
			}

			var output = string.Empty;
			for (var i = 0; i < expiringFeaturesList.Count; i++)
			{
				output += expiringFeaturesList[i];
				if (i != expiringFeaturesList.Count - 1)
				{
					output += "\n";
				}
			}
			LicenceManagerShortFeaturesMessage = string.Format((string)Application.Current.TryFindResource("XID_LicenceManagerShortFeaturesMessage:Text"), output);
			ShowExpiryWarning(LicenceManagerShortFeaturesMessage);
		}
		
		/// <summary>
		/// Same joining and empty/null rules again, storing the trials message.
		/// </summary>
		public void ExpiringTrialsChanged(List<string> expiringFeaturesList)
		{
			if (expiringFeaturesList is null)
			{
				throw new ArgumentNullException(nameof(expiringFeaturesList));
			}

			if (expiringFeaturesList.Count == 0)
			{
				return;
			}

			var output = string.Empty;
			for (var i = 0; i < expiringFeaturesList.Count; i++)
			{
				output += expiringFeaturesList[i];
				if (i != expiringFeaturesList.Count - 1)
				{
					output += "\n";
				}
			}
			LicenceManagerTrialsMessage = string.Format((string)Application.Current.TryFindResource("XID_LicenceManagerTrialsMessage:Text"), output);
			ShowExpiryWarning(LicenceManagerTrialsMessage);
		}

		/// <summary>
		/// An expiry warning is shown among the main window's notifications.
		/// </summary>
		private static void ShowExpiryWarning(string message) => SimpleIoc.Default.GetInstance<MainWindowViewModel>().ShowClientWarning(message);

		#endregion
        

		#region Control Starter and Validator

		/// <summary>
		/// Each request method reports only through this event; with no handler attached the action
		/// is dropped.
		/// </summary>
		public event EventHandler<EventArgs<Shared.Models.ControlAction>>? ControlActionDone;
		
		private void OnControlActionDone(Shared.Models.ControlAction action)
		{
			ControlActionDone?.Invoke(this, new EventArgs<Shared.Models.ControlAction>(action));
		}

		#endregion

		#endregion

		#region Singelton

		internal static LicenceManager Current => Instance.Value;

		#endregion

		internal void ProcessLicenseInfo(byte[] data)
		{
			var controls = SimpleIoc.Default.GetInstance<PmControls>();
			// The generation is read from the header before the try, so an array too short for the
			// offset throws to the caller instead of being logged. BitConverter uses the machine's
			// byte order.
			var moduleGeneration = BitConverter.ToUInt16(data, PMConstants.IndexNumberOffset);

			try
			{
				// The payload is everything after the fixed command header.
				var payload = HelperMethods.SubArray(data, PMConstants.CMDHeaderSize);

				// Generation 1 forwards the raw payload. Generation 2 parses it into active
				// features, raises the event and updates the menu buttons, in that order. Any
				// other value throws and ends in the catch below.
				switch (moduleGeneration)
				{
					case 1:
						OnLicenseInfoChanged(payload);
						break;
					case 2:
						var activeFeaturesParser = new ActiveFeaturesParser();
						var activeFeatures = activeFeaturesParser.Parse(payload) as ActiveFeatures;
						
						OnActiveFeaturesChanged(activeFeatures);
						controls.ResolveMenuButtons(activeFeatures);
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
			catch (Exception e)
			{
				// Every failure here is logged and swallowed, so callers never see parsing or
				// handler exceptions.
				LogError(e);
			}
		}

		/// <summary>
		/// Going through the property setter makes ActivationCodeChanged fire.
		/// </summary>
		internal void SetActivationCode(string code) => ActivationCode = code;

		internal void RaiseDeviceChanged() => OnDeviceChanged();
	}
}
