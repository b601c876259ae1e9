/*
 * Backs the axis control tab with MVVM Light commands, one per action per axis, for the axes X, Y,
 * Z, A, B, C, U, V and W. The constructor keeps the shared controls and client visual state,
 * builds the axis key table and the command table, and passes the command table to the keyboard
 * manager's RegisterAllCommands. Each public command property creates its RelayCommand on first
 * read and caches it in a private field, so the view always binds to the same instance. A handler
 * for controls-updated notifications is built once and exposed through a property, so a publisher
 * can attach and detach it.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using Ui.Abstract;
using GalaSoft.MvvmLight.Threading;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Ui.Core;
using Ui.Views;
using Shared.Models;

namespace Ui.ViewModels
{
	/// <summary>
	/// View Model for the axis control tab.
	/// </summary>
	public partial class AxisControlViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
	{
		/// <summary>
		/// Declared to satisfy IControlActionEventPublisher; subscribers receive the ControlAction
		/// wrapped in the generic event args.
		/// </summary>
		public event EventHandler<Common.EventArgs.EventArgs<ControlAction>> ControlActionDone;

		/// <summary>
		/// Built once in the constructor from PmControlsOnControlsUpdatedEvent and never
		/// reassigned, so every read of ControlsUpdatedEventHandler yields the same delegate object
		/// for both subscribing and unsubscribing.
		/// </summary>
		private readonly EventHandler<Common.EventArgs.EventArgs<HashSet<CompositeID>>> controlsUpdatedEventHandler;
		/// <summary>
		/// Exposes the handler rather than subscribing here, which lets the event source decide
		/// when the view model starts and stops receiving sets of changed control IDs.
		/// </summary>
		public EventHandler<Common.EventArgs.EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler => controlsUpdatedEventHandler;

		private readonly PmControls controls;
		private readonly ClientVisualState clientState;

		/// <summary>
		/// Filled by RegisterControls in the constructor, mapping each control ID to an array of
		/// key strings.
		/// </summary>
		private readonly Dictionary<CompositeID, string[]> axisKeys;
		private readonly Dictionary<CompositeID, CompositeID> axesMap;
		/// <summary>
		/// Filled by GetButtonZeroCommands; this exact dictionary instance is the one handed to the
		/// keyboard manager, so replacing the field later would not change what the keyboard
		/// manager holds.
		/// </summary>
		private readonly Dictionary<CompositeID, ICommand> axesCommands;

		/// <summary>
		/// Reads the axis controls from the given controls and registers the axis buttons for the
		/// keyboard shortcuts.
		/// </summary>
		public AxisControlViewModel(PmControls controls, ClientVisualState clientState, KeyboardManager keyboardManager)
		{
			// The injected controls and state are stored before the table builders run, and the
			// builders' results go into readonly fields that can only be set here.
			this.controls = controls;
			this.clientState = clientState;
			axisKeys = RegisterControls();
			axesCommands = GetButtonZeroCommands();
			controlsUpdatedEventHandler = PmControlsOnControlsUpdatedEvent;
			keyboardManager.RegisterAllCommands(axesCommands);
		}

		/// <summary>
		/// Holds the sheet alignment window instance and starts as null, meaning no window has been
		/// created yet.
		/// </summary>
		private SheetAlignmentWindow sheetAlignmentWindow = null;
		private bool isNudgeWindowActive;
		private bool isSheetAlignmentWindowActive;
		private bool mCoordSelected;

		/// <summary>
		/// Backing fields for the lazily created commands; each stays null until its public
		/// property is first read.
		/// </summary>
		private ICommand zeroAxisXCommand;
		private ICommand zeroAxisYCommand;
		private ICommand zeroAxisZCommand;
		private ICommand zeroAxisACommand;
		private ICommand zeroAxisBCommand;
		private ICommand zeroAxisCCommand;
		private ICommand zeroAxisUCommand;
		private ICommand zeroAxisVCommand;
		private ICommand zeroAxisWCommand;
		private ICommand zeroAllAxisCommand;
		private ICommand homeAllCommand;
		private ICommand homeXCommand;
		private ICommand homeYCommand;
		private ICommand homeZCommand;
		private ICommand homeACommand;
		private ICommand homeBCommand;
		private ICommand homeCCommand;
		private ICommand homeUCommand;
		private ICommand homeVCommand;
		private ICommand homeWCommand;
		private ICommand nudgeWindowCommand;
		private ICommand sheetAlignmentWindowCommand;
		private ICommand closeNudgeWindowCommand;
		private ICommand closeSheetAlignmentWindowCommand;
		private ICommand goToSafeZCommand;
		private ICommand halfXCommand;
		private ICommand halfYCommand;
		private ICommand halfZCommand;
		private ICommand halfACommand;
		private ICommand halfBCommand;
		private ICommand halfCCommand;
		private ICommand halfUCommand;
		private ICommand halfVCommand;
		private ICommand halfWCommand;
		private ICommand softLimitsXCommand;
		private ICommand softLimitsYCommand;
		private ICommand softLimitsZCommand;
		private ICommand softLimitsACommand;
		private ICommand softLimitsBCommand;
		private ICommand softLimitsCCommand;
		private ICommand softLimitsUCommand;
		private ICommand softLimitsVCommand;
		private ICommand softLimitsWCommand;
		private ICommand goToZeroXCommand;
		private ICommand goToZeroYCommand;
		private ICommand goToZeroZCommand;
		private ICommand goToZeroACommand;
		private ICommand goToZeroBCommand;
		private ICommand goToZeroCCommand;
		private ICommand goToZeroUCommand;
		private ICommand goToZeroVCommand;
		private ICommand goToZeroWCommand;
		private ICommand homingAndZeroCommand;
		private ICommand homingCommand;
		private ICommand toggleMachineCoordCommand;
		private ICommand toggleSoftLimitsCommand;
		private ICommand forcedHomeACommand;
		private ICommand forcedHomeBCommand;
		private ICommand forcedHomeCCommand;
		private ICommand forcedHomeXCommand;
		private ICommand forcedHomeYCommand;
		private ICommand forcedHomeZCommand;
		private ICommand forcedHomeUCommand;
		private ICommand forcedHomeVCommand;
		private ICommand forcedHomeWCommand;

		#region Commands

		/// <summary>
		/// Trace of the lazy pattern: on the first read softLimitsXCommand is null, so ?? evaluates
		/// the assignment, stores the new RelayCommand and returns it. On the second read the field
		/// is non-null and is returned directly. All nine soft-limit commands share
		/// SetBtnSoftLimits and pick the axis by the PMID button ID captured in the lambda.
		/// </summary>
		public ICommand SoftLimitsXCommand => softLimitsXCommand ?? (softLimitsXCommand = new RelayCommand(() => SetBtnSoftLimits(PMID.BtnSoftLimitsX)));
		public ICommand SoftLimitsYCommand => softLimitsYCommand ?? (softLimitsYCommand = new RelayCommand(() => SetBtnSoftLimits(PMID.BtnSoftLimitsY)));
		public ICommand SoftLimitsZCommand => softLimitsZCommand ?? (softLimitsZCommand = new RelayCommand(() => SetBtnSoftLimits(PMID.BtnSoftLimitsZ)));
		public ICommand SoftLimitsACommand => softLimitsACommand ?? (softLimitsACommand = new RelayCommand(() => SetBtnSoftLimits(PMID.BtnSoftLimitsA)));
		public ICommand SoftLimitsBCommand => softLimitsBCommand ?? (softLimitsBCommand = new RelayCommand(() => SetBtnSoftLimits(PMID.BtnSoftLimitsB)));
		public ICommand SoftLimitsCCommand => softLimitsCCommand ?? (softLimitsCCommand = new RelayCommand(() => SetBtnSoftLimits(PMID.BtnSoftLimitsC)));
		public ICommand SoftLimitsUCommand => softLimitsUCommand ?? (softLimitsUCommand = new RelayCommand(() => SetBtnSoftLimits(PMID.BtnSoftLimitsU)));
		public ICommand SoftLimitsVCommand => softLimitsVCommand ?? (softLimitsVCommand = new RelayCommand(() => SetBtnSoftLimits(PMID.BtnSoftLimitsV)));
		public ICommand SoftLimitsWCommand => softLimitsWCommand ?? (softLimitsWCommand = new RelayCommand(() => SetBtnSoftLimits(PMID.BtnSoftLimitsW)));

		/// <summary>
		/// Unlike the soft-limit commands, each half command binds its own per-axis method group
		/// (BackHalfX through BackHalfW), so no argument is captured.
		/// </summary>
		public ICommand HalfXCommand => halfXCommand ?? (halfXCommand = new RelayCommand(BackHalfX));
		public ICommand HalfYCommand => halfYCommand ?? (halfYCommand = new RelayCommand(BackHalfY));
		public ICommand HalfZCommand => halfZCommand ?? (halfZCommand = new RelayCommand(BackHalfZ));
		public ICommand HalfACommand => halfACommand ?? (halfACommand = new RelayCommand(BackHalfA));
		public ICommand HalfBCommand => halfBCommand ?? (halfBCommand = new RelayCommand(BackHalfB));
		public ICommand HalfCCommand => halfCCommand ?? (halfCCommand = new RelayCommand(BackHalfC));
		public ICommand HalfUCommand => halfUCommand ?? (halfUCommand = new RelayCommand(BackHalfU));
		public ICommand HalfVCommand => halfVCommand ?? (halfVCommand = new RelayCommand(BackHalfV));
		public ICommand HalfWCommand => halfWCommand ?? (halfWCommand = new RelayCommand(BackHalfW));

		/// <summary>
		/// The only command here without a per-axis variant; it calls GoToSafeZ.
		/// </summary>
		public ICommand GoToSafeZCommand => goToSafeZCommand ?? (goToSafeZCommand = new RelayCommand(GoToSafeZ));

		/// <summary>
		/// X, Y and Z zero commands call the FunctionZero…Offset methods, while A through W call
		/// the BtnZero… methods, so the two groups reach different handlers.
		/// </summary>
		public ICommand ZeroAxisXCommand => zeroAxisXCommand ?? (zeroAxisXCommand = new RelayCommand(FunctionZeroXOffset));
		public ICommand ZeroAxisYCommand => zeroAxisYCommand ?? (zeroAxisYCommand = new RelayCommand(FunctionZeroYOffset));
		public ICommand ZeroAxisZCommand => zeroAxisZCommand ?? (zeroAxisZCommand = new RelayCommand(FunctionZeroZOffset));
		public ICommand ZeroAxisACommand => zeroAxisACommand ?? (zeroAxisACommand = new RelayCommand(BtnZeroA));
		public ICommand ZeroAxisBCommand => zeroAxisBCommand ?? (zeroAxisBCommand = new RelayCommand(BtnZeroB));
		public ICommand ZeroAxisCCommand => zeroAxisCCommand ?? (zeroAxisCCommand = new RelayCommand(BtnZeroC));
		public ICommand ZeroAxisUCommand => zeroAxisUCommand ?? (zeroAxisUCommand = new RelayCommand(BtnZeroU));
		public ICommand ZeroAxisVCommand => zeroAxisVCommand ?? (zeroAxisVCommand = new RelayCommand(BtnZeroV));
		public ICommand ZeroAxisWCommand => zeroAxisWCommand ?? (zeroAxisWCommand = new RelayCommand(BtnZeroW));

		/// <summary>
		/// Zeroing all axes goes through the single ZeroAllAxis method rather than invoking the
		/// nine per-axis commands.
		/// </summary>
		public ICommand ZeroAllAxisCommand => zeroAllAxisCommand ?? (zeroAllAxisCommand = new RelayCommand(ZeroAllAxis));

		/// <summary>
		/// Each home command calls its own BtnHome method; the properties follow the same
		/// create-once, cache-in-field rule as the commands above.
		/// </summary>
		public ICommand HomeXCommand => homeXCommand ?? (homeXCommand = new RelayCommand(BtnHomeX));
		public ICommand HomeYCommand => homeYCommand ?? (homeYCommand = new RelayCommand(BtnHomeY));
		public ICommand HomeZCommand => homeZCommand ?? (homeZCommand = new RelayCommand(BtnHomeZ));
		public ICommand HomeACommand => homeACommand ?? (homeACommand = new RelayCommand(BtnHomeA));
		public ICommand HomeBCommand => homeBCommand ?? (homeBCommand = new RelayCommand(BtnHomeB));
		public ICommand HomeCCommand => homeCCommand ?? (homeCCommand = new RelayCommand(BtnHomeC));
		public ICommand HomeUCommand => homeUCommand ?? (homeUCommand = new RelayCommand(BtnHomeU));
		public ICommand HomeVCommand => homeVCommand ?? (homeVCommand = new RelayCommand(BtnHomeV));
		#endregion
	}
}
