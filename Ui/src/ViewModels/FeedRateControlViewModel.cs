/*
 * Exposes feed-rate values and button states from a shared PmControls store to WPF bindings, and
 * turns user input into ControlAction requests. Clicks, keyboard shortcuts and slider moves go
 * through cached RelayCommands or property setters. These check the control's enabled flag or
 * compare with the current value, then raise ControlActionDone; none of them writes to the store.
 * When another component reports changed CompositeIDs, a fixed table maps each ID to the property
 * names that read it, and PropertyChanged is raised so the getters re-read the store. Both lookup
 * tables are built once in the constructor and kept in readonly fields.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Common.Constants;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Shared.Models;
using Ui.Abstract;
using Ui.Core;

namespace Ui.ViewModels
{
	/// <summary>
	/// Publishes control actions and subscribes to control updates; the two sides meet only through
	/// _controlsData, which every getter reads live.
	/// </summary>
	public class FeedRateControlViewModel : ViewModelBase, IControlActionEventPublisher,
		IControlsUpdatedEventSubscriber
	{
		#region Fields

		/// <summary>
		/// Shared controls store that this class only reads, so a displayed value changes only
		/// after the store changes and an update names its ID.
		/// </summary>
		private readonly PmControls _controlsData;

		/// <summary>
		/// Maps each CompositeID to the bound property names that depend on it; filled once in the
		/// constructor and read by OnControlsUpdated.
		/// </summary>
		private readonly Dictionary<CompositeID, string[]> _bindProperyCompositeIdToPropertyNames;

		/// <summary>
		/// Maps each button CompositeID to its command; handed to the keyboard manager so shortcuts
		/// run the same code as clicks.
		/// </summary>
		private readonly Dictionary<CompositeID, ICommand> _bindProperyCompositeIdToCommandsDictionary;

		/// <summary>
		/// Backing fields for the lazily created commands; each is built on first access and then
		/// reused, so the keyboard manager and the view share one instance.
		/// </summary>
		private ICommand _feedRatePlusCommand;

		private ICommand _feedRateMinusCommand;

		private ICommand _feedRateMinCommand;

		private ICommand _feedRateNormalCommand;

		private ICommand _feedRateMaxCommand;

		private ICommand _syncFroSroCommand;

		private ICommand _sliderValueChangedCommand;

		#endregion

		#region Constructor

		/// <summary>
		/// Reads the feed-rate controls from the given controls and registers the feed-rate
		/// buttons for the keyboard shortcuts.
		/// </summary>
		public FeedRateControlViewModel(PmControls controlsData, KeyboardManager keyboardManager)
		{
			_controlsData = controlsData;
			// The field is still null here, so the property's ?? builds a new table; after this
			// assignment the property returns the stored one.
			_bindProperyCompositeIdToPropertyNames = _bindProperyCompositeIdToPropertyNamesDictionary;
			// Same pattern: building this table reads the six command properties, which creates
			// and caches each RelayCommand.
			_bindProperyCompositeIdToCommandsDictionary = _bindCommandsToCompositeIdDictionary;
			// Must follow the previous line, since registration reads the filled command table.
			keyboardManager.RegisterAllCommands(_bindProperyCompositeIdToCommandsDictionary);
		}

		#endregion

		#region Architecture

		#region IControlActionEventPublisher

		/// <inheritdoc />
		public event EventHandler<EventArgs<ControlAction>> ControlActionDone;

		/// <summary>
		/// Wraps the action in EventArgs and raises the event only if a handler is attached.
		/// </summary>
		protected virtual void OnControlActionDone(ControlAction e)
		{ ControlActionDone?.Invoke(this, new EventArgs<ControlAction>(e)); }

		#endregion

		#region IControlsUpdatedEventSubscriber

		/// <inheritdoc />
		public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler => OnControlsUpdated;

		/// <summary>
		/// For each known ID found in the updated set, raises PropertyChanged for every property
		/// bound to it; IDs not in the table are ignored. For example, an update containing
		/// PMID.FrCurPercent refreshes both FrCurPercent and FeedIsOverriden.
		/// </summary>
		private void OnControlsUpdated(object sender, EventArgs<HashSet<CompositeID>> data)
		{
			// If somewhere specific id data exists
			foreach (CompositeID id in _bindProperyCompositeIdToPropertyNamesDictionary.Keys)
			{
				if (data.Data.Contains(id) == false) continue;

				//Raise event for all properties binded to updated id
				for (int i = 0; i < _bindProperyCompositeIdToPropertyNamesDictionary[id].Length; i++)

				{ RaisePropertyChanged(_bindProperyCompositeIdToPropertyNamesDictionary[id][i]); }
			}
		}

		#endregion

		#endregion

		#region Data model configuration

		/// <summary>
		/// Refreshed through the LedIgnoreMovesZIsActive entry of the property-name table.
		/// </summary>
		public bool IgnoreMovesZIsActive => _controlsData.IsActive(PMID.LedIgnoreMovesZIsActive);

		#endregion

		#region Bound Properties

		#region General

		/// <summary>
		///     Check for normal value (1d) too in addition because when UI is set - not signal can be received
		///     from hardware to inform about setting normal value on controller.
		/// </summary>
		public bool FeedIsOverriden
			=> (Math.Abs(FrCurPercent - FrNormal) > CommonSharedConstants.DoubleValueDifference);

		/// <summary>
		///     Gets the machine <see href="PMID.FrCurPercent"></see> for bound UI controls and <see cref="FeedIsOverriden" />
		///     check
		/// </summary>
		public double FrCurPercent
		{
			get { return _controlsData.GetValue(PMID.FrCurPercent); }
			set
			{
				// A value only approximately different from the store's, such as one differing by
				// rounding, sends no action and raises no change.
				if (_controlsData.GetValue(PMID.FrCurPercent).IsApproximatelyEqual(value)) return;
				// The value is not stored here; the request goes out as an action, and the raise
				// below makes bindings re-read the store, so the control shows whatever the store
				// holds at that moment.
				OnControlActionDone(new ControlAction(PMID.FrCurPercent, value));
				RaisePropertyChanged(nameof(FrCurPercent));
			}
		}

		/// <summary>
		///     Gets the machine <see href="PMID.FrCurMinuteId"></see> for bound UI controls
		/// </summary>
		public double FrCurMinute => _controlsData.GetValue(PMID.FrCurMinuteId);

		/// <summary>
		///     Gets the machine <see href="PMID.FrCurRevId"></see> for bound UI controls
		/// </summary>
		public double FrCurRev => _controlsData.GetValue(PMID.FrCurRevId);

		/// <summary>
		///     Gets the machine <see href="PMID.FrMinId"></see> for bound UI controls
		/// </summary>
		public double FrMin => _controlsData.GetValue(PMID.FrMinId);

		/// <summary>
		///     Gets the machine <see href="PMID.FrNormalId"></see> for bound UI controls
		/// </summary>
		public double FrNormal => _controlsData.GetValue(PMID.FrNormalId);

		/// <summary>
		///     Gets the machine <see href="PMID.FrMaxId"></see> for bound UI controls
		/// </summary>
		public double FrMax => _controlsData.GetValue(PMID.FrMaxId);

		#region Buttons

		//btnFrPlus
		public bool BtnFrPlusState
		{
			get { return _controlsData.IsActive(PMID.BtnFrPlusId); }
			// The incoming value is ignored; raising the change makes a two-way binding re-read
			// IsActive from the store, so the state always follows the controls data. The other
			// State setters below work the same way.
			set { RaisePropertyChanged(nameof(BtnFrPlusState)); }
		}

		/// <summary>
		/// Used as the guard in FeedRatePlusCommand as well as by the view.
		/// </summary>
		public bool BtnFrPlusEnabled => _controlsData.IsEnabled(PMID.BtnFrPlusId);

		//btnFrMinus
		public bool BtnFrMinusState
		{
			get { return _controlsData.IsActive(PMID.BtnFrMinusId); }
			set { RaisePropertyChanged(nameof(BtnFrMinusState)); }
		}

		public bool BtnFrMinusEnabled => _controlsData.IsEnabled(PMID.BtnFrMinusId);

		//btnMin
		public bool BtnFrMinState
		{
			get { return _controlsData.IsActive(PMID.BtnFrMinId); }
			set { RaisePropertyChanged(nameof(BtnFrMinState)); }
		}

		public bool BtnFrMinEnabled => _controlsData.IsEnabled(PMID.BtnFrMinId);

		//btnNormal
		public bool BtnFrNormalState
		{
			get { return _controlsData.IsActive(PMID.BtnFrNormalId); }
			set { RaisePropertyChanged(nameof(BtnFrNormalState)); }
		}

		public bool BtnFrNormalEnabled => _controlsData.IsEnabled(PMID.BtnFrNormalId);

		//btnFrMax
		public bool BtnFrMaxState
		{
			get { return _controlsData.IsActive(PMID.BtnFrMaxId); }
			set { RaisePropertyChanged(nameof(BtnFrMaxState)); }
		}

		public bool BtnFrMaxEnabled => _controlsData.IsEnabled(PMID.BtnFrMaxId);

		public bool BtnSyncFroSroEnabled => _controlsData.IsEnabled(PMID.BtnLockFroSroId);

		/// <summary>
		/// The Sync names read PMID.BtnLockFroSroId, here and in both lookup tables.
		/// </summary>
		public bool BtnSyncFroSroState
		{
			get { return _controlsData.IsActive(PMID.BtnLockFroSroId); }
			set { RaisePropertyChanged(nameof(BtnSyncFroSroState)); }
		}

		#endregion

		public double FeedRateFromGcode
		{
			get { return _controlsData.GetValue(PMID.FeedRateFromGcodeId); }
			set
			{
				// Same pattern as FrCurPercent: skip near-equal values, publish an action, then
				// let bindings re-read the store.
				if (_controlsData.GetValue(PMID.FeedRateFromGcodeId).IsApproximatelyEqual(value)) return;
				OnControlActionDone(new ControlAction(PMID.FeedRateFromGcodeId, value));
				RaisePropertyChanged(nameof(FeedRateFromGcode));
			}
		}

		#endregion

		#endregion

		#region Commands

		#region General

		#region Buttons

		/// <summary>
		/// Each button command reads the button's enabled flag from the store, raises its State
		/// property so the view re-reads it, then publishes an action carrying the button's ID with
		/// value 1. A disabled button does nothing, even when triggered from a keyboard shortcut.
		/// </summary>
		public ICommand FeedRatePlusCommand =>
			_feedRatePlusCommand ??
			(_feedRatePlusCommand =
				new RelayCommand(() =>
				{
					if (!BtnFrPlusEnabled) return;
					RaisePropertyChanged(nameof(BtnFrPlusState));
					// Every button press sends the value 1; the ID alone tells which button was
					// pressed.
					OnControlActionDone(new ControlAction(PMID.BtnFrPlusId, 1));
				}));

		public ICommand FeedRateMinusCommand =>
			_feedRateMinusCommand ??
			(_feedRateMinusCommand =
				new RelayCommand(() =>
				{
					if (!BtnFrMinusEnabled) return;
					RaisePropertyChanged(nameof(BtnFrMinusState));
					OnControlActionDone(new ControlAction(PMID.BtnFrMinusId, 1));
				}));

		public ICommand FeedRateMinCommand =>
			_feedRateMinCommand ??
			(_feedRateMinCommand =
				new RelayCommand(() =>
				{
					if (!BtnFrMinEnabled) return;
					RaisePropertyChanged(nameof(BtnFrMinState));
					OnControlActionDone(new ControlAction(PMID.BtnFrMinId, 1));
				}));

		public ICommand FeedRateNormalCommand =>
			_feedRateNormalCommand ??
			(_feedRateNormalCommand =
				new RelayCommand(() =>
				{
					if (!BtnFrNormalEnabled) return;
					RaisePropertyChanged(nameof(BtnFrNormalState));
					OnControlActionDone(new ControlAction(PMID.BtnFrNormalId, 1));
				}));

		public ICommand FeedRateMaxCommand =>
			_feedRateMaxCommand ??
			(_feedRateMaxCommand =
				new RelayCommand(() =>
				{
					if (!BtnFrMaxEnabled) return;
					RaisePropertyChanged(nameof(BtnFrMaxState));
					OnControlActionDone(new ControlAction(PMID.BtnFrMaxId, 1));
				}));

		public ICommand SyncFroSroCommand =>
			_syncFroSroCommand ??
			(_syncFroSroCommand =
				new RelayCommand(() =>
				{
					if (!BtnSyncFroSroEnabled) return;
					RaisePropertyChanged(nameof(BtnSyncFroSroState));
					OnControlActionDone(new ControlAction(PMID.BtnLockFroSroId, 1));
				}));

		#endregion

		#endregion

		#endregion

		#region Implementation

		/// <summary>
		/// Receives the slider's RoutedPropertyChangedEventArgs; unlike the FrCurPercent setter, it
		/// publishes without raising PropertyChanged.
		/// </summary>
		public ICommand SliderValueChangedCommand =>
			_sliderValueChangedCommand ??
			(_sliderValueChangedCommand = new RelayCommand<RoutedPropertyChangedEventArgs<double>>(args =>
			{
				// A new value approximately equal to FrCurPercent publishes nothing; for example,
				// moving to 1.0 while the store holds 1.0 sends no action.
				if (args.NewValue.IsApproximatelyEqual(FrCurPercent)) return;

				OnControlActionDone(new ControlAction(PMID.FrCurPercent, args.NewValue));
			}));

		/// <summary>
		///     Gets the commands bound to each composite ID.
		/// </summary>
		private Dictionary<CompositeID, ICommand> _bindCommandsToCompositeIdDictionary =>
			_bindProperyCompositeIdToCommandsDictionary ?? new Dictionary<CompositeID, ICommand>
			{
				{PMID.BtnFrPlusId, FeedRatePlusCommand},
				{PMID.BtnFrMinusId, FeedRateMinusCommand},
				{PMID.BtnFrMinId, FeedRateMinCommand},
				{PMID.BtnFrNormalId, FeedRateNormalCommand},
				{PMID.BtnFrMaxId, FeedRateMaxCommand},
				{PMID.BtnLockFroSroId, SyncFroSroCommand}
			};

		/// <summary>
		///     Gets the bound property names for each composite ID as seen here.
		/// </summary>
		private Dictionary<CompositeID, string[]> _bindProperyCompositeIdToPropertyNamesDictionary =>
			_bindProperyCompositeIdToPropertyNames ?? new Dictionary<CompositeID, string[]>
			{
				{
					PMID.FrCurPercent,
					new[] {nameof(FrCurPercent), nameof(FeedIsOverriden)}
				},
				{PMID.FrCurMinuteId, new[] {nameof(FrCurMinute)}},
				{PMID.FrCurRevId, new[] {nameof(FrCurRev)}},
				{PMID.FrMinId, new[] {nameof(FrMin)}},
				{PMID.FrNormalId, new[] {nameof(FrNormal)}},
				{PMID.FrMaxId, new[] {nameof(FrMax)}},
				{
					PMID.BtnFrPlusId,
					new[] {nameof(BtnFrPlusState), nameof(BtnFrPlusEnabled)}
				},
				{
					PMID.BtnFrMinusId,
					new[] {nameof(BtnFrMinusState), nameof(BtnFrMinusEnabled)}
				},
				{
					PMID.BtnFrMinId,
					new[] {nameof(BtnFrMinState), nameof(BtnFrMinEnabled)}
				},
				{
					PMID.BtnFrNormalId,
					new[] {nameof(BtnFrNormalState), nameof(BtnFrNormalEnabled)}
				},
				{
					PMID.BtnFrMaxId,
					new[] {nameof(BtnFrMaxState), nameof(BtnFrMaxEnabled)}
				},
				{
					PMID.BtnLockFroSroId,
					new[] {nameof(BtnSyncFroSroEnabled), nameof(BtnSyncFroSroState)}
				},
				{PMID.FeedRateFromGcodeId, new[] {nameof(FeedRateFromGcode)}},
				{PMID.LedIgnoreMovesZIsActive, new[] {nameof(IgnoreMovesZIsActive)}}
			};

		#endregion
	}
}
