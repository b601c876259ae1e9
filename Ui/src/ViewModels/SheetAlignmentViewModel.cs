using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using Common.Constants;
using Common.EventArgs;
using Common.Helpers.Behavior;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Shared.Models;
using System.Diagnostics.CodeAnalysis;
using Ui.Abstract;
using Ui.Core;
using Ui.Views.ChildWindows;
using Ui.Helpers;
using System.Windows.Interactivity;
using Ui.Properties;
using Common.Helpers.Methods;

namespace Ui.ViewModels
{
	/// <summary>
	/// Includes all the logic for the sheet alignment group box in the machine setup tab.
	/// </summary>
	public class SheetAlignmentViewModel : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
	{
		/// <summary>
		/// Is raised when the user enters an action on a sheet alignment control.
		/// </summary>
		public event EventHandler<EventArgs<ControlAction>> ControlActionDone;

		/// <summary>
		/// The handler for the CONTROLS_UPDATED signal.
		/// </summary>
		private readonly EventHandler<EventArgs<HashSet<CompositeID>>> _controlsUpdatedEventHandler;

		/// <summary>
		/// Is raised when the machine setup router view model notices a control that has been updated.
		/// </summary>
		public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler
		{
			// This handler is exposed so the publisher of control updates can subscribe it. It
			// refreshes the properties mapped to each reported id.
			get { return _controlsUpdatedEventHandler; }
		}

		/// <summary>
		/// The controls of the machine.
		/// </summary>
		private readonly PmControls _pmControls;

		/// <summary>
		/// The dictionary which holds the notifications for the UI properties of the CONTROLS_UPDATED signal.
		/// </summary>
		private readonly Dictionary<CompositeID, string[]> _notifyPropertyNamesAtControlsUpdatedForUIProperties;

		/// <summary>
		/// The dictionary which holds the commands of the CompositeIDs.
		/// </summary>
		private readonly Dictionary<CompositeID, ICommand> _commandsForCompositeIds;

		/// <summary>
		/// Reads the alignment controls from the given controls and registers the alignment
		/// buttons for the keyboard shortcuts.
		/// </summary>
		public SheetAlignmentViewModel(PmControls pmControls, KeyboardManager keyboardManager)
		{
			_pmControls = pmControls;
			_notifyPropertyNamesAtControlsUpdatedForUIProperties = CreateNotifyPropertyNamesAtControlsUpdatedForUIProperties();
			_commandsForCompositeIds = CreateCommandsForCompositeIds();
			_controlsUpdatedEventHandler = HandleControlNotification;
			keyboardManager.RegisterAllCommands(_commandsForCompositeIds);
		}

		/// <summary>
		/// Backing field of <see cref="BtnAlignmentHelpEnabled"/>.
		/// </summary>
		private bool _btnAlignmentHelpEnabled;

		/// <summary>
		/// Backing field of <see cref="BtnAlignmentHelpState"/>.
		/// </summary>
		private bool _btnAlignmentHelpState;

		/// <summary>
		/// Backing field of <see cref="FirstAlignmentPositionCommand"/>.
		/// </summary>
		private ICommand _firstAlignmentPositionCommand;

		/// <summary>
		/// Backing field of <see cref="SecondAlignmentPositionCommand"/>.
		/// </summary>
		private ICommand _secondAlignmentPositionCommand;

		/// <summary>
		/// Backing field of <see cref="ClearAlignmentCommand"/>.
		/// </summary>
		private ICommand _clearAlignmentCommand;

		/// <summary>
		/// Backing field of <see cref="ShowAlignmentHelpCommand"/>.
		/// </summary>
		private ICommand _showAlignmentHelpCommand;

		/// <summary>
		/// The command to align the first point.
		/// </summary>
		public ICommand FirstAlignmentPositionCommand
		{
			get
			{
				// The command is created on first access and reused afterwards, so every binding
				// gets the same instance.
				return _firstAlignmentPositionCommand ??
					(_firstAlignmentPositionCommand = new RelayCommand(FirstAlignmentPositionAction));
			}
		}

		/// <summary>
		/// The command to align the second point.
		/// </summary>
		public ICommand SecondAlignmentPositionCommand
		{
			get
			{
				return _secondAlignmentPositionCommand ??
					   (_secondAlignmentPositionCommand = new RelayCommand(SecondAlignmentPositionAction));
			}
		}

		/// <summary>
		/// The command to clear the alignment.
		/// </summary>
		public ICommand ClearAlignmentCommand
		{
			get
			{
				return _clearAlignmentCommand ??
					   (_clearAlignmentCommand = new RelayCommand(ClearAlignmentAction));
			}
		}

