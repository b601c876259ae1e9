/*
 * Exposes a pipe diameter value and its minus and plus buttons to bindings, reading every value
 * from the shared PmControls object passed to the constructor. Edits and button presses are
 * published through ControlActionDone as ControlAction items; the diameter itself is never written
 * here. When the owner reports changed control IDs through ControlsUpdatedEventHandler, the
 * ForUpdate map turns each ID into the bound property names to refresh. The constructor fills that
 * map before exposing the handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Common.EventArgs;
using Ui.Abstract;
using Shared.Models;
using Ui.Core;

namespace Ui.ViewModels
{
	#region mTubeDiamControlViewModel
	public class mTubeDiamControlViewModel : ViewModelBase,
		IControlActionEventPublisher,
		IControlsUpdatedEventSubscriber
	{
		#region Fields

		#region Parent Object

		PmControls TubeDiamControl;

		#endregion

		#region Update properties helper container

		/// <summary>
		/// Maps each control ID to the properties raised when that ID is reported changed, e.g.
		/// PipeDiameterId refreshes both TubeDiam and TubeDiamIsOverriden.
		/// </summary>
		Dictionary<CompositeID, String[]> ForUpdate = new Dictionary<CompositeID, String[]>();

		#endregion

		#region Commands
		ICommand btn_tube_diam_minus_command;
		ICommand btn_tube_diam_plus_command;
		#endregion

		#endregion

		#region Events

		public event EventHandler<EventArgs<ControlAction>> ControlActionDone;
		protected void OnControlActionDone(ControlAction action)
		{
			if (ControlActionDone != null)
			{
				ControlActionDone(this, new EventArgs<ControlAction>(action));
			}
		}

		public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler { get; private set; }

		#endregion

		#region Properties

		#region TubeDiameter

		public double TubeDiam
		{
			get
			{
				return TubeDiamControl.GetValue(PMID.PipeDiameterId);
			}
			set
			{
				// Only publishes when the value differs; since nothing is stored, the getter keeps
				// returning the old value until the controls update and the change is reported
				// back.
				if (TubeDiamControl.GetValue(PMID.PipeDiameterId) != value)
				{
					OnControlActionDone(new ControlAction(PMID.PipeDiameterId, value));
				}
			}
		}

		#endregion

		#region TubeDiam BTNs

		#region State & Enabled

		public bool BtnTubeDiamMinusEnabled
		{
			get
			{
				return TubeDiamControl.IsEnabled(PMID.BtnPipeDiameterMinusId);
			}
		}
		public bool BtnTubeDiamMinusState
		{
			get
			{
				return TubeDiamControl.IsActive(PMID.BtnPipeDiameterMinusId);
			}
			set
			{ }
		}
		public bool BtnTubeDiamPlusEnabled
		{
			get
			{
				return TubeDiamControl.IsEnabled(PMID.BtnPipeDiameterPlusId);
			}
		}
		public bool BtnTubeDiamPlusState
		{
			get
			{
				return TubeDiamControl.IsActive(PMID.BtnPipeDiameterPlusId);
			}
			set
			{ }
		}

		#endregion

		#endregion

		#region Additional States

		public bool TubeDiamIsOverriden
		{
			get
			{
				// True for any nonzero diameter, e.g. 25 gives true and 0 gives false.
				return TubeDiam != 0;
			}
		}

		#endregion

		#region Commands

		public ICommand TubeDiamMinusCommand
		{
			get
			{
				// Created on first access and reused afterwards, so bindings always get the same
				// command instance.
				return btn_tube_diam_minus_command ?? (btn_tube_diam_minus_command = new RelayCommand(BtnTubeDiamMinusCommand));
			}
		}
		public ICommand TubeDiamPlusCommand
		{
			get
			{
				return btn_tube_diam_plus_command ?? (btn_tube_diam_plus_command = new RelayCommand(BtnTubeDiamPlusCommand));
			}
		}

		#endregion

		#endregion

		#region Methods

		#region Constructor

		public mTubeDiamControlViewModel(PmControls controls)
		{
			TubeDiamControl = controls;
			InitializeProprToPropMatrix();
			// Stored as a delegate so the publisher of control updates can subscribe it.
			ControlsUpdatedEventHandler = ControlsUpdatedHandler;
		}

		#endregion

		#region Update props helper

		void InitializeProprToPropMatrix()
		{
			ForUpdate.Add(PMID.PipeDiameterId, new string[] { "TubeDiam", "TubeDiamIsOverriden" });
			ForUpdate.Add(PMID.BtnPipeDiameterMinusId, new string[] { "BtnTubeDiamMinusEnabled", "BtnTubeDiamMinusState" });
			ForUpdate.Add(PMID.BtnPipeDiameterPlusId, new string[] { "BtnTubeDiamPlusEnabled", "BtnTubeDiamPlusState" });
		}

		#endregion

		#region Events

		#region Commands

		void BtnTubeDiamMinusCommand()
		{
			// The RelayCommand has no CanExecute, so a press while disabled is dropped here.
			if ( !BtnTubeDiamMinusEnabled ) return;
			// Marks the button active in the shared controls first, so the raised
			// BtnTubeDiamMinusState reads the new state before the action goes out.
			TubeDiamControl.SetValue(PMID.BtnPipeDiameterMinusId, 1);
			RaisePropertyChanged("BtnTubeDiamMinusState");
			OnControlActionDone(new ControlAction(PMID.BtnPipeDiameterMinusId, 1));
		}

		void BtnTubeDiamPlusCommand()
		{
			if (!BtnTubeDiamPlusEnabled) return;
			// Same order as the minus command: set active, refresh the state binding, then
			// publish.
			TubeDiamControl.SetValue(PMID.BtnPipeDiameterPlusId, 1);
			RaisePropertyChanged("BtnTubeDiamPlusState");
			OnControlActionDone(new ControlAction(PMID.BtnPipeDiameterPlusId, 1));
		}
		#endregion

		#region IControlsUpdatedEventSubscriber

		void ControlsUpdatedHandler(Object sender, EventArgs<HashSet<CompositeID>> e)
		{
			// IDs in the update set that are not mapped are ignored; each matching ID raises all
			// its mapped property names.
			foreach (var id in ForUpdate.Keys)
			{
				if (e.Data.Contains(id))
				{
					for (int i = 0; i < ForUpdate[id].Length; ++i)
						RaisePropertyChanged(ForUpdate[id][i]);
				}
			}
		}

		#endregion

		#endregion

		#endregion
	}
	#endregion
}
