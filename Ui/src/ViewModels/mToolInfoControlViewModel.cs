/*
 * Exposes tool values read from a PmControls instance as bindable properties. When the controls
 * report updated IDs through ControlsUpdatedEventHandler, the handler raises PropertyChanged for
 * each property name mapped to an updated ID, so bindings re-read the getters. The constructor
 * fills the map before exposing the handler. A ControlActionDone event is also available for
 * publishing control actions.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using Common.EventArgs;
using Ui.Abstract;
using System.ServiceModel.Channels;
using Ui.Core;
using Shared.Models;

namespace Ui.ViewModels
{
    public class mToolInfoControlViewModel
        : ViewModelBase, IControlActionEventPublisher, IControlsUpdatedEventSubscriber
    {
        #region Private
        PmControls mControls;
        /// <summary>
        /// Maps each control ID to the names of properties that depend on it; all names under one
        /// ID are raised together.
        /// </summary>
        Dictionary<CompositeID, string[]> _modelProperties = new Dictionary<CompositeID, string[]>();
        void InitModelProperties()
        {
            // Dictionary.Add throws on a duplicate ID, so this must run only once per instance.
            _modelProperties.Add(PMID.ToolNumberId, new string[] { "ToolNumber" });
            _modelProperties.Add(PMID.ToolNumberNextId, new string[] { "NextToolNumber" });
            _modelProperties.Add(PMID.ToolHeightId, new string[] { "ToolHeight" });
            _modelProperties.Add(PMID.ToolDiamId, new string[] { "ToolDiam" });
            _modelProperties.Add(PMID.LedToolChangeId, new string[] { "LedToolChange" });
        }

        /// <summary>
        /// Loops over mapped IDs rather than e.Data, so unmapped IDs are ignored; for example, an
        /// update holding ToolHeightId and an unmapped ID raises only "ToolHeight".
        /// </summary>
        void LocalControls_ControlsUpdatedEventHandler(object sender, EventArgs<HashSet<CompositeID>> e)
        {
            foreach (CompositeID item in _modelProperties.Keys)
            {
                if (e.Data.Contains(item))
                {
                    for (int i = 0; i < _modelProperties[item].Length; i++)
                    {
                        RaisePropertyChanged(_modelProperties[item][i]);
                    }
                }
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Shows the tool values of the given controls.
        /// </summary>
        public mToolInfoControlViewModel(PmControls controls)
        {
            mControls = controls;
            InitModelProperties();
            // Exposed so the owner can wire it to update notifications.
            ControlsUpdatedEventHandler = LocalControls_ControlsUpdatedEventHandler;
        }
        #endregion
        #region Properties
        public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler { get; private set; }
        #endregion
        #region Events
        public event EventHandler<EventArgs<ControlAction>> ControlActionDone;
        protected void OnControlActionDone(ControlAction action)
        {
            // Skips raising when nothing is subscribed.
            if (ControlActionDone != null)
                ControlActionDone(this, new EventArgs<ControlAction>(action));
        }
        #endregion
        #region Public
        /// <summary>
        /// Converts the control value to text for display.
        /// </summary>
        public string ToolNumber { get { return mControls.GetValue(PMID.ToolNumberId).ToString(); } }
        public string NextToolNumber { get { return mControls.GetValue(PMID.ToolNumberNextId).ToString(); } }
        public double ToolHeight { get { return mControls.GetValue(PMID.ToolHeightId); } }
        public double ToolDiam { get { return mControls.GetValue(PMID.ToolDiamId); } }
        /// <summary>
        /// Reads the control's active state rather than its value.
        /// </summary>
        public bool LedToolChange { get { return mControls.IsActive(PMID.LedToolChangeId); } }
        #endregion
    }
}