		/// <summary>
		/// The command to show the alignment help.
		/// </summary>
		public ICommand ShowAlignmentHelpCommand
		{
			get
			{
				// The command parameter is the element passed on as the dead zone. A null
				// parameter throws, unless a help window is already tracked.
				return _showAlignmentHelpCommand ??
					   (_showAlignmentHelpCommand = new RelayCommand<FrameworkElement>(ShowAlignmentHelpAction));
			}
		}

		/// <summary>
		/// The help window.
		/// </summary>
		private SheetAlignmentHelpWindow _helpWindow;

		/// <summary>
		/// Indicates whether to display the alignment help button enabled or not.
		/// </summary>
		public bool BtnAlignmentHelpEnabled
		{
			get
			{
				return _btnAlignmentHelpEnabled;
			}
			set
			{
				// Writing the same value raises no PropertyChanged.
				if (_btnAlignmentHelpEnabled != value)
				{
					_btnAlignmentHelpEnabled = value;
					RaisePropertyChanged("BtnAlignmentHelpEnabled");
				}
			}
		}

		/// <summary>
		/// Indicates whether to display the alignment help button clicked or not.
		/// </summary>
		public bool BtnAlignmentHelpState
		{
			get
			{
				return _btnAlignmentHelpState;
			}
			set
			{
				// Writing the same value raises no notification and leaves the focus alone.
				if (_btnAlignmentHelpState != value)
				{
					_btnAlignmentHelpState = value;
					RaisePropertyChanged("BtnAlignmentHelpState");

					// After the state changes, keyboard focus moves to the main window. MainWindow
					// can be null, for example before it is set, so it is checked first.
					FrameworkElement control = Application.Current.MainWindow;

					if (control != null)
					{
						control.Focus();
					}
				}
			}
		}

		/// <summary>
		/// Indicates whether to display the first alignment position button enabled or not.
		/// </summary>
		public bool BtnFirstAlignmentPositionEnabled
		{
			// This is read from _pmControls on every get. The view learns of changes only through
			// the notification map.
			get { return _pmControls.IsEnabled(PMID.BtnFirstAlignmentPositionId); }
		}

		/// <summary>
		/// Indicates whether to display the first alignment position button clicked or not.
		/// </summary>
		public bool BtnFirstAlignmentPositionState
		{
			get { return _pmControls.IsActive(PMID.BtnFirstAlignmentPositionId); }

			set
			{
				// The incoming value is ignored because the state is read only from _pmControls. A
				// write from the binding only moves focus to the main window.
				FrameworkElement control = Application.Current.MainWindow;

				if (control != null)
				{
					control.Focus();
				}
			}
		}

		/// <summary>
		/// Indicates whether to display the second alignment position button enabled or not.
		/// </summary>
		public bool BtnSecondAlignmentPositionEnabled
		{
			get { return _pmControls.IsEnabled(PMID.BtnSecondAlignmentPositionId); }
		}

		/// <summary>
		/// Indicates whether to display the second alignment position button clicked or not.
		/// </summary>
		public bool BtnSecondAlignmentPositionState
		{
			get { return _pmControls.IsActive(PMID.BtnSecondAlignmentPositionId); }

			set
			{
				// The incoming value is ignored because the state comes from _pmControls. Focus
				// only moves to the main window.
				FrameworkElement control = Application.Current.MainWindow;

				if (control != null)
				{
					control.Focus();
				}
			}
		}

		/// <summary>
		/// Indicates whether to display the clear alignment position button enabled or not.
		/// </summary>
		public bool BtnClearAlignmentEnabled
		{
			get { return _pmControls.IsEnabled(PMID.BtnClearAlignmentId); }
		}

		/// <summary>
		/// Indicates whether to display the clear alignment position button clicked or not.
		/// </summary>
		public bool BtnClearAlignmentState
		{
			get { return _pmControls.IsActive(PMID.BtnClearAlignmentId); }

			set
			{
				// The incoming value is ignored because the state comes from _pmControls. Focus
				// only moves to the main window.
				FrameworkElement control = Application.Current.MainWindow;

				if (control != null)
				{
					control.Focus();
				}
			}
		}

		/// <summary>
		/// The axis x and y rotation.
		/// </summary>
		public double AxisXandYRotation
		{
			get
			{
				// This is read from _pmControls on every get. It is refreshed in the view when
				// AxisXandYRotationId is reported as updated.
				return _pmControls.GetValue(PMID.AxisXandYRotationId);
			}

			set
			{
				// To avoid an infinite loop we have to check if there actually is a difference between
				// both values.
				if (Math.Abs(_pmControls.GetValue(PMID.AxisXandYRotationId) - value) < CommonSharedConstants.DoubleValueDifference)
					return;

				// The value is stored before the event is raised, so handlers that read the
				// control see the new rotation.
				_pmControls.SetValue(PMID.AxisXandYRotationId, value);
				ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.AxisXandYRotationId, value)));
			}
		}

		/// <summary>
		/// Indicates whether to display the return first alignment position button enabled or not.
		/// </summary>
		public bool BtnReturnFirstAlignmentPositionEnabled
		{
			get { return _pmControls.IsEnabled(PMID.BtnReturnToFirstAlignmentPosition); }
		}

		/// <summary>
		/// Creates a new <see cref="Dictionary{CompositeID,String[]}"/> which holds the notifications for the UI properties of the CONTROLS_UPDATED signal.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Can be refactored later on. Not necessary for everyday handling!")]
		private Dictionary<CompositeID, string[]> CreateNotifyPropertyNamesAtControlsUpdatedForUIProperties()
		{
			// The dictionary may be built only once, while the readonly field is still null. A
			// second call throws.
			if (_notifyPropertyNamesAtControlsUpdatedForUIProperties != null)
			{
				throw new InvalidOperationException(String.Format(Resources.sym_0_isExpectedToBeNull, Resources.sym_propertyNames));
			}

			Dictionary<CompositeID, string[]> dict = new Dictionary<CompositeID, string[]>();

			// Each control id maps to the property names that must be refreshed when that id is
			// reported as updated. Add throws if an id is listed twice.
			dict.Add(PMID.BtnFirstAlignmentPositionId, new[] { "BtnFirstAlignmentPositionEnabled", "BtnFirstAlignmentPositionState" });
			dict.Add(PMID.BtnSecondAlignmentPositionId, new[] { "BtnSecondAlignmentPositionEnabled", "BtnSecondAlignmentPositionState" });
			dict.Add(PMID.BtnClearAlignmentId, new[] { "BtnClearAlignmentEnabled", "BtnClearAlignmentState" });
			dict.Add(PMID.AxisXandYRotationId, new[] { "AxisXandYRotation" });
			dict.Add(PMID.BtnReturnToFirstAlignmentPosition, new[] { "BtnReturnFirstAlignmentPositionEnabled" });

			return dict;
		}

		/// <summary>
		/// Creates a new <see cref="Dictionary{CompositeID,ICommand}"/> which contains all the commands of the CompositeIDs.
		/// </summary>
		private Dictionary<CompositeID, ICommand> CreateCommandsForCompositeIds()
		{
			// The commands map may be built only once, while the field is still null. A second
			// call throws.
			if (_commandsForCompositeIds != null)
			{
				throw new InvalidOperationException(String.Format(Resources.sym_0_isExpectedToBeNull, Resources.sym_commandsForCompositeIds));
			}

			// The command getters create their instances lazily and then always return the same
			// one. This map therefore holds the same instances the view binds to.
			return new Dictionary<CompositeID, ICommand>
				{
					{ PMID.BtnFirstAlignmentPositionId, FirstAlignmentPositionCommand },
					{ PMID.BtnSecondAlignmentPositionId, SecondAlignmentPositionCommand },
					{ PMID.BtnClearAlignmentId, ClearAlignmentCommand },
				};
		}

		/// <summary>
		/// Executes the action for the <see cref="FirstAlignmentPositionCommand"/>.
		/// </summary>
		private void FirstAlignmentPositionAction()
		{
			// The press is ignored while the control reports itself disabled. Nothing is written
			// and no event is raised.
			if (BtnFirstAlignmentPositionEnabled)
			{
				// The value 1 is stored as the press. The State property is raised right away, so
				// the view re-reads IsActive without waiting for a controls update.
				_pmControls.SetValue(PMID.BtnFirstAlignmentPositionId, 1);
				RaisePropertyChanged("BtnFirstAlignmentPositionState");
				ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnFirstAlignmentPositionId, 1)));
			}
		}

		/// <summary>
		/// Aligns the second point.
		/// </summary>
		private void SecondAlignmentPositionAction()
		{
			if (BtnSecondAlignmentPositionEnabled)
			{
				// The value 1 is stored as the press. The State notification makes the view
				// re-read IsActive at once.
				_pmControls.SetValue(PMID.BtnSecondAlignmentPositionId, 1);
				RaisePropertyChanged("BtnSecondAlignmentPositionState");
				ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnSecondAlignmentPositionId, 1)));
			}
		}

		/// <summary>
		/// Executes the action for the <see cref="ClearAlignmentCommand"/>.
		/// </summary>
		private void ClearAlignmentAction()
		{
			if (BtnClearAlignmentEnabled)
			{
				// The value 1 is stored as the press. The State notification makes the view
				// re-read IsActive at once.
				_pmControls.SetValue(PMID.BtnClearAlignmentId, 1);
				RaisePropertyChanged("BtnClearAlignmentState");
				ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnClearAlignmentId, 1)));
			}
		}

		/// <summary>
		/// Returns to the first alignment position.
		/// </summary>
		private void ReturnFirstAlignmentPositionAction()
		{
			// Only the event is raised here. Nothing is written to _pmControls and the enabled
			// flag is not checked.
			ControlActionDone.Raise(this, new EventArgs<ControlAction>(new ControlAction(PMID.BtnReturnToFirstAlignmentPosition, 1)));
		}

		/// <summary>
		/// Executes the action for the <see cref="ShowAlignmentHelpCommand"/>.
		/// </summary>
		private void ShowAlignmentHelpAction(FrameworkElement deadZone)
		{
			// Only one help window is tracked at a time, so further clicks do nothing while
			// _helpWindow is set. This check comes before the null check, so a null argument is
			// not reported while a window is tracked.
			if (_helpWindow != null)
				return;

			if (deadZone == null)
				throw new ArgumentNullException("deadZone");

			// Window.GetWindow returns null when the element is not hosted in a window. That null
			// is passed on to the help window and both behaviors unchanged.
			Window window = Window.GetWindow(deadZone);

			_helpWindow = new SheetAlignmentHelpWindow(window);
			_helpWindow.Closed += (sender, args) => _helpWindow = null;
			_helpWindow.Show();

			// The behaviors are optional on the help window. If one is not attached, its setup is
			// skipped and no error occurs.
			Common.Helpers.Behavior.AutoRepositionWindowBehavior autoRepositionWindowBehavior = Interaction.GetBehaviors(_helpWindow).OfType<Common.Helpers.Behavior.AutoRepositionWindowBehavior>().FirstOrDefault();

			if (autoRepositionWindowBehavior != null)
			{
				autoRepositionWindowBehavior.TargetElement = window;
			}

			CloseWindowWhenClickOutsideRenderingBehavior closeWindowWhenClickOutsideRenderingBehavior = Interaction.GetBehaviors(_helpWindow).OfType<CloseWindowWhenClickOutsideRenderingBehavior>().FirstOrDefault();

			if (closeWindowWhenClickOutsideRenderingBehavior != null)
			{
				closeWindowWhenClickOutsideRenderingBehavior.OutsideWindow = window;
				// The element that triggered the command is handed over as the dead zone, separate
				// from the owning window.
				closeWindowWhenClickOutsideRenderingBehavior.DeadZone = deadZone;
			}
		}

		/// <summary>
		/// This method is executed the control notification event is raised. It updates any
		/// GUI property and re-evaluates the IsEnabled and IsActive flags of the controls.
		/// </summary>
		/// <param name="sender"> </param>
		/// <param name="e"> </param>
		private void HandleControlNotification(object sender, EventArgs<HashSet<CompositeID>> e)
		{
			// Select all properties which have be notified
			foreach (CompositeID notifyPropertyNamesAtControlsUpdatedForUIProperty in _notifyPropertyNamesAtControlsUpdatedForUIProperties.Keys)
			{
				// Only ids that are keys in the map cause notifications. Other ids in e.Data are
				// ignored, and an empty set raises nothing.
				if (e.Data.Contains(notifyPropertyNamesAtControlsUpdatedForUIProperty))
				{
					// Notify them
					for (int i = 0; i < _notifyPropertyNamesAtControlsUpdatedForUIProperties[notifyPropertyNamesAtControlsUpdatedForUIProperty].Length; i++)
					{
						// Every property name listed for the id is raised, so the view re-reads
						// both the Enabled and the State value from _pmControls.
						RaisePropertyChanged(_notifyPropertyNamesAtControlsUpdatedForUIProperties[notifyPropertyNamesAtControlsUpdatedForUIProperty][i]);
					}
				}
			}
		}

		/// <summary>
		/// Texts of the messages this view model throws.
		/// </summary>
		private static class Resources
		{
			public const string sym_0_isExpectedToBeNull = "{0} is expected to be null";

			public const string sym_propertyNames = "propertyNames";

			public const string sym_commandsForCompositeIds = "commandsForCompositeIds";
		}
	}
}
